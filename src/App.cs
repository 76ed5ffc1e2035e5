/*
 * Sets up the application with a fixed light variant and the simple theme, plus the program's
 * light theme styles.
 */
using Avalonia;
using Avalonia.Styling;
using Avalonia.Themes.Simple;
using Camelot.Styles.Themes;

namespace Camelot;

public class App : Application
{
    public override void Initialize()
    {
        RequestedThemeVariant = ThemeVariant.Light;
        Styles.Add(new SimpleTheme());
        // Added after the simple theme so its styles apply on top of it.
        Styles.Add(new LightTheme());
    }
}
