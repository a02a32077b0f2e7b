using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelsaRen.Comply.Gui.Shared.Controls
{
    /// <summary>
    /// Check box that shows an image as its content and raises onClick when clicked.
    /// </summary>
    public class ImageCheckBox : CheckBox
    {
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ImageCheckBox),
                new PropertyMetadata(null, (d, e) => ((ImageCheckBox)d).Content = new Image { Source = (ImageSource)e.NewValue }));

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public event RoutedEventHandler onClick;

        protected override void OnClick()
        {
            base.OnClick();
            onClick?.Invoke(this, new RoutedEventArgs());
        }
    }
}
