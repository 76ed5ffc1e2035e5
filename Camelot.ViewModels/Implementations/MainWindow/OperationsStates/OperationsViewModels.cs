/*
 * Runs background work and tracks each run's state. A run starts in the active list and moves to
 * the inactive list as Finished or Failed.
 */
using System.Collections.ObjectModel;
using ReactiveUI;
using Serilog;

namespace Camelot.ViewModels.Implementations.MainWindow.OperationsStates;

public enum OperationState
{
    InProgress,
    Finished,
    Failed,
}

public class OperationStateViewModel(string title) : ReactiveObject
{
    public string Title => title;

    /// <summary>
    /// Starts as InProgress, the enum's default member.
    /// </summary>
    public OperationState State { get; set => this.RaiseAndSetIfChanged(ref field, value); }
}

public class OperationsStatesListViewModel
{
    public ObservableCollection<OperationStateViewModel> ActiveOperations { get; } = [];

    public ObservableCollection<OperationStateViewModel> InactiveOperations { get; } = [];

    public async Task RunAsync(string title, Action work)
    {
        var operation = new OperationStateViewModel(title);
        ActiveOperations.Add(operation);
        try
        {
            // Exceptions from the work are caught and logged, never rethrown, so callers continue,
            // for example to refresh.
            await Task.Run(work);
            operation.State = OperationState.Finished;
        }
        catch (Exception exception)
        {
            operation.State = OperationState.Failed;
            Log.Error(exception, "Operation {Title} failed", title);
        }

        // The move happens after success and after failure alike.
        ActiveOperations.Remove(operation);
        InactiveOperations.Add(operation);
    }
}
