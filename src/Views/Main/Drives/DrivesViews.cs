/*
 * Three Avalonia user controls for showing drives, each of which only loads its matching XAML
 * markup when it is constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Camelot.Views.Main.Drives
{
    public class DrivesListView : UserControl
    {
        public DrivesListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// AvaloniaXamlLoader.Load builds this control's content from its XAML at runtime, and the
        /// other two controls follow the same pattern.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
    public class DriveView : UserControl
    {
        public DriveView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
    public class UnmountedDriveView : UserControl
    {
        public UnmountedDriveView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
