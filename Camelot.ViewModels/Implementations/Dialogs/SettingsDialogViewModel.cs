/*
 * Edits the stored settings. The constructor loads them once and fills the editable properties.
 * Save copies the properties back into that same loaded object, upserts it and closes with a
 * non-null result.
 */
using System.Globalization;
using System.Reactive;
using Camelot.ViewModels.Services;
using LiteDB;
using ReactiveUI;

namespace Camelot.ViewModels.Implementations.Dialogs;

public record LanguageViewModel(string Name, string Code);

public record ThemeViewModel(string Name);

public class SettingsDialogViewModel : DialogViewModelBase<DialogResultBase>
{
    public SettingsDialogViewModel(ILiteDatabase database, IEnumerable<string>? availableLocales)
    {
        var settings = ApplicationSettings.Load(database);
        // A null locale list gives an empty language list. Each entry shows the culture's native
        // name but stores its code.
        Languages = (availableLocales ?? [])
            .Select(code => new LanguageViewModel(CultureInfo.GetCultureInfo(code).NativeName, code))
            .ToList();
        // CurrentLanguage stays null when the stored code is not among the locales, and saving
        // then writes a null language.
        CurrentLanguage = Languages.FirstOrDefault(language => language.Code == settings.Language);
        // An unknown or missing stored theme falls back to the first theme.
        CurrentTheme = Themes.FirstOrDefault(theme => theme.Name == settings.Theme) ?? Themes[0];
        TerminalCommandText = settings.TerminalCommand;
        TerminalCommandArguments = settings.TerminalArguments;
        SaveCommand = ReactiveCommand.Create(() =>
        {
            // Terminal fields are saved exactly as edited, including null.
            settings.Language = CurrentLanguage?.Code;
            settings.Theme = CurrentTheme.Name;
            settings.TerminalCommand = TerminalCommandText;
            settings.TerminalArguments = TerminalCommandArguments;
            settings.Save(database);
            Close(new DialogResultBase());
        });
    }

    public IReadOnlyList<LanguageViewModel> Languages { get; }

    public LanguageViewModel? CurrentLanguage { get; set; }

    // The themes the program holds: LightTheme alone.
    public IReadOnlyList<ThemeViewModel> Themes { get; } = [new("Light")];

    public ThemeViewModel CurrentTheme { get; set; }

    public string? TerminalCommandText { get; set; }

    public string? TerminalCommandArguments { get; set; }

    public ReactiveCommand<Unit, Unit> SaveCommand { get; }
}
