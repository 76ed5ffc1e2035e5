/*
 * Code-behind for an Avalonia user control that only builds itself from its XAML markup when
 * constructed.
 */
namespace Camelot.Views.Main.OperationsStates;

using Avalonia.Controls;
using Avalonia.Markup.Xaml;

public class InactiveOperationsView : UserControl
{
    public InactiveOperationsView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
