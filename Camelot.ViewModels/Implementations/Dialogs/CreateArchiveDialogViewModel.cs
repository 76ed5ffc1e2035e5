/*
 * Builds the archive path and format for the pack dialog. The path starts as the given path plus
 * ".zip". The save-file picker may replace it, and picking another type swaps the extension.
 * Create closes the dialog with the path and type, and is enabled only while the path is not blank
 * or whitespace.
 */
using System.Reactive;
using Camelot.ViewModels.Implementations.Dialogs.Results;
using Camelot.ViewModels.Services;
using Camelot.ViewModels.Services.Interfaces;
using ReactiveUI;

namespace Camelot.ViewModels.Implementations.Dialogs;

public class CreateArchiveDialogViewModel : DialogViewModelBase<CreateArchiveDialogResult>
{
    public CreateArchiveDialogViewModel(IDialogService dialogService, string pathWithoutExtension)
    {
        ArchivePath = pathWithoutExtension + Extension(ArchiveType.Zip);
        SelectPathCommand = ReactiveCommand.CreateFromTask(async () =>
        {
            // A null from the picker, as when it is dismissed, keeps the current path.
            ArchivePath = await dialogService.ShowSaveFileDialogAsync(ArchivePath) ?? ArchivePath;
        });
        CreateCommand = ReactiveCommand.Create(
            () => Close(new CreateArchiveDialogResult(ArchivePath, SelectedArchiveType)),
            this.WhenAnyValue(x => x.ArchivePath, path => !string.IsNullOrWhiteSpace(path)));
    }

    public string ArchivePath { get; set => this.RaiseAndSetIfChanged(ref field, value); }

    public IReadOnlyList<ArchiveType> AvailableArchiveTypes { get; } = Enum.GetValues<ArchiveType>();

    public ArchiveType SelectedArchiveType
    {
        get;
        set
        {
            // The backing field starts at Zip, the enum's first member, matching the initial
            // ".zip". The extension is swapped only while the path still ends with the old one.
            // For example, "/d/a.zip" set to Tar becomes "/d/a.tar", while a path the user ended
            // differently is left alone.
            if (ArchivePath.EndsWith(Extension(field)))
            {
                ArchivePath = ArchivePath[..^Extension(field).Length] + Extension(value);
            }

            field = value;
        }
    }

    public ReactiveCommand<Unit, Unit> SelectPathCommand { get; }

    public ReactiveCommand<Unit, Unit> CreateCommand { get; }

    /// <summary>
    /// Every type other than Zip and Tar maps to ".tar.gz".
    /// </summary>
    private static string Extension(ArchiveType type) => type switch
    {
        ArchiveType.Zip => ".zip",
        ArchiveType.Tar => ".tar",
        _ => ".tar.gz",
    };
}
