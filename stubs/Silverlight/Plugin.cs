// Stand-in for the Silverlight plug-in: its virtual clock, dispatcher, address resolution and error
// routing (Plugin), and the host that starts a part's App and gives it input (PluginHost). See README.md.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    /// <summary>Something that happens at a time on the virtual clock; null Due is disarmed.</summary>
    internal class Alarm
    {
        static long sequence;
        internal TimeSpan? Due;
        internal long Order;
        internal readonly Action Fire;

        internal Alarm(Action fire) { Fire = fire; Plugin.Alarms.Add(this); }

        internal void Arm(TimeSpan after) { At(Plugin.Now + after); }

        internal void At(TimeSpan due)
        {
            Due = due;
            Order = sequence++;
        }
    }

    /// <summary>Raises CompositionTarget.Rendering MaxFrameRate times a second.</summary>
    internal class FrameClock
    {
        internal Alarm Alarm;
        long frames;
        TimeSpan start;

        internal FrameClock() { Alarm = new Alarm(() => { frames++; Schedule(); CompositionTarget.OnRendering(); }); }

        internal void Restart() { start = Plugin.Now; frames = 0; Schedule(); }

        void Schedule()
        {
            Alarm.At(start + TimeSpan.FromTicks((frames + 1) * TimeSpan.TicksPerSecond / Application.Current.Host.Settings.MaxFrameRate));
        }
    }

    internal static class Plugin
    {
        internal static TimeSpan Now;
        internal static List<Alarm> Alarms = new List<Alarm>();
        internal static Queue<Action> Queue = new Queue<Action>();
        internal static FrameClock Frames;
        internal static TextWriter Output = Console.Out;
        internal static string PartFolder = ".";
        internal static string ClientBin = ".";
        internal static bool Stopped;

        internal static void Print(string line) { Output.WriteLine(line); }

        internal static string Format(string format, params object[] args) { return string.Format(CultureInfo.InvariantCulture, format, args); }

        /// <summary>A relative address, found first in the part's folder, then in the site's ClientBin, without regard to case.</summary>
        internal static string Resolve(Uri address)
        {
            string path = address.OriginalString;
            if (path.StartsWith("./")) path = path.Substring(2);
            string[] parts = path.TrimStart('/').Split('/');
            foreach (string root in new[] { PartFolder, ClientBin })
            {
                string found = root;
                foreach (string part in parts)
                {
                    found = Directory.Exists(found) ? Directory.EnumerateFileSystemEntries(found)
                        .FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) : null;
                    if (found == null) break;
                }
                if (found != null && File.Exists(found)) return found;
            }
            return null;
        }

        /// <summary>Runs a handler the host calls, then what it left on the dispatcher.</summary>
        internal static void Run(Action action)
        {
            Invoke(action);
            while (Queue.Count > 0 && !Stopped) Invoke(Queue.Dequeue());
        }

        /// <summary>An exception goes to Application.UnhandledException; left unhandled, it stops the app.</summary>
        static void Invoke(Action action)
        {
            if (Stopped) return;
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var args = new ApplicationUnhandledExceptionEventArgs(exception, false);
                Application.Current.OnUnhandledException(args);
                if (args.Handled) return;
                Print("Unhandled exception: " + exception);
                Stopped = true;
            }
        }

        /// <summary>Moves the clock on, firing each alarm that falls due, in time order.</summary>
        internal static void Advance(TimeSpan span)
        {
            TimeSpan end = Now + span;
            while (!Stopped)
            {
                Alarm next = null;
                foreach (var alarm in Alarms.ToArray())
                    if (alarm.Due <= end && (next == null || alarm.Due < next.Due || alarm.Due == next.Due && alarm.Order < next.Order)) next = alarm;
                if (next == null) break;
                Now = next.Due.Value;
                Run(next.Fire);
            }
            Now = end;
        }
    }

    /// <summary>
    /// Stand-in for the Silverlight plug-in: creates a part's App, raises Startup with InitParams,
    /// shows RootVisual, advances the virtual clock and gives the App mouse and button input.
    /// </summary>
    public class PluginHost
    {
        public Application App { get; private set; }
        public bool Stopped { get { return Plugin.Stopped; } }

        /// <summary>Starts the App of a part's assembly; partFolder holds its pictures and media.</summary>
        public static PluginHost Start(Assembly part, string partFolder, string initParams, TextWriter output)
        {
            Plugin.Now = TimeSpan.Zero;
            Plugin.Alarms.Clear();
            Plugin.Queue.Clear();
            Plugin.Stopped = false;
            Plugin.Output = output;
            Plugin.PartFolder = partFolder;
            Plugin.ClientBin = Path.Combine(partFolder, "..", "..", "012_SilverlightWebSite", "src", "ClientBin");
            CompositionTarget.Reset();
            Plugin.Frames = new FrameClock();
            var host = new PluginHost();
            Type appType = part.GetTypes().First(t => t.IsSubclassOf(typeof(Application)));
            host.App = (Application)Activator.CreateInstance(appType);
            Plugin.Frames.Restart();
            var parameters = new Dictionary<string, string>();
            foreach (string pair in (initParams ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                parameters[pair.Substring(0, equals).Trim()] = pair.Substring(equals + 1).Trim();
            }
            Plugin.Run(() => host.App.OnStartup(new StartupEventArgs { InitParams = parameters }));
            return host;
        }

        public void Wait(double seconds) { Plugin.Advance(TimeSpan.FromSeconds(seconds)); }

        /// <summary>The first element of that x:Name in the visual tree, or null.</summary>
        public FrameworkElement Find(string name)
        {
            return App.RootVisual is FrameworkElement root ? root.FindName(name) as FrameworkElement : null;
        }

        public void Click(string name)
        {
            var button = Find(name) as ButtonBase ?? throw new ArgumentException("no button named " + name);
            Plugin.Run(button.OnClick);
        }

        /// <summary>Presses the slider, sets its Value, and releases it.</summary>
        public void Slide(string name, double value)
        {
            var slider = Find(name) as Slider ?? throw new ArgumentException("no slider named " + name);
            var e = new MouseButtonEventArgs(slider.Offset());
            Plugin.Run(() => slider.RaiseMouse("down", e));
            Plugin.Run(() => slider.Value = value);
            Plugin.Run(() => slider.RaiseMouse("up", e));
        }

        /// <summary>Raises "down", "move" or "up" on the top-most element at the page point, then on each ancestor.</summary>
        public void Mouse(string kind, double x, double y)
        {
            UIElement hit = null;
            HitTest(App.RootVisual, new Point(x, y), ref hit);
            var e = new MouseButtonEventArgs(new Point(x, y));
            Plugin.Run(() =>
            {
                for (var element = hit; element != null; element = element.Parent) element.RaiseMouse(kind, e);
            });
        }

        static void HitTest(UIElement element, Point point, ref UIElement hit)
        {
            if (element == null || element.Visibility == Visibility.Collapsed) return;
            var box = element as FrameworkElement;
            var offset = element.Offset();
            if (box == null || (double.IsNaN(box.Width) || point.X >= offset.X && point.X <= offset.X + box.Width)
                && (double.IsNaN(box.Height) || point.Y >= offset.Y && point.Y <= offset.Y + box.Height)) hit = element;
            foreach (var child in element.VisualChildren) HitTest(child, point, ref hit);
        }

        /// <summary>The visual tree from RootVisual, an element a line, with every value set on it.</summary>
        public string Dump()
        {
            var text = new StringBuilder();
            Dump(App.RootVisual, 0, text);
            text.Append("IsFullScreen=" + App.Host.Content.IsFullScreen);
            return text.ToString();
        }

        static void Dump(UIElement element, int depth, StringBuilder text)
        {
            if (element == null) return;
            text.Append(new string(' ', depth * 2)).Append(element.GetType().Name);
            foreach (var value in element.Values)
            {
                if (value.Key == "Name") text.Append(" #").Append(value.Value);
                else text.Append(' ').Append(value.Key).Append('=').Append(value.Value is double d ? d.ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(value.Value, CultureInfo.InvariantCulture));
            }
            text.AppendLine(element.Describe());
            foreach (var child in element.VisualChildren) Dump(child, depth + 1, text);
        }
    }
}
