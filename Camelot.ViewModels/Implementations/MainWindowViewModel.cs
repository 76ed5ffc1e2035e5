/*
 * Holds the state of the main window: the current directory and its listing, path-box suggestions,
 * selection, drives and background operations. Changing CurrentDirectory syncs PathText and
 * reloads Entries, and typing an existing directory into PathText navigates back through
 * CurrentDirectory. Commands open dialogs through the dialog service and act only on a non-null
 * result, then refresh. Pack and remove run through Operations.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reactive;
using Camelot.ViewModels.Implementations.Dialogs;
using Camelot.ViewModels.Implementations.Main.Drives;
using Camelot.ViewModels.Implementations.MainWindow.OperationsStates;
using Camelot.ViewModels.Services;
using Camelot.ViewModels.Services.Interfaces;
using LiteDB;
using ReactiveUI;

namespace Camelot.ViewModels.Implementations;

/// <summary>
/// Text is a full directory path.
/// </summary>
public record SuggestionViewModel(string Text);

public class MainWindowViewModel : ReactiveObject
{
    private readonly IDialogService _dialogService;
    private readonly ILiteDatabase _database;

    public MainWindowViewModel(IDialogService dialogService, ILiteDatabase database, IEnumerable<string>? availableLocales)
    {
        _dialogService = dialogService;
        _database = database;
        // Opening a drive sets CurrentDirectory, which also refreshes the listing.
        DrivesList = new DrivesListViewModel(path => CurrentDirectory = path);
        // Pack, remove and properties commands are enabled only while at least one entry is
        // selected.
        var hasSelection = this.WhenAnyValue(x => x.SelectedEntries.Count, count => count > 0);
        CreateDirectoryCommand = ReactiveCommand.CreateFromTask(CreateDirectoryAsync);
        CreateFileCommand = ReactiveCommand.CreateFromTask(CreateFileAsync);
        PackCommand = ReactiveCommand.CreateFromTask(PackAsync, hasSelection);
        MoveToTrashCommand = ReactiveCommand.CreateFromTask(() => RemoveAsync(true), hasSelection);
        DeleteCommand = ReactiveCommand.CreateFromTask(() => RemoveAsync(false), hasSelection);
        ShowPropertiesCommand = ReactiveCommand.CreateFromTask(ShowPropertiesAsync, hasSelection);
        OpenTerminalCommand = ReactiveCommand.Create(OpenTerminal);
        // The settings result is returned but not used here, since OpenTerminal reloads settings
        // from the database itself.
        ShowSettingsCommand = ReactiveCommand.CreateFromTask(
            () => _dialogService.ShowDialogAsync(new SettingsDialogViewModel(_database, availableLocales)));
        // Setting this last lists the home directory and fills the path box during construction.
        CurrentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    }

    public DrivesListViewModel DrivesList { get; }

    public OperationsStatesListViewModel Operations { get; } = new();

    public IReadOnlyList<FileSystemInfo> Entries { get; private set => this.RaiseAndSetIfChanged(ref field, value); } = [];

    /// <summary>
    /// The view fills this. SelectedPaths casts each item to FileSystemInfo.
    /// </summary>
    public ObservableCollection<object> SelectedEntries { get; } = [];

    public IReadOnlyList<SuggestionViewModel> Suggestions { get; private set => this.RaiseAndSetIfChanged(ref field, value); } = [];

    public string CurrentDirectory
    {
        get;
        set
        {
            // Setting PathText to the same value ends the round trip, because PathText navigates
            // only when the value differs from CurrentDirectory.
            this.RaiseAndSetIfChanged(ref field, value);
            PathText = value;
            Refresh();
        }
    }

    // What the path box holds: its suggestions are the directories that start with it, and a directory
    // that exists becomes the current one.
    public string PathText
    {
        get;
        set
        {
            this.RaiseAndSetIfChanged(ref field, value);
            // A value ending in a separator lists its own children. Otherwise the parent's
            // children are listed. For example, "/home/us" looks in "/home" and keeps paths such
            // as "/home/user".
            var parent = value.EndsWith(Path.DirectorySeparatorChar) ? value : Path.GetDirectoryName(value);
            // A null parent, as for a root path, gives no suggestions, since Directory.Exists is
            // false for null.
            Suggestions = Directory.Exists(parent)
                ? Directory.EnumerateDirectories(parent).Where(path => path.StartsWith(value)).Order()
                    .Select(path => new SuggestionViewModel(path)).ToList()
                : [];
            // The inequality check stops the loop with CurrentDirectory's setter, which writes
            // PathText back.
            if (Directory.Exists(value) && value != CurrentDirectory)
            {
                CurrentDirectory = value;
            }
        }
    } = string.Empty;

    public ReactiveCommand<Unit, Unit> CreateDirectoryCommand { get; }

    public ReactiveCommand<Unit, Unit> CreateFileCommand { get; }

    public ReactiveCommand<Unit, Unit> PackCommand { get; }

    public ReactiveCommand<Unit, Unit> MoveToTrashCommand { get; }

    public ReactiveCommand<Unit, Unit> DeleteCommand { get; }

    public ReactiveCommand<Unit, Unit> ShowPropertiesCommand { get; }

    public ReactiveCommand<Unit, Unit> OpenTerminalCommand { get; }

    public ReactiveCommand<Unit, DialogResultBase?> ShowSettingsCommand { get; }

    /// <summary>
    /// Call sites take this snapshot before opening a dialog, so the paths acted on are those
    /// selected when the command started.
    /// </summary>
    private List<string> SelectedPaths => SelectedEntries.Cast<FileSystemInfo>().Select(entry => entry.FullName).ToList();

    /// <summary>
    /// Directories sort first, because false orders before true, then by name. For example: docs,
    /// sub, a.txt, notes.txt.
    /// </summary>
    private void Refresh() => Entries = new DirectoryInfo(CurrentDirectory).GetFileSystemInfos()
        .OrderBy(entry => entry is FileInfo).ThenBy(entry => entry.Name).ToList();

    private async Task CreateDirectoryAsync()
    {
        var result = await _dialogService.ShowDialogAsync(new CreateDirectoryDialogViewModel(CurrentDirectory));
        if (result is not null)
        {
            // The dialog already refused empty or existing names.
            Directory.CreateDirectory(Path.Combine(CurrentDirectory, result.DirectoryName));
            Refresh();
        }
    }

    private async Task CreateFileAsync()
    {
        var result = await _dialogService.ShowDialogAsync(new CreateFileDialogViewModel(CurrentDirectory));
        if (result is not null)
        {
            // The returned stream is disposed at once, leaving a closed zero-length file.
            File.Create(Path.Combine(CurrentDirectory, result.FileName)).Dispose();
            Refresh();
        }
    }

    private async Task PackAsync()
    {
        var paths = SelectedPaths;
        // A single selection suggests its own name, otherwise "archive". The dialog then appends
        // ".zip", so "/d/a.txt" becomes "/d/a.txt.zip".
        var name = paths.Count == 1 ? Path.GetFileName(paths[0]) : "archive";
        var result = await _dialogService.ShowDialogAsync(
            new CreateArchiveDialogViewModel(_dialogService, Path.Combine(CurrentDirectory, name)));
        if (result is not null)
        {
            // Failures are logged by Operations, and the listing is refreshed either way.
            await Operations.RunAsync(
                $"Pack {paths.Count} item(s) to {result.ArchivePath}",
                () => FileOperations.Pack(paths, result.ArchivePath, result.ArchiveType));
            Refresh();
        }
    }

    private async Task RemoveAsync(bool isRemovingToTrash)
    {
        var paths = SelectedPaths;
        var result = await _dialogService.ShowDialogAsync(
            new RemoveNodesConfirmationDialogViewModel(paths.Select(Path.GetFileName).ToList()!, isRemovingToTrash));
        if (result is not null)
        {
            await Operations.RunAsync(
                $"{(isRemovingToTrash ? "Move to trash" : "Delete")} {paths.Count} item(s)",
                () => paths.ForEach(isRemovingToTrash ? FileOperations.MoveToTrash : FileOperations.Delete));
            Refresh();
        }
    }

    /// <summary>
    /// Only the first selected entry is shown. Anything that is not a DirectoryInfo is cast to
    /// FileInfo.
    /// </summary>
    private Task ShowPropertiesAsync() => SelectedEntries[0] is DirectoryInfo directory
        ? _dialogService.ShowDialogAsync(new DirectoryInformationDialogViewModel(directory))
        : _dialogService.ShowDialogAsync(new FileInformationDialogViewModel((FileInfo)SelectedEntries[0]));

    private void OpenTerminal()
    {
        // Settings are loaded again on each call, so a terminal saved in the settings dialog
        // applies without restarting.
        var settings = ApplicationSettings.Load(_database);
        Process.Start(new ProcessStartInfo(settings.TerminalCommand!, settings.TerminalArguments ?? string.Empty)
        {
            WorkingDirectory = CurrentDirectory,
        });
    }
}
