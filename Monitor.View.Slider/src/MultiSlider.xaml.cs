/*
 * Code-behind for the multi-slider: dragging a thumb turns its new pixel position into a value and
 * hands that to the view model, which clamps, rounds and re-lays out every thumb and segment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Monitor.View.Slider
{
    /// <summary>
    /// MultiSlider.xaml 的交互逻辑，DataContext 为 MultiSliderViewModel
    /// </summary>
    public partial class MultiSlider : UserControl
    {
        public MultiSlider()
        {
            InitializeComponent();
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Relies on each thumb element's DataContext being its SliderThumb item and on the
            // control's DataContext being a MultiSliderViewModel; either cast throws otherwise.
            var thumb = (SliderThumb)((FrameworkElement)sender).DataContext;
            var viewModel = (MultiSliderViewModel)DataContext;
            viewModel.SetThumb(thumb.Index, viewModel.PositionToValue(thumb.Position + e.HorizontalChange));
        }
    }
}
