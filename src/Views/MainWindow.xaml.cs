/*
 * Main window that loads its XAML and binds a MainWindowViewModel that opens dialogs over this
 * window.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Camelot.Configuration;
using Camelot.ViewModels.Implementations;
using Camelot.Views.Dialogs;
using LiteDB;

namespace Camelot.Views;

public class MainWindow : Window
{
    public MainWindow(ILiteDatabase database, LanguagesConfiguration languagesConfiguration)
    {
        AvaloniaXamlLoader.Load(this);
        // Locales from configuration feed the settings dialog's language list.
        DataContext = new MainWindowViewModel(new DialogService(this), database, languagesConfiguration.AvailableLocales);
    }
}
