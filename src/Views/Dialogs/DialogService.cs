/*
 * Maps each dialog view model to its window by type name in this namespace, binds it as
 * DataContext and awaits the modal result. It also wraps the storage provider's save picker as a
 * local path.
 */
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using Camelot.ViewModels.Implementations.Dialogs;
using Camelot.ViewModels.Services;
using Camelot.ViewModels.Services.Interfaces;

namespace Camelot.Views.Dialogs;

/// <summary>
/// Opens the dialog named after a dialog view model (FooDialogViewModel opens FooDialog) modally over the owner.
/// </summary>
public class DialogService(Window owner) : IDialogService
{
    public Task<TResult?> ShowDialogAsync<TResult>(DialogViewModelBase<TResult> viewModel) where TResult : DialogResultBase
    {
        // Every "ViewModel" in the name is removed, so CreateArchiveDialogViewModel becomes
        // CreateArchiveDialog.
        var dialogName = viewModel.GetType().Name.Replace("ViewModel", string.Empty);
        // The window type needs a parameterless constructor. Type.GetType with a
        // namespace-qualified name searches only the calling assembly and the core library.
        var dialog = (Window)Activator.CreateInstance(Type.GetType($"{GetType().Namespace}.{dialogName}")!)!;
        dialog.DataContext = viewModel;
        // The task completes with whatever the window closes with, or null.
        return dialog.ShowDialog<TResult?>(owner);
    }

    public async Task<string?> ShowSaveFileDialogAsync(string path)
    {
        // The picker opens in the path's folder and suggests its file name.
        var file = await owner.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            SuggestedFileName = Path.GetFileName(path),
            SuggestedStartLocation = await owner.StorageProvider.TryGetFolderFromPathAsync(Path.GetDirectoryName(path)!),
        });
        // A cancel, or a pick with no local path, gives null.
        return file?.TryGetLocalPath();
    }
}
