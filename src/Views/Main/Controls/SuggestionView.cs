/*
 * Defines a user control whose constructor builds its visual content by loading the matching XAML
 * markup through Avalonia's loader.
 */
using Avalonia;
using Avalonia.Controls.Primitives;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Markup.Xaml;
using Camelot.ViewModels.Services.Interfaces;
namespace Camelot.Views.Main.Controls
{
    public partial class SuggestionView : UserControl
    {
        public SuggestionView()
        {
            // Without this load the control would show none of the content defined in its markup.
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
