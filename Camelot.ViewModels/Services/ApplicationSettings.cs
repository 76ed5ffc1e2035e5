/*
 * Stores user settings as a single LiteDB document, loaded or created with defaults and upserted
 * on save.
 */
using LiteDB;

namespace Camelot.ViewModels.Services;

public class ApplicationSettings
{
    /// <summary>
    /// The Id is fixed at 1, so Load's FindById(1) and Save's Upsert always address the same
    /// document.
    /// </summary>
    public int Id { get; set; } = 1;

    public string? Language { get; set; }

    public string? Theme { get; set; }

    public string? TerminalCommand { get; set; }

    public string? TerminalArguments { get; set; }

    public static ApplicationSettings Load(ILiteDatabase database) =>
        database.GetCollection<ApplicationSettings>().FindById(1) ?? new ApplicationSettings();

    public void Save(ILiteDatabase database) => database.GetCollection<ApplicationSettings>().Upsert(this);
}
