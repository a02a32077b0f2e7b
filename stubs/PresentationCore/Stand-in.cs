// Stand-in for WPF's PresentationCore at run time under Mono (which has no WPF): the element, event and geometry base types, without drawing.
using System;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public abstract class Visual : DependencyObject
    {
    }

    public abstract class Geometry : Freezable
    {
    }

    public sealed class GeometryGroup : Geometry
    {
        protected override Freezable CreateInstanceCore() => new GeometryGroup();
    }

    public sealed class PathGeometry : Geometry
    {
        protected override Freezable CreateInstanceCore() => new PathGeometry();
    }

    public abstract class Brush : Freezable
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        protected override Freezable CreateInstanceCore() => new SolidColorBrush();
    }

    public static class Brushes
    {
        public static SolidColorBrush Black { get; } = new SolidColorBrush();

        public static SolidColorBrush Transparent { get; } = new SolidColorBrush();
    }

    public sealed class DoubleCollection : Freezable
    {
        protected override Freezable CreateInstanceCore() => new DoubleCollection();
    }

    public sealed class PointCollection : Freezable
    {
        protected override Freezable CreateInstanceCore() => new PointCollection();
    }

    public struct Color
    {
    }

    public enum PenLineCap
    {
        Flat,
        Square,
        Round,
        Triangle,
    }
}

namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement : System.Windows.Media.Visual
    {
    }

    public enum Visibility
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2
    }
}

namespace System.Windows.Input
{
    public class InputEventArgs : RoutedEventArgs
    {
    }

    public class MouseEventArgs : InputEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }
}
