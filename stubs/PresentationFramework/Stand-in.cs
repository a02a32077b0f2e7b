// Stand-in for WPF's PresentationFramework at run time under Mono (which has no WPF): value converters, the element base types and the application (no application runs here), without layout or drawing.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class CollectionViewSource : DependencyObject
    {
    }
}

namespace System.Windows
{
    public enum WindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }

    public class FrameworkElement : UIElement
    {
    }

    public class Window : FrameworkElement
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public Window MainWindow { get; set; }
    }

    [Flags]
    public enum FrameworkPropertyMetadataOptions
    {
        None = 0,
        AffectsMeasure = 1,
        AffectsArrange = 2,
        AffectsParentMeasure = 4,
        AffectsParentArrange = 8,
        AffectsRender = 16,
        Inherits = 32,
        OverridesInheritanceBehavior = 64,
        NotDataBindable = 128,
        BindsTwoWayByDefault = 256,
        Journal = 1024,
        SubPropertiesDoNotAffectRender = 2048,
    }

    public class FrameworkPropertyMetadata : PropertyMetadata
    {
        public FrameworkPropertyMetadata()
        {
        }

        public FrameworkPropertyMetadata(object defaultValue)
            : base(defaultValue)
        {
        }

        public FrameworkPropertyMetadata(PropertyChangedCallback propertyChangedCallback)
            : base(propertyChangedCallback)
        {
        }

        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags)
            : base(defaultValue)
        {
            Inherits = (flags & FrameworkPropertyMetadataOptions.Inherits) != 0;
        }

        public FrameworkPropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
            : base(defaultValue, propertyChangedCallback)
        {
        }

        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags, PropertyChangedCallback propertyChangedCallback)
            : base(defaultValue, propertyChangedCallback)
        {
            Inherits = (flags & FrameworkPropertyMetadataOptions.Inherits) != 0;
        }

        public bool Inherits { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
    }

    public class Grid : Panel
    {
    }
}

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(System.Windows.Media.Brush), typeof(Shape), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(System.Windows.Media.Brush), typeof(Shape), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Shape), new FrameworkPropertyMetadata(1d));

        public static readonly DependencyProperty StrokeDashArrayProperty = DependencyProperty.Register("StrokeDashArray", typeof(System.Windows.Media.DoubleCollection), typeof(Shape), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty StrokeDashOffsetProperty = DependencyProperty.Register("StrokeDashOffset", typeof(double), typeof(Shape), new FrameworkPropertyMetadata(0d));

        public static readonly DependencyProperty StrokeDashCapProperty = DependencyProperty.Register("StrokeDashCap", typeof(System.Windows.Media.PenLineCap), typeof(Shape), new FrameworkPropertyMetadata(System.Windows.Media.PenLineCap.Flat));

        protected abstract System.Windows.Media.Geometry DefiningGeometry { get; }
    }
}
