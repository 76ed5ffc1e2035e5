/*
 * Starts the desktop app. It reads appsettings.json, sets up file logging and a handler for
 * ReactiveUI errors, opens the settings database, applies the saved UI language, and runs the main
 * window until it closes.
 */
using System.Globalization;
using System.Reactive;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.ReactiveUI;
using Camelot.Configuration;
using Camelot.ViewModels.Services;
using Camelot.Views;
using LiteDB;
using Microsoft.Extensions.Configuration;
using ReactiveUI;
using Serilog;

namespace Camelot;

public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        // The JSON file is not optional, so a missing appsettings.json makes Build throw.
        var configuration = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json")
            .Build();
        // A missing section falls back to the configuration type's defaults.
        var dataAccessConfiguration = configuration.GetSection("DataAccess").Get<DataAccessConfiguration>() ?? new();
        var languagesConfiguration = configuration.GetSection("Languages").Get<LanguagesConfiguration>() ?? new();
        var loggingConfiguration = configuration.GetSection("Logging").Get<LoggingConfiguration>() ?? new();

        Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Is(loggingConfiguration.DefaultLogLevel)
            .MinimumLevel.Override("Microsoft", loggingConfiguration.MicrosoftLogLevel)
            .WriteTo.File(
                Path.Combine(AppContext.BaseDirectory, loggingConfiguration.LogFileName!),
                fileSizeLimitBytes: loggingConfiguration.LimitBytes)
            .CreateLogger();
        // Exceptions from ReactiveUI commands that nothing else handles are logged here instead of
        // ending the app.
        RxApp.DefaultExceptionHandler = Observer.Create<Exception>(exception => Log.Error(exception, "Command failed"));

        var settingsDirectory = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "Camelot");
        // The in-memory database keeps nothing after exit. The file database first has its folder
        // created.
        using var database = dataAccessConfiguration.UseInMemoryDatabase
            ? new LiteDatabase(new MemoryStream())
            : new LiteDatabase(Path.Combine(Directory.CreateDirectory(settingsDirectory).FullName, "settings.db"));
        // The culture is set before any window is built, so the UI loads in that language.
        var language = ApplicationSettings.Load(database).Language;
        if (language is not null)
        {
            // This sets the current thread and the default for new threads.
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(language);
        }

        Log.Information("Starting with the UI culture {Culture}", CultureInfo.CurrentUICulture.Name);

        // The app shuts down when the main window closes.
        var lifetime = new ClassicDesktopStyleApplicationLifetime { Args = args, ShutdownMode = ShutdownMode.OnMainWindowClose };
        AppBuilder.Configure<App>().UsePlatformDetect().UseReactiveUI().SetupWithLifetime(lifetime);
        lifetime.MainWindow = new MainWindow(database, languagesConfiguration);
        // Start blocks until shutdown, then the log is flushed, and the database is disposed at
        // the end of Main.
        lifetime.Start(args);
        Log.CloseAndFlush();
    }
}
