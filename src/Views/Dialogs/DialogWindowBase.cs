/*
 * Closes a window with the result its dialog view model sends, and gives subclasses a
 * parameterless hook that runs when the window opens.
 */
using Avalonia.Controls;
using Camelot.ViewModels.Implementations.Dialogs;
using Camelot.ViewModels.Services;

#nullable disable

namespace Camelot.Views.Dialogs;

/// <summary>
/// A dialog window that closes with the result its dialog view model gives.
/// </summary>
public class DialogWindowBase<TResult> : Window where TResult : DialogResultBase
{
    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        if (DataContext is DialogViewModelBase<TResult> viewModel)
        {
            // Close(result) returns the result to the code that showed the dialog.
            viewModel.CloseRequested += (_, result) => Close(result);
        }
    }

    protected override void OnOpened(EventArgs e)
    {
        base.OnOpened(e);
        // Runs after the base handler has finished.
        OnOpened();
    }

    protected virtual void OnOpened()
    {
    }
}

public class DialogWindowBase : DialogWindowBase<DialogResultBase>
{
}
