/*
 * Code-behind for the language settings panel, whose layout comes entirely from XAML markup.
 */
namespace Camelot.Views.Dialogs.Settings.General
{
    using Avalonia.Controls;
    using Avalonia.Markup.Xaml;

    public class LanguageSettingsView : UserControl
    {
        public LanguageSettingsView()
        {
            // Without this call the control shows no content.
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
