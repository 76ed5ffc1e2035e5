/*
 * Lets view models show modal dialogs and a save-file picker, each returning null when dismissed.
 */
using Camelot.ViewModels.Implementations.Dialogs;

namespace Camelot.ViewModels.Services.Interfaces;

public interface IDialogService
{
    Task<TResult?> ShowDialogAsync<TResult>(DialogViewModelBase<TResult> viewModel) where TResult : DialogResultBase;

    Task<string?> ShowSaveFileDialogAsync(string path);
}
