/*
 * Asks the user to confirm removing the given names, to the trash or for good. Only OK produces a
 * result.
 */
using System.Reactive;
using Camelot.ViewModels.Implementations.Dialogs.Results;
using ReactiveUI;

namespace Camelot.ViewModels.Implementations.Dialogs;

public class RemoveNodesConfirmationDialogViewModel : DialogViewModelBase<RemoveNodesConfirmationDialogResult>
{
    private const int MaxFilesToShow = 10;

    public RemoveNodesConfirmationDialogViewModel(IReadOnlyList<string> files, bool isRemovingToTrash)
    {
        Files = files;
        IsRemovingToTrash = isRemovingToTrash;
        OkCommand = ReactiveCommand.Create(() => Close(new RemoveNodesConfirmationDialogResult()));
    }

    public bool IsRemovingToTrash { get; }

    public IReadOnlyList<string> Files { get; }

    public int FilesCount => Files.Count;

    /// <summary>
    /// Names are listed only up to ten. With eleven, the view gets false and can show just the
    /// count.
    /// </summary>
    public bool ShouldShowFilesList => Files.Count <= MaxFilesToShow;

    public ReactiveCommand<Unit, Unit> OkCommand { get; }

    /// <summary>
    /// Cancel is the base close command, so it yields null and the caller removes nothing.
    /// </summary>
    public ReactiveCommand<Unit, Unit> CancelCommand => CloseCommand;
}
