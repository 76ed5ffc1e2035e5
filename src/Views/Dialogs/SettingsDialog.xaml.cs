/*
 * Window for the settings dialog, found by DialogService from SettingsDialogViewModel's name. It
 * loads its XAML.
 */
using Avalonia.Markup.Xaml;

namespace Camelot.Views.Dialogs;

public class SettingsDialog : DialogWindowBase
{
    public SettingsDialog()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
