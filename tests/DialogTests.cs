/*
 * Drives the main view model in a headless Avalonia app through its dialogs and checks the results
 * on disk and in the view model. The tests expect each fresh directory to hold a folder "sub" with
 * b.txt and a file "a.txt" containing "hello".
 */
using System.Formats.Tar;
using System.IO.Compression;
using System.Reactive;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Camelot.ViewModels.Implementations.Dialogs;
using Camelot.ViewModels.Implementations.MainWindow.OperationsStates;
using Camelot.ViewModels.Services;
using Camelot.Views.Dialogs;
using static Camelot.Tests.TestApp;

namespace Camelot.Tests;

public class DialogTests
{
    [AvaloniaFact]
    public async Task CreateDirectoryAndCreateFileDialogsCreateTheNamedEntries()
    {
        var directory = NewDirectory();
        var (window, viewModel) = Start(directory);

        await WithDialog<CreateDirectoryDialogViewModel, Unit>(window, viewModel.CreateDirectoryCommand, (dialog, dialogWindow) =>
        {
            // Each create dialog opens with focus on its name box.
            Assert.True(dialogWindow.FindControl<TextBox>("NodeNameTextBox")!.IsFocused);
            dialog.DirectoryName = "docs";
            Press(dialog.CreateCommand);
        });
        await WithDialog<CreateFileDialogViewModel, Unit>(window, viewModel.CreateFileCommand, (dialog, dialogWindow) =>
        {
            Assert.True(dialogWindow.FindControl<TextBox>("NodeNameTextBox")!.IsFocused);
            dialog.FileName = "notes.txt";
            Press(dialog.CreateCommand);
        });

        Assert.True(Directory.Exists(Path.Combine(directory, "docs")));
        // A created file is empty.
        Assert.Equal(0, new FileInfo(Path.Combine(directory, "notes.txt")).Length);
        // The listing is refreshed with directories first, then files, each by name.
        Assert.Equal(["docs", "sub", "a.txt", "notes.txt"], viewModel.Entries.Select(entry => entry.Name));
    }

    [AvaloniaFact]
    public async Task EmptyOrExistingNamesAreRefusedAndCancelCreatesNothing()
    {
        var directory = NewDirectory();
        var (window, viewModel) = Start(directory);

        // An empty name, an existing directory and an existing file each disable Create.
        await WithDialog<CreateFileDialogViewModel, Unit>(window, viewModel.CreateFileCommand, (dialog, _) =>
        {
            foreach (var name in new[] { "", "sub", "a.txt" })
            {
                dialog.FileName = name;
                Assert.False(((System.Windows.Input.ICommand)dialog.CreateCommand).CanExecute(null));
            }

            dialog.FileName = "new.txt";
            // Closing with a valid name still cancels, so only the two starting entries remain.
            Press(dialog.CloseCommand);
        });

        Assert.Equal(2, Directory.GetFileSystemEntries(directory).Length);
    }

    [AvaloniaFact]
    public async Task PackWritesZipAndTarGzArchivesOfTheSelection()
    {
        var directory = NewDirectory();
        var (window, viewModel) = Start(directory);
        // Two selected items make the suggested name "archive".
        Select(viewModel, "a.txt", "sub");

        await WithDialog<CreateArchiveDialogViewModel, Unit>(window, viewModel.PackCommand, (dialog, _) =>
        {
            Assert.Equal(Path.Combine(directory, "archive.zip"), dialog.ArchivePath);
            Press(dialog.CreateCommand);
        });
        Select(viewModel, "a.txt", "sub");
        await WithDialog<CreateArchiveDialogViewModel, Unit>(window, viewModel.PackCommand, (dialog, _) =>
        {
            // A whitespace path disables Create.
            dialog.ArchivePath = " ";
            Assert.False(((System.Windows.Input.ICommand)dialog.CreateCommand).CanExecute(null));
            dialog.ArchivePath = Path.Combine(directory, "archive.zip");
            // Switching from Zip while the path ends in ".zip" turns it into archive.tar.gz, the
            // file read below.
            dialog.SelectedArchiveType = ArchiveType.TarGz;
            Press(dialog.CreateCommand);
        });

        using var zip = ZipFile.OpenRead(Path.Combine(directory, "archive.zip"));
        // Zip directory entries end in a slash, and every name is relative to the directory.
        Assert.Equal(["sub/", "sub/b.txt", "a.txt"], zip.Entries.Select(entry => entry.FullName));
        using var tar = new TarReader(new GZipStream(File.OpenRead(Path.Combine(directory, "archive.tar.gz")), CompressionMode.Decompress));
        var names = new List<string>();
        while (tar.GetNextEntry() is { } entry)
        {
            names.Add(entry.Name);
        }

        // Tar directory entries carry no trailing slash.
        Assert.Equal(["sub", "sub/b.txt", "a.txt"], names);
        Assert.All(viewModel.Operations.InactiveOperations, operation => Assert.Equal(OperationState.Finished, operation.State));
    }

