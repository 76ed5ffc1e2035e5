/*
 * Dialog window that returns a RemoveNodesConfirmationDialogResult and builds its content from the
 * XAML paired with this class.
 */
using Avalonia.Markup.Xaml;
using Camelot.ViewModels.Implementations.Dialogs.Results;

namespace Camelot.Views.Dialogs;

public class RemoveNodesConfirmationDialog : DialogWindowBase<RemoveNodesConfirmationDialogResult>
{
    public RemoveNodesConfirmationDialog()
    {
        // Loading in the constructor means the XAML-defined controls exist before the window is
        // shown.
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
