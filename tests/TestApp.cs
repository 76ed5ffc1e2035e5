/*
 * Holds the shared setup for the headless tests: the app builder the Avalonia test runner uses, a
 * temporary directory with known contents, and a shown main window on an in-memory database. It
 * also has helpers that press commands and drive dialogs on the UI thread.
 */
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.ReactiveUI;
using Avalonia.Threading;
using Camelot;
using Camelot.Configuration;
using Camelot.Tests;
using Camelot.ViewModels.Implementations;
using Camelot.Views;
using LiteDB;
using ReactiveUI;

[assembly: AvaloniaTestApplication(typeof(TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Camelot.Tests;

public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions()).UseReactiveUI();

    // A new directory holding a.txt (5 bytes) and sub/b.txt (3 bytes).
    public static string NewDirectory()
    {
        var directory = Directory.CreateTempSubdirectory("camelot").FullName;
        File.WriteAllText(Path.Combine(directory, "a.txt"), "hello");
        Directory.CreateDirectory(Path.Combine(directory, "sub"));
        File.WriteAllText(Path.Combine(directory, "sub", "b.txt"), "abc");
        return directory;
    }

    // The main window as the start builds it, shown and opened at the directory.
    public static (MainWindow Window, MainWindowViewModel ViewModel) Start(string directory, ILiteDatabase? database = null)
    {
        var window = new MainWindow(
            database ?? new LiteDatabase(new MemoryStream()),
            new LanguagesConfiguration { AvailableLocales = ["en", "de"] });
        window.Show();
        // Runs the UI work queued by Show before the view model is read from DataContext.
        Dispatcher.UIThread.RunJobs();
        var viewModel = (MainWindowViewModel)window.DataContext!;
        viewModel.CurrentDirectory = directory;
        return (window, viewModel);
    }

    public static void Select(MainWindowViewModel viewModel, params string[] names)
    {
        // Only names found among the current entries are selected; unknown names are ignored.
        foreach (var entry in viewModel.Entries.Where(entry => names.Contains(entry.Name)))
        {
            viewModel.SelectedEntries.Add(entry);
        }
    }

    // Runs a main window command, lets the test act on the dialog that it opens, and checks that the dialog has closed.
    public static async Task<Window> WithDialog<TDialogViewModel, TOutput>(
        Window owner, ReactiveCommand<Unit, TOutput> command, Action<TDialogViewModel, Window> act)
    {
        // The command is started but not awaited, so the act callback can run while it is still
        // pending; RunJobs then lets the dialog open, so exactly one owned window is found.
        var execution = command.Execute().ToTask();
        Dispatcher.UIThread.RunJobs();
        var dialog = owner.OwnedWindows.Single();
        // act has to close the dialog, or the await below never completes.
        act((TDialogViewModel)dialog.DataContext!, dialog);
        await execution;
        Assert.False(dialog.IsVisible);
        return dialog;
    }

    public static void Press(ICommand command)
    {
        // A disabled command fails the test here instead of being executed.
        Assert.True(command.CanExecute(null));
        command.Execute(null);
    }
}
