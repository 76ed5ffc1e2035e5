/*
 * Code-behind for the theme settings panel; it does nothing beyond loading its XAML layout.
 */
namespace Camelot.Views.Dialogs.Settings.General
{
    using Avalonia.Controls;
    using Avalonia.Markup.Xaml;

    public class ThemeSettingsView : UserControl
    {
        public ThemeSettingsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Loads the markup paired with this class into this instance.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