    [AvaloniaFact]
    public async Task MoveToTrashPutsTheSelectionAndItsInfoInTheTrash()
    {
        var directory = NewDirectory();
        var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        // Pointing XDG_DATA_HOME into the test directory puts the trash there. The old value is
        // restored in finally.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(directory, "data"));
        try
        {
            var (window, viewModel) = Start(directory);
            Select(viewModel, "a.txt", "sub");

            await WithDialog<RemoveNodesConfirmationDialogViewModel, Unit>(window, viewModel.MoveToTrashCommand, (dialog, _) =>
            {
                Assert.True(dialog.IsRemovingToTrash);
                // The confirmation lists bare names.
                Assert.Equal(["sub", "a.txt"], dialog.Files);
                Press(dialog.OkCommand);
            });

            var trash = Path.Combine(directory, "data", "Trash");
            Assert.True(File.Exists(Path.Combine(trash, "files", "sub", "b.txt")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(trash, "files", "a.txt")));
            // The Path line holds the full original path.
            Assert.StartsWith(
                $"[Trash Info]\nPath={directory}/a.txt\nDeletionDate=",
                File.ReadAllText(Path.Combine(trash, "info", "a.txt.trashinfo")));
            // Only the data folder holding the trash remains.
            Assert.Equal(["data"], viewModel.Entries.Select(entry => entry.Name));
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }
    }

    [AvaloniaFact]
    public async Task DeleteRemovesTheSelectionForGoodAndCancelKeepsIt()
    {
        var directory = NewDirectory();
        var (window, viewModel) = Start(directory);
        Select(viewModel, "sub");

        // Cancel leaves the directory in place and runs no operation.
        await WithDialog<RemoveNodesConfirmationDialogViewModel, Unit>(window, viewModel.DeleteCommand, (dialog, _) => Press(dialog.CancelCommand));
        Assert.True(Directory.Exists(Path.Combine(directory, "sub")));
        await WithDialog<RemoveNodesConfirmationDialogViewModel, Unit>(window, viewModel.DeleteCommand, (dialog, _) =>
        {
            Assert.False(dialog.IsRemovingToTrash);
            Press(dialog.OkCommand);
        });

        Assert.Equal(["a.txt"], Directory.GetFileSystemEntries(directory).Select(Path.GetFileName));
        // Exactly one operation exists, because the cancelled attempt ran none.
        Assert.Equal(OperationState.Finished, Assert.Single(viewModel.Operations.InactiveOperations).State);
    }

    [AvaloniaFact]
    public async Task PropertiesShowTheFileOrTheDirectoryValues()
    {
        var directory = NewDirectory();
        // A nested folder with a 4-byte file makes the totals span two levels: 7 bytes, 2 files, 1
        // directory.
        Directory.CreateDirectory(Path.Combine(directory, "sub", "deep"));
        File.WriteAllText(Path.Combine(directory, "sub", "deep", "c.txt"), "1234");
        var (window, viewModel) = Start(directory);
        Select(viewModel, "sub");

        var dialogWindow = await WithDialog<DirectoryInformationDialogViewModel, Unit>(window, viewModel.ShowPropertiesCommand, (dialog, _) =>
        {
            Assert.Equal((Path.Combine(directory, "sub"), 7L, 2, 1), (dialog.Path, dialog.Size, dialog.FilesCount, dialog.DirectoriesCount));
            Press(dialog.CloseCommand);
        });
        // The returned window shows the name mapping picked the directory information dialog.
        Assert.IsType<DirectoryInformationDialog>(dialogWindow);
        // Clearing first makes a.txt the first selected entry.
        viewModel.SelectedEntries.Clear();
        Select(viewModel, "a.txt");
        await WithDialog<FileInformationDialogViewModel, Unit>(window, viewModel.ShowPropertiesCommand, (dialog, _) =>
        {
            Assert.Equal(("a.txt", 5L), (dialog.Name, dialog.Size));
            Assert.Equal(File.GetLastWriteTime(Path.Combine(directory, "a.txt")), dialog.LastModifiedDateTime);
            Press(dialog.CloseCommand);
        });
    }
}
