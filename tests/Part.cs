/*
 * Part locates the solution folder once and starts an App's assembly through PluginHost with a
 * StringWriter capturing everything it writes; Tree walks an element's content in drawing order
 * and reads Canvas positions. Tests in this assembly run one at a time.
 */
using System.Reflection;
using System.Windows;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a part's App through the plug-in host, with its output captured.</summary>
static class Part
{
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        // Climbs parent folders from the test output folder until one holds Silverlight.slnx; that
        // folder becomes Root.
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Silverlight.slnx"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public static (PluginHost Host, StringWriter Output) Start(Type app, string folder, string initParams = "", string partFolder = null)
    {
        var output = new StringWriter();
        // Without partFolder the App runs against Root/folder/src, for example
        // Root/007_AddSilverlightControlsToGrid/src.
        var host = PluginHost.Start(app.Assembly, partFolder ?? Path.Combine(Root, folder, "src"), initParams, output);
        return (host, output);
    }

    /// <summary>
    /// The as cast gives null rather than throwing when the element found is not a T.
    /// </summary>
    public static T Find<T>(this PluginHost host, string name) where T : class { return host.Find(name) as T; }
}

static class Tree
{
    /// <summary>Every element of type T below root, in drawing order.</summary>
    public static List<T> All<T>(UIElement root) where T : UIElement
    {
        var found = new List<T>();
        void Walk(UIElement e)
        {
            // Pre-order: an element is added before its children, and a null Content or Child is
            // skipped.
            if (e is T t) found.Add(t);
            var children = e switch
            {
                System.Windows.Controls.UserControl u => new[] { u.Content },
                System.Windows.Controls.Panel p => p.Children.ToArray(),
                System.Windows.Controls.Border b => new[] { b.Child },
                _ => Array.Empty<UIElement>(),
            };
            foreach (var c in children) if (c != null) Walk(c);
        }
        Walk(root);
        return found;
    }

    /// <summary>
    /// Read the attached Canvas.Left or Canvas.Top value, whether or not the element sits in a
    /// Canvas.
    /// </summary>
    public static double Left(UIElement e) { return (double)e.GetValue(System.Windows.Controls.Canvas.LeftProperty); }
    public static double Top(UIElement e) { return (double)e.GetValue(System.Windows.Controls.Canvas.TopProperty); }
}
