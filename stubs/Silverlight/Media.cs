// Stand-in for Silverlight: media, shapes, animation, threading, input and browser types the parts call. See README.md.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Media
{
    public enum AlignmentX { Left, Center, Right }
    public enum AlignmentY { Top, Center, Bottom }
    public enum Stretch { None, Fill, Uniform, UniformToFill }
    public enum MediaElementState { Closed, Opening, Buffering, Playing, Paused, Stopped }

    public struct Color
    {
        public byte A, R, G, B;
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
        public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B); }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Gray { get { return Color.FromArgb(255, 128, 128, 128); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
    }

    public class FontFamily
    {
        readonly string source;
        public FontFamily(string familyName) { source = familyName; }
        public override string ToString() { return source; }
    }

    public abstract class Brush : DependencyObject { }

    public class SolidColorBrush : Brush
    {
        public Color Color { get; set; }
        public SolidColorBrush(Color color) { Color = color; }
        public override string ToString() { return Color.ToString(); }
    }

    public abstract class TileBrush : Brush
    {
        public AlignmentX AlignmentX { get; set; }
        public AlignmentY AlignmentY { get; set; }
        public Stretch Stretch { get; set; }
    }

    public class ImageBrush : TileBrush
    {
        public ImageSource ImageSource { get; set; }
        public Transform RelativeTransform { get; set; }
        public override string ToString() { return "ImageBrush(" + ImageSource + " " + RelativeTransform + ")"; }
    }

    public abstract class Transform : DependencyObject { }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public override string ToString() { return Plugin.Format("Scale({0:0.###},{1:0.###} at {2:0.###},{3:0.###})", ScaleX, ScaleY, CenterX, CenterY); }
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString() { return Plugin.Format("Translate({0:0.###},{1:0.###})", X, Y); }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public override string ToString() { return Plugin.Format("Rotate({0:0.###})", Angle); }
    }

    public abstract class Geometry : DependencyObject { }

    public class EllipseGeometry : Geometry
    {
        public Point Center { get; set; }
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
        public override string ToString() { return Plugin.Format("Ellipse({0} r {1:0.###},{2:0.###})", Center, RadiusX, RadiusY); }
    }

    public class RectangleGeometry : Geometry
    {
        public Rect Rect { get; set; }
        public override string ToString() { return "Rectangle(" + Rect + ")"; }
    }

    public class PointCollection : List<Point>
    {
        public override string ToString() { return string.Join(" ", this); }
    }

    public abstract class ImageSource : DependencyObject { }

    public static class CompositionTarget
    {
        /// <summary>Raised once a frame, Application.Current.Host.Settings.MaxFrameRate frames a second.</summary>
        public static event EventHandler Rendering;
        internal static void OnRendering() { Rendering?.Invoke(null, EventArgs.Empty); }
        internal static void Reset() { Rendering = null; }
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>Opens its address at once; an address that can't be found is reported as the plug-in reports it.</summary>
    public class BitmapImage : ImageSource
    {
        public Uri UriSource { get; }
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
            // A missing file is only printed, and this stub has no ImageFailed event. Silverlight
            // reports the failure through that event instead.
            if (Plugin.Resolve(uriSource) == null) Plugin.Print("ImageError AG_E_NETWORK_ERROR " + uriSource.OriginalString);
        }
        public override string ToString() { return UriSource.OriginalString; }
    }
}

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement
    {
        public Brush Fill { get => Get<Brush>(null); set => Set(value); }
        public Brush Stroke { get => Get<Brush>(null); set => Set(value); }
        public double StrokeThickness { get => Get(1.0); set => Set(value); }
    }

    public class Rectangle : Shape { }
    public class Ellipse : Shape { }

    public class Polygon : Shape
    {
        public Polygon() { Set(new PointCollection(), nameof(Points)); }
        public PointCollection Points { get => Get<PointCollection>(null); set => Set(value); }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>With only a Duration, raises Completed once that time has passed after Begin, unless Stopped.</summary>
    public class Storyboard : DependencyObject
    {
        readonly Alarm alarm;
        public Duration Duration { get; set; }
        public event EventHandler Completed;
        public Storyboard() { alarm = new Alarm(() => { alarm.Due = null; Completed?.Invoke(this, EventArgs.Empty); }); }
        /// <summary>
        /// Silverlight's Storyboard animates its Children. This one has none and animates nothing:
        /// Begin only times Completed by Duration, and reading Duration's TimeSpan throws while it
        /// is still Automatic.
        /// </summary>
        public void Begin() { alarm.Arm(Duration.TimeSpan); }
        public void Stop() { alarm.Due = null; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>Ticks every Interval while started: Start re-arms, Stop disarms.</summary>
    public class DispatcherTimer
    {
        readonly Alarm alarm;
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;
        public DispatcherTimer() { alarm = new Alarm(() => { alarm.Arm(Interval); Tick?.Invoke(this, EventArgs.Empty); }); }
        public void Start() { alarm.Arm(Interval); }
        public void Stop() { alarm.Due = null; }
    }

    /// <summary>BeginInvoke runs its action after the current handler returns.</summary>
    public class Dispatcher
    {
        public void BeginInvoke(Action a) { Plugin.Queue.Enqueue(a); }
    }
}

namespace System.Windows.Input
{
    public class Cursor { }
    public static class Cursors { public static Cursor Hand { get; } = new Cursor(); }

    public class MouseEventArgs : RoutedEventArgs
    {
        readonly Point point;
        internal MouseEventArgs(Point point) { this.point = point; }
        /// <summary>The page point less the element's absolute offset.</summary>
        public Point GetPosition(UIElement relativeTo)
        {
            // Only Canvas.Left and Canvas.Top of the element and its ancestors count here.
            // Silverlight's GetPosition also takes layout, margins and render transforms into
            // account.
            var offset = relativeTo == null ? new Point() : relativeTo.Offset();
            return new Point(point.X - offset.X, point.Y - offset.Y);
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point point) : base(point) { }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Browser
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ScriptableTypeAttribute : Attribute { }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>The host page is not here: a script sent to it is printed.</summary>
    public class HtmlWindow
    {
        /// <summary>
        /// Silverlight runs the code in the host page and returns its result. This stub only prints
        /// it and returns null.
        /// </summary>
        public object Eval(string code) { Plugin.Print("page script: " + code); return null; }
    }
}

// Named by the parts in using lines only.
namespace System.Windows.Ink { internal class Stroke { } }
namespace System.Windows.Documents { internal class Run { } }
namespace System.Windows.Media.Effects { internal class Effect { } }
namespace System.Windows.Resources { internal class StreamResourceInfo { } }
