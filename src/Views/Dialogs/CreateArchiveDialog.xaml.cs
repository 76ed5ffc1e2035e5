using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Camelot.ViewModels.Implementations.Dialogs;
using Camelot.ViewModels.Implementations.Dialogs.Results;

namespace Camelot.Views.Dialogs;

/// <summary>
/// The dialog to select location to pack files.
/// </summary>
public class CreateArchiveDialog : DialogWindowBase<CreateArchiveDialogResult>
{
	/// <summary>
	/// Initializes the instance of the
	/// <see cref="CreateArchiveDialog"/> class.
	/// </summary>
	public CreateArchiveDialog()
	{
		// Loads the markup from CreateArchiveDialog.xaml; without this call, the window shows none
		// of its controls or command bindings.
		InitializeComponent();
	}

	private void InitializeComponent()
	{
		AvaloniaXamlLoader.Load(this);
	}
}
