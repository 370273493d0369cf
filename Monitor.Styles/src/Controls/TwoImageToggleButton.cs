/*
 * Extends ImageToggleButton with one image-source dependency property, defaulting to null, for
 * templates or bindings to read; the class adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Media;

namespace Monitor.Styles.Controls
{
    public class TwoImageToggleButton : ImageToggleButton
    {
        public static readonly DependencyProperty ToggleImageIsCheckedPathProperty = DependencyProperty.Register("ToggleImageIsCheckedPath",
            typeof(ImageSource), typeof(ImageToggleButton), new PropertyMetadata(null));

        public ImageSource ToggleImageIsCheckedPath
        {
            get { return (ImageSource)GetValue(ToggleImageIsCheckedPathProperty); }
            set
            {
                // Setting through SetValue lets bindings and styles see the new image.
                SetValue(ToggleImageIsCheckedPathProperty, value);
            }
        }
    }
}
