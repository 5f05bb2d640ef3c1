// Stand-in for Silverlight: the System.Windows types the parts call. See README.md.
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyProperty
    {
        internal readonly string Name;
        internal readonly object DefaultValue;
        internal DependencyProperty(string name, object defaultValue) { Name = name; DefaultValue = defaultValue; }
    }

    /// <summary>Keeps every value set on it, by name, in the order they were first set.</summary>
    public class DependencyObject
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public object GetValue(DependencyProperty property)
        {
            return Values.TryGetValue(property.Name, out var value) ? value : property.DefaultValue;
        }

        public void SetValue(DependencyProperty property, object value) { Values[property.Name] = value; }

        internal T Get<T>(T defaultValue, [CallerMemberName] string name = null)
        {
            return Values.TryGetValue(name, out var value) ? (T)value : defaultValue;
        }

        internal void Set(object value, [CallerMemberName] string name = null) { Values[name] = value; }
    }

    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextAlignment { Center, Left, Right, Justify }
    public enum GridUnitType { Auto, Pixel, Star }

    public class UIElement : DependencyObject
    {
        internal UIElement Parent;
        public double Opacity { get => Get(1.0); set => Set(value); }
        public Visibility Visibility { get => Get(Visibility.Visible); set => Set(value); }
        public Transform RenderTransform { get => Get<Transform>(null); set => Set(value); }
        public Point RenderTransformOrigin { get => Get(new Point()); set => Set(value); }
        public Geometry Clip { get => Get<Geometry>(null); set => Set(value); }
        public event MouseEventHandler MouseMove;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;

        internal virtual IEnumerable<UIElement> VisualChildren { get { yield break; } }
        internal virtual string Describe() { return ""; }

        /// <summary>
        /// PluginHost.Mouse raises these on each element up the Parent chain. The args have no
        /// Handled flag, so an element cannot stop the bubbling as it can in Silverlight.
        /// </summary>
        internal void RaiseMouse(string kind, MouseButtonEventArgs e)
        {
            if (kind == "down") MouseLeftButtonDown?.Invoke(this, e);
            else if (kind == "up") MouseLeftButtonUp?.Invoke(this, e);
            else MouseMove?.Invoke(this, e);
        }

        /// <summary>The sum of Canvas.Left/Top of this element and each ancestor.</summary>
        internal Point Offset()
        {
            var point = new Point();
            for (var e = this; e != null; e = e.Parent)
            {
                // Only Canvas.Left and Canvas.Top move an element here. Margins, alignment, Grid
                // cells and transforms are ignored, though Silverlight's layout applies them.
                point.X += (double)e.GetValue(Controls.Canvas.LeftProperty);
                point.Y += (double)e.GetValue(Controls.Canvas.TopProperty);
            }
            return point;
        }

        internal void Adopt(UIElement child)
        {
            if (child == null) return;
            if (child.Parent != null) throw new InvalidOperationException("Element is already the child of another element.");
            child.Parent = this;
        }

        /// <summary>Makes value this element's single child in place of old.</summary>
        internal void Replace(UIElement old, UIElement value)
        {
            Adopt(value);
            if (old != null) old.Parent = null;
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get => Get<string>(null); set => Set(value); }
        public double Width { get => Get(double.NaN); set => Set(value); }
        public double Height { get => Get(double.NaN); set => Set(value); }
        public Thickness Margin { get => Get(new Thickness()); set => Set(value); }
        public HorizontalAlignment HorizontalAlignment { get => Get(HorizontalAlignment.Stretch); set => Set(value); }
        public VerticalAlignment VerticalAlignment { get => Get(VerticalAlignment.Stretch); set => Set(value); }
        public Cursor Cursor { get => Get<Cursor>(null); set => Set(value); }

        /// <summary>
        /// This searches the visual tree below this element, depth first, so it finds only elements
        /// in that tree. Silverlight's FindName looks the name up in the XAML namescope instead.
        /// </summary>
        public object FindName(string name)
        {
            if (Name == name) return this;
            foreach (var child in VisualChildren)
                if (child is FrameworkElement element && element.FindName(name) is object found) return found;
            return null;
        }
    }

    public struct Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public Point(double x, double y) { X = x; Y = y; }
        public override string ToString() { return Plugin.Format("{0:0.###},{1:0.###}", X, Y); }
    }

    public struct Rect
    {
        public double X, Y, Width, Height;
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public override string ToString() { return Plugin.Format("{0:0.###},{1:0.###},{2:0.###},{3:0.###}", X, Y, Width, Height); }
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public override string ToString() { return Plugin.Format("{0},{1},{2},{3}", Left, Top, Right, Bottom); }
    }

    public struct GridLength
    {
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public static GridLength Auto { get { return new GridLength(1, GridUnitType.Auto); } }
        public override string ToString()
        {
            return GridUnitType == GridUnitType.Auto ? "Auto" : GridUnitType == GridUnitType.Star ? Value + "*" : Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public struct Duration
    {
        readonly TimeSpan? timeSpan;
        public Duration(TimeSpan timeSpan) { this.timeSpan = timeSpan; }
        public static Duration Automatic { get { return new Duration(); } }
        public bool HasTimeSpan { get { return timeSpan.HasValue; } }
        public TimeSpan TimeSpan
        {
            get
            {
                if (!timeSpan.HasValue) throw new InvalidOperationException("Duration.Automatic has no TimeSpan.");
                return timeSpan.Value;
            }
        }
        public static implicit operator Duration(TimeSpan timeSpan) { return new Duration(timeSpan); }
        public override string ToString() { return timeSpan.HasValue ? timeSpan.Value.ToString() : "Automatic"; }
    }

    public struct FontWeight
    {
        internal string Name;
        public override string ToString() { return Name; }
    }

    public static class FontWeights
    {
        public static FontWeight Normal { get { return new FontWeight { Name = "Normal" }; } }
        public static FontWeight Bold { get { return new FontWeight { Name = "Bold" }; } }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public T OldValue { get; }
        public T NewValue { get; }
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
    }
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; }
        public bool Handled { get; set; }
        public ApplicationUnhandledExceptionEventArgs(Exception exception, bool handled) { ExceptionObject = exception; Handled = handled; }
    }

    public class Application
    {
        public static Application Current { get; private set; }
        /// <summary>
        /// Silverlight lets RootVisual be set only once; this stub accepts any number of sets.
        /// </summary>
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public event StartupEventHandler Startup;
        /// <summary>
        /// This stub never raises Exit, which Silverlight raises as the application shuts down.
        /// </summary>
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application() { Current = this; }

        public static void LoadComponent(object component, Uri resourceLocator) { XamlLoader.Load(component, resourceLocator); }

        internal void OnStartup(StartupEventArgs e) { Startup?.Invoke(this, e); }
        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) { UnhandledException?.Invoke(this, e); }
    }

    public class Deployment : DependencyObject
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public static class MessageBox
    {
        /// <summary>
        /// Silverlight shows a modal dialog and returns a MessageBoxResult; this stub only prints
        /// the text.
        /// </summary>
        public static void Show(string messageBoxText) { Plugin.Print("MessageBox: " + messageBoxText); }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Content Content { get; } = new Content();
        public Settings Settings { get; } = new Settings();
    }

    public class Content
    {
        /// <summary>
        /// This setter only stores the value, from any handler, and raises nothing. Silverlight
        /// allows full screen only from a user-initiated handler and raises FullScreenChanged.
        /// </summary>
        public bool IsFullScreen { get; set; }
    }

    public class Settings
    {
        int maxFrameRate = 60;
        /// <summary>Frames a second of CompositionTarget.Rendering; the frame clock restarts from now.</summary>
        public int MaxFrameRate { get => maxFrameRate; set { maxFrameRate = value; Plugin.Frames.Restart(); } }
    }
}
