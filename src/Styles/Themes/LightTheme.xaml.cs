/*
 * A Styles collection filled from its paired XAML markup when it is constructed.
 */
using Avalonia;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Styling;

namespace Camelot.Styles.Themes
{
    public class LightTheme : global::Avalonia.Styling.Styles
    {
        public LightTheme()
        {
            // Without this call the theme holds no styles.
            AvaloniaXamlLoader.Load(this);
        }
    }
}
