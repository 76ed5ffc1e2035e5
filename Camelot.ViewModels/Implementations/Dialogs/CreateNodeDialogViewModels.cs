/*
 * Gives the create-directory and create-file dialogs one name field and one Create command, which
 * closes with a result built by the subclass's factory.
 */
using System.Reactive;
using Camelot.ViewModels.Implementations.Dialogs.Results;
using Camelot.ViewModels.Services;
using ReactiveUI;

namespace Camelot.ViewModels.Implementations.Dialogs;

public abstract class CreateNodeDialogViewModelBase<TResult> : DialogViewModelBase<TResult> where TResult : DialogResultBase
{
    protected CreateNodeDialogViewModelBase(string directory, Func<string, TResult> createResult)
    {
        // Create is enabled only for a non-empty name with no file or directory of that name in
        // the target directory. The check runs when NodeName changes, not when the disk changes.
        var canCreate = this.WhenAnyValue(
            x => x.NodeName,
            name => !string.IsNullOrEmpty(name) && !Path.Exists(Path.Combine(directory, name)));
        // NodeName is non-null here because the command cannot run while it is empty.
        CreateCommand = ReactiveCommand.Create(() => Close(createResult(NodeName!)), canCreate);
    }

    public string? NodeName { get; set => this.RaiseAndSetIfChanged(ref field, value); }

    public ReactiveCommand<Unit, Unit> CreateCommand { get; }
}

public class CreateDirectoryDialogViewModel(string directory)
    : CreateNodeDialogViewModelBase<CreateDirectoryDialogResult>(directory, name => new(name))
{
    /// <summary>
    /// DirectoryName and FileName only alias NodeName, so both dialogs share the same validation.
    /// </summary>
    public string? DirectoryName { get => NodeName; set => NodeName = value; }
}

public class CreateFileDialogViewModel(string directory)
    : CreateNodeDialogViewModelBase<CreateFileDialogResult>(directory, name => new(name))
{
    public string? FileName { get => NodeName; set => NodeName = value; }
}
