/*
 * Runs work through OperationsStatesListViewModel.RunAsync and checks that an operation is listed
 * as active and in progress while it runs. Once it ends, it moves to the inactive list as finished
 * or, if it throws, as failed.
 */
using Avalonia.Headless.XUnit;
using Camelot.ViewModels.Implementations.MainWindow.OperationsStates;

namespace Camelot.Tests;

public class OperationsTests
{
    [AvaloniaFact]
    public async Task AFinishedOperationMovesFromActiveToInactive()
    {
        var operations = new OperationsStatesListViewModel();
        using var release = new ManualResetEventSlim();
        // release.Wait blocks the work until release.Set, which holds the operation in progress so
        // the active list can be checked.
        var running = operations.RunAsync("work", release.Wait);

        var active = Assert.Single(operations.ActiveOperations);
        Assert.Equal(("work", OperationState.InProgress), (active.Title, active.State));
        Assert.Empty(operations.InactiveOperations);
        release.Set();
        await running;

        Assert.Empty(operations.ActiveOperations);
        Assert.Equal(OperationState.Finished, Assert.Single(operations.InactiveOperations).State);
    }

    [AvaloniaFact]
    public async Task AThrowingOperationEndsFailed()
    {
        var operations = new OperationsStatesListViewModel();

        // The exception does not escape the await; it only leaves the operation in the Failed
        // state.
        await operations.RunAsync("failing", () => throw new IOException("disk full"));

        Assert.Empty(operations.ActiveOperations);
        Assert.Equal(OperationState.Failed, Assert.Single(operations.InactiveOperations).State);
    }
}
