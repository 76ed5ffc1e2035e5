using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using ReactiveUI;

namespace Camelot.Views.Dialogs;

/// <summary>
/// Interaction logic for DirectoryInformationDialog.xaml.
/// </summary>
public class DirectoryInformationDialog : DialogWindowBase
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DirectoryInformationDialog"/> class.
	/// </summary>
	public DirectoryInformationDialog()
	{
		// Loading the markup here means the controls declared in the layout file exist once the
		// constructor returns; nothing may touch them before this call.
		this.InitializeComponent();
	}
	
	private void InitializeComponent()
	{
		AvaloniaXamlLoader.Load(this);
	}
}
