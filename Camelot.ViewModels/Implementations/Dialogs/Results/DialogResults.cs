/*
 * Result types the dialogs close with, each carrying what the caller needs to act.
 */
using Camelot.ViewModels.Services;

namespace Camelot.ViewModels.Implementations.Dialogs.Results;

public class CreateArchiveDialogResult(string archivePath, ArchiveType archiveType) : DialogResultBase
{
    public string ArchivePath { get; } = archivePath;

    public ArchiveType ArchiveType { get; } = archiveType;
}

public class CreateDirectoryDialogResult(string directoryName) : DialogResultBase
{
    public string DirectoryName { get; } = directoryName;
}

public class CreateFileDialogResult(string fileName) : DialogResultBase
{
    public string FileName { get; } = fileName;
}

/// <summary>
/// Carries no data, since a non-null instance alone means the user confirmed.
/// </summary>
public class RemoveNodesConfirmationDialogResult : DialogResultBase;
