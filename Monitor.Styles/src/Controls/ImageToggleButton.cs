/*
 * A ToggleButton that carries four extra bindable values for its style or bindings to use: an
 * image source, a text string and two commands. The class adds no behavior of its own. Each value
 * is a dependency property with a null default. Its CLR wrapper only calls GetValue and SetValue,
 * so styles, bindings and animations can set it.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Monitor.Styles.Controls
{
    public class ImageToggleButton : ToggleButton
    {
        /// <summary>
        /// Although the name ends in Path, the registered type is ImageSource, so a binding must
        /// supply an image object or a value XAML can convert to one.
        /// </summary>
        public static readonly DependencyProperty ToggleImagePathProperty =
           DependencyProperty.Register("ToggleImagePath", typeof(ImageSource), typeof(ImageToggleButton), new PropertyMetadata(null));
        public ImageSource ToggleImagePath
        {
            get { return (ImageSource)GetValue(ToggleImagePathProperty); }
            set { SetValue(ToggleImagePathProperty, value); }
        }

        public static readonly DependencyProperty InfoStrProperty =
           DependencyProperty.Register("InfoStr", typeof(string), typeof(ImageToggleButton), new PropertyMetadata(null));
        public string InfoStr
        {
            get { return (string)GetValue(InfoStrProperty); }
            set { SetValue(InfoStrProperty, value); }
        }

        public static readonly DependencyProperty EditCommandProperty =
            DependencyProperty.Register("EditCommand", typeof(ICommand), typeof(ImageToggleButton), new PropertyMetadata(null));
        public ICommand EditCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        public static readonly DependencyProperty DeleteCommandProperty =
           DependencyProperty.Register("DeleteCommand", typeof(ICommand), typeof(ImageToggleButton), new PropertyMetadata(null));
        public ICommand DeleteCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }
    }
}
