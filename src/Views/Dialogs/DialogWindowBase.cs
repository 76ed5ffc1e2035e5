using Camelot.ViewModels.Services;

#nullable disable

namespace Camelot.Views.Dialogs;

/// <summary>
/// Non-generic form for dialogs whose result needs nothing beyond DialogResultBase.
/// </summary>
public class DialogWindowBase : DialogWindowBase<DialogResultBase>
{
}
