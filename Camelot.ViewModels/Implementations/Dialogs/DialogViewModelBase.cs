/*
 * Close raises CloseRequested with a result, and CloseCommand closes with null, which callers
 * treat as cancel.
 */
using System.Reactive;
using Camelot.ViewModels.Services;
using ReactiveUI;

namespace Camelot.ViewModels.Implementations.Dialogs;

public class DialogViewModelBase<TResult> : ReactiveObject where TResult : DialogResultBase
{
    public DialogViewModelBase()
    {
        CloseCommand = ReactiveCommand.Create(() => Close(null));
    }

    public event EventHandler<TResult?>? CloseRequested;

    public ReactiveCommand<Unit, Unit> CloseCommand { get; }

    protected void Close(TResult? result) => CloseRequested?.Invoke(this, result);
}
