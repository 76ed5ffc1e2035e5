/*
 * Loads the file-name dialog from its XAML and, once the window opens, moves keyboard focus to the
 * name text box.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Camelot.ViewModels.Implementations.Dialogs.Results;

#nullable disable

namespace Camelot.Views.Dialogs;

public class CreateFileDialog : DialogWindowBase<CreateFileDialogResult>
{
    public CreateFileDialog()
    {
        this.InitializeComponent();
    }

    protected override void OnOpened()
    {
        // The name must match the text box's name in the XAML.
        this.FindControl<TextBox>("NodeNameTextBox").Focus();
        base.OnOpened();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
