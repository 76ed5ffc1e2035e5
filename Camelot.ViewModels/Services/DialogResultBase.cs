/*
 * Root of all dialog results. A bare instance serves as the OK result of dialogs that return
 * nothing else.
 */
namespace Camelot.ViewModels.Services;

public class DialogResultBase
{
}
