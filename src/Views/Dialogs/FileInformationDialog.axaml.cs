using System.Reactive.Disposables;
using ReactiveUI;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Camelot.Views.Dialogs;

/// <summary>
/// Interaction logic for FileInformationDialog.xaml.
/// </summary>
public class FileInformationDialog : DialogWindowBase
{
	/// <summary>
	/// Initializes a new instance of the <see cref="FileInformationDialog"/> class.
	/// </summary>
	public FileInformationDialog()
	{
		// The layout loads in the constructor, so the window's named controls exist before any
		// data context is assigned or the dialog is shown.
		this.InitializeComponent();
	}

	private void InitializeComponent()
	{
		AvaloniaXamlLoader.Load(this);
	}
}
