// Stand-in for Silverlight's XAML loader: builds a component's elements from its embedded .xaml. See README.md.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Load takes the resource name after ";component/" in the Uri, reads that embedded .xaml and
    /// passes its root to Apply, which sets attributes by reflection and builds each child element
    /// through Create, which calls back into Apply.
    /// </summary>
    internal static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>The root's attributes apply to the component itself; its child becomes the Content.</summary>
        internal static void Load(object component, Uri resource)
        {
            string path = resource.OriginalString;
            string name = path.Substring(path.IndexOf(";component/") + ";component/".Length);
            using (var stream = component.GetType().Assembly.GetManifestResourceStream(name))
                Apply(component, XElement.Load(stream), component);
        }

        static void Apply(object target, XElement element, object component)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                int dot = name.IndexOf('.');
                if (attribute.Name.Namespace == X)
                {
                    if (name == "Name") ((FrameworkElement)target).Name = attribute.Value;
                }
                else if (dot > 0)
                {
                    var setter = TypeOf(name.Substring(0, dot)).GetMethod("Set" + name.Substring(dot + 1));
                    setter.Invoke(null, new[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (target.GetType().GetEvent(name) is EventInfo handler)
                {
                    var method = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, method));
                }
                else
                {
                    var property = target.GetType().GetProperty(name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (var child in element.Elements())
            {
                string name = child.Name.LocalName;
                int dot = name.IndexOf('.');
                if (target is Application) continue;
                if (dot > 0)
                {
                    var list = (IList)target.GetType().GetProperty(name.Substring(dot + 1)).GetValue(target);
                    foreach (var item in child.Elements()) list.Add(Create(item, component));
                    continue;
                }
                object created = Create(child, component);
                if (target is Panel panel) panel.Children.Add((UIElement)created);
                else if (target is UserControl control) control.Content = (UIElement)created;
                else if (target is ContentControl content) content.Content = created;
                else if (target is Border border) border.Child = (UIElement)created;
            }
        }

        static object Create(XElement element, object component)
        {
            object created = Activator.CreateInstance(TypeOf(element.Name.LocalName));
            Apply(created, element, component);
            return created;
        }

        static Type TypeOf(string name)
        {
            return typeof(UIElement).Assembly.GetExportedTypes().First(t => t.Name == name && t.Namespace.StartsWith("System.Windows"));
        }

        static object Convert(string text, Type type)
        {
            if (type == typeof(double)) return double.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Brush)) return new SolidColorBrush((Color)typeof(Colors).GetProperty(text).GetValue(null));
            if (type == typeof(FontWeight)) return typeof(FontWeights).GetProperty(text).GetValue(null);
            // Only one uniform number parses here; Silverlight XAML also takes two or four
            // comma-separated values, which throw in this stub.
            if (type == typeof(Thickness)) return new Thickness(double.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(GridLength))
                return text == "Auto" ? GridLength.Auto : text == "*" ? new GridLength(1, GridUnitType.Star) : new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
            // Markup extensions such as {StaticResource} stay plain text in this stub, whereas
            // Silverlight evaluates them.
            return text;
        }
    }
}
