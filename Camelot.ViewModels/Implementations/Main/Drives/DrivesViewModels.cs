/*
 * Lists the drives to open and, on Linux, unmounted block devices to mount. The list is rebuilt by
 * Refresh at construction and after each mount. Opening a drive hands its name to a callback from
 * the owner, and mounting runs udisksctl and then refreshes the owning list.
 */
using System.Diagnostics;
using System.Reactive;
using ReactiveUI;

namespace Camelot.ViewModels.Implementations.Main.Drives;

public class DrivesListViewModel : ReactiveObject
{
    private readonly Action<string> _openDirectory;

    public DrivesListViewModel(Action<string> openDirectory)
    {
        _openDirectory = openDirectory;
        // The list is filled at once so the view has drives before any refresh.
        Refresh();
    }

    /// <summary>
    /// Holds both DriveViewModel and UnmountedDriveViewModel, hence object. lsblk's raw, headerless
    /// output gives "NAME MOUNTPOINT" lines, and a line with no second column or an empty one, such
    /// as "sdb1 ", counts as unmounted.
    /// </summary>
    public IReadOnlyList<object> Drives { get; private set => this.RaiseAndSetIfChanged(ref field, value); } = [];

    // Mounted drives with real file systems, then on Linux the block devices that lsblk lists with no mount point.
    public void Refresh() => Drives =
    [
        .. DriveInfo.GetDrives()
            .Where(drive => drive.DriveType is DriveType.Fixed or DriveType.Removable or DriveType.CDRom or DriveType.Network)
            .Select(drive => new DriveViewModel(drive.Name, _openDirectory)),
        .. OperatingSystem.IsLinux()
            ? Run("lsblk", "-rno NAME,MOUNTPOINT").Split('\n', StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split(' '))
                .Where(columns => columns.ElementAtOrDefault(1) is null or "")
                .Select(columns => new UnmountedDriveViewModel(columns[0], this))
            : [],
    ];

    /// <summary>
    /// Standard output is read to the end before waiting, so a full pipe cannot stall the child
    /// process. The text is returned as is.
    /// </summary>
    internal static string Run(string command, string arguments)
    {
        using var process = Process.Start(new ProcessStartInfo(command, arguments) { RedirectStandardOutput = true })!;
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }
}

public class DriveViewModel(string name, Action<string> openDirectory)
{
    public string Name => name;

    /// <summary>
    /// Opening passes the drive's name, its root path, to the owner's callback.
    /// </summary>
    public ReactiveCommand<Unit, Unit> OpenCommand { get; } = ReactiveCommand.Create(() => openDirectory(name));
}

public class UnmountedDriveViewModel(string driveName, DrivesListViewModel drivesList)
{
    public string DriveName => driveName;

    public ReactiveCommand<Unit, Unit> MountCommand { get; } = ReactiveCommand.CreateFromTask(async () =>
    {
        // The mount runs on the thread pool so the UI thread is not blocked, and the refresh
        // afterwards moves the device into the mounted list.
        await Task.Run(() => DrivesListViewModel.Run("udisksctl", $"mount -b /dev/{driveName}"));
        drivesList.Refresh();
    });
}
