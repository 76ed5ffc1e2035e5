/*
 * Drives the headless main window through its view model. Each test builds a fresh temporary
 * directory, starts the window on it through TestApp.Start, and checks listing, path suggestions,
 * drives and settings. The drives test puts stub programs first on PATH and restores PATH
 * afterwards. The settings test polls for a file written by the terminal process it launches.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using System.Reactive.Linq;
using Avalonia.Media;
using Camelot.ViewModels.Implementations.Dialogs;
using Camelot.ViewModels.Implementations.Main.Drives;
using Camelot.ViewModels.Services;
using LiteDB;
using static Camelot.Tests.TestApp;

namespace Camelot.Tests;

public class MainWindowTests
{
    [AvaloniaFact]
    public void TheWindowListsTheDirectoryInTheLightTheme()
    {
        var directory = NewDirectory();

        var (window, _) = Start(directory);

        // The directory sub is expected ahead of the file a.txt, so the order checked is
        // directories first.
        var entries = window.FindControl<ListBox>("EntriesListBox")!.Items.Cast<FileSystemInfo>();
        Assert.Equal(["sub", "a.txt"], entries.Select(entry => entry.Name));
        Assert.Equal(Color.Parse("#F5F5F5"), ((SolidColorBrush)window.FindResource("ThemeBackgroundBrush")!).Color);
    }

    [AvaloniaFact]
    public void ThePathBoxSuggestsDirectoriesAndOpensAnExistingOne()
    {
        var directory = NewDirectory();
        Directory.CreateDirectory(Path.Combine(directory, "other"));
        var (_, viewModel) = Start(directory);

        // A partial path that names no existing directory only fills the suggestions: of sub and
        // other, only sub starts with s, and the current directory stays where it was.
        viewModel.PathText = Path.Combine(directory, "s");

        Assert.Equal([Path.Combine(directory, "sub")], viewModel.Suggestions.Select(suggestion => suggestion.Text));
        Assert.Equal(directory, viewModel.CurrentDirectory);
        viewModel.PathText = Path.Combine(directory, "sub");
        Assert.Equal("b.txt", Assert.Single(viewModel.Entries).Name);
    }

    [AvaloniaFact]
    public async Task DrivesListMountedAndUnmountedDrivesAndMount()
    {
        var bin = Directory.CreateTempSubdirectory("bin").FullName;
        // The fake lsblk prints two lines, name then mount point: vda mounted at / and sdz1 with
        // an empty mount point, which the drives list is expected to show as one mounted and one
        // unmounted drive.
        File.WriteAllText(Path.Combine(bin, "lsblk"), "#!/bin/sh\nprintf 'vda /\\nsdz1 \\n'\n");
        File.SetUnixFileMode(Path.Combine(bin, "lsblk"), UnixFileMode.UserRead | UnixFileMode.UserExecute);
        var stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs"));
        var path = Environment.GetEnvironmentVariable("PATH");
        // The temporary bin comes first so its lsblk is found before any system one; the stubs
        // folder supplies the udisksctl whose arguments are expected in the log file named by
        // UDISKSCTL_LOG.
        Environment.SetEnvironmentVariable("PATH", $"{bin}:{stubs}:{path}");
        Environment.SetEnvironmentVariable("UDISKSCTL_LOG", Path.Combine(bin, "udisksctl.log"));
        try
        {
            var (_, viewModel) = Start(NewDirectory());

            Press(viewModel.DrivesList.Drives.OfType<DriveViewModel>().Single(drive => drive.Name == "/").OpenCommand);
            Assert.Equal("/", viewModel.CurrentDirectory);
            var unmounted = Assert.Single(viewModel.DrivesList.Drives.OfType<UnmountedDriveViewModel>());
            Assert.Equal("sdz1", unmounted.DriveName);
            await unmounted.MountCommand.Execute();
            Assert.Equal("mount -b /dev/sdz1\n", File.ReadAllText(Path.Combine(bin, "udisksctl.log")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    [AvaloniaFact]
    public async Task SettingsAreSavedAndTheTerminalStartsInTheCurrentDirectory()
    {
        var directory = NewDirectory();
        // Both dialogs below share this one in-memory database, so the second dialog can only show
        // German and the sh command if the first dialog's save stored them.
        var (window, viewModel) = Start(directory, new LiteDatabase(new MemoryStream()));

        await WithDialog<SettingsDialogViewModel, DialogResultBase?>(window, viewModel.ShowSettingsCommand, (settings, _) =>
        {
            Assert.Equal(["English", "Deutsch"], settings.Languages.Select(language => language.Name));
            settings.CurrentLanguage = settings.Languages[1];
            settings.TerminalCommandText = "sh";
            settings.TerminalCommandArguments = "-c \"pwd > out.txt\"";
            Press(settings.SaveCommand);
        });
        await WithDialog<SettingsDialogViewModel, DialogResultBase?>(window, viewModel.ShowSettingsCommand, (settings, _) =>
        {
            Assert.Equal("de", settings.CurrentLanguage?.Code);
            Assert.Equal(("sh", "-c \"pwd > out.txt\""), (settings.TerminalCommandText, settings.TerminalCommandArguments));
            Press(settings.CloseCommand);
        });
        Press(viewModel.OpenTerminalCommand);

        var output = Path.Combine(directory, "out.txt");
        // Waits at most 50 times 100 ms, five seconds, and keeps waiting on an empty file, since
        // the shell may create out.txt before pwd has written to it.
        for (var i = 0; i < 50 && !(File.Exists(output) && File.ReadAllText(output).Length > 0); i++)
        {
            await Task.Delay(100);
        }

        // pwd prints the terminal's working directory, so this output shows it started in the
        // current directory.
        Assert.Equal(directory + "\n", File.ReadAllText(output));
    }
}
