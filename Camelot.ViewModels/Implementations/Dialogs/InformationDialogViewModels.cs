/*
 * Exposes name, full path, times and size of a file or directory for the properties dialogs. Only
 * the directory variant walks the disk, once in its constructor.
 */
using Camelot.ViewModels.Services;

namespace Camelot.ViewModels.Implementations.Dialogs;

public abstract class NodeInformationDialogViewModelBase(FileSystemInfo node) : DialogViewModelBase<DialogResultBase>
{
    public string Name => node.Name;

    public string Path => node.FullName;

    public DateTime CreatedDateTime => node.CreationTime;

    public DateTime LastModifiedDateTime => node.LastWriteTime;
}

public class FileInformationDialogViewModel(FileInfo file) : NodeInformationDialogViewModelBase(file)
{
    /// <summary>
    /// Size is read once here, while the base properties read the node on each access.
    /// </summary>
    public long Size { get; } = file.Length;
}

public class DirectoryInformationDialogViewModel : NodeInformationDialogViewModelBase
{
    public DirectoryInformationDialogViewModel(DirectoryInfo directory)
        : base(directory)
    {
        // Size and FilesCount count files at every depth below the directory. DirectoriesCount
        // excludes the directory itself. For example, sub holding b.txt (3 bytes) and deep/c.txt
        // (4 bytes) gives 7 bytes, 2 files and 1 directory.
        var files = directory.GetFiles("*", SearchOption.AllDirectories);
        Size = files.Sum(file => file.Length);
        FilesCount = files.Length;
        DirectoriesCount = directory.GetDirectories("*", SearchOption.AllDirectories).Length;
    }

    public long Size { get; }

    public int FilesCount { get; }

    public int DirectoriesCount { get; }
}
