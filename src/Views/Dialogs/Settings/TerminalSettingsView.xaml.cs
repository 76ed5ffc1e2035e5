/*
 * Code-behind for the terminal settings panel, built solely from its paired XAML markup.
 */
namespace Camelot.Views.Dialogs.Settings
{
    using Avalonia.Controls;
    using Avalonia.Markup.Xaml;

    public class TerminalSettingsView : UserControl
    {
        public TerminalSettingsView()
        {
            // Without this call the panel would render empty.
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
