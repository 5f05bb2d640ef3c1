// Stand-in for the browser plug-in: starts a part's App and carries out the steps given on the command line.
//   SilverlightHost PART_FOLDER [--initparams "key=value,..."] [wait S | click NAME | slide NAME V | down X,Y | move X,Y | up X,Y | dump]...
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

/// <summary>
/// Main picks the newest built .dll of the part from a bin folder, starts its App through
/// PluginHost and runs the remaining arguments as steps until they end or the host stops, returning
/// 0, 1 once the host has stopped, or 2 from Fail.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0) return Fail("usage: SilverlightHost PART_FOLDER [--initparams \"key=value,...\"] [steps]");
        string folder = args[0];
        var project = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.csproj").FirstOrDefault() : null;
        string dll = project == null ? null : Directory.GetFiles(folder, Path.GetFileNameWithoutExtension(project) + ".dll", SearchOption.AllDirectories)
            .Where(f => f.Contains(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar)).OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
        if (dll == null) return Fail("no built assembly in " + folder + " (run dotnet build first)");
        int i = 1;
        string initParams = "";
        if (args.Length > 2 && args[1] == "--initparams") { initParams = args[2]; i = 3; }
        PluginHost host;
        try
        {
            host = PluginHost.Start(Assembly.LoadFrom(Path.GetFullPath(dll)), folder, initParams, Console.Out);
        }
        catch (Exception e) when (e is ReflectionTypeLoadException || e is InvalidOperationException)
        {
            return Fail("no Silverlight App in " + dll);
        }
        try
        {
            for (; i < args.Length && !host.Stopped; i++)
            {
                string step = args[i];
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (step == "dump") { Console.WriteLine(host.Dump()); continue; }
                if (value == null) return Fail("step " + step + " needs a value");
                i++;
                switch (step)
                {
                    case "wait": host.Wait(double.Parse(value, CultureInfo.InvariantCulture)); break;
                    case "click": host.Click(value); break;
                    case "slide": host.Slide(value, double.Parse(args[++i], CultureInfo.InvariantCulture)); break;
                    case "down": case "move": case "up":
                        var xy = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                        host.Mouse(step, xy[0], xy[1]);
                        break;
                    default: return Fail("unknown step " + step);
                }
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return Fail("bad step: " + e.Message);
        }
        return host.Stopped ? 1 : 0;
    }

    static int Fail(string message)
    {
        Console.Error.WriteLine(message);
        return 2;
    }
}
