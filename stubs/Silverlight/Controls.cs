// Stand-in for Silverlight: the System.Windows.Controls types the parts call. See README.md.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    /// <summary>An element is in at most one collection; later children draw over earlier ones.</summary>
    public class UIElementCollection : Collection<UIElement>
    {
        readonly UIElement owner;
        internal UIElementCollection(UIElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            owner.Adopt(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    public class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; }
        public Brush Background { get => Get<Brush>(null); set => Set(value); }
        public Panel() { Children = new UIElementCollection(this); }
        internal override IEnumerable<UIElement> VisualChildren { get { return Children; } }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty("Canvas.Left", 0.0);
        public static readonly DependencyProperty TopProperty = new DependencyProperty("Canvas.Top", 0.0);
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get => Get(Orientation.Vertical); set => Set(value); }
    }

    public class RowDefinition : DependencyObject
    {
        public GridLength Height { get => Get(new GridLength(1, GridUnitType.Star)); set => Set(value); }
    }

    public class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get => Get(new GridLength(1, GridUnitType.Star)); set => Set(value); }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty("Grid.Row", 0);
        public static readonly DependencyProperty ColumnProperty = new DependencyProperty("Grid.Column", 0);
        public static readonly DependencyProperty ColumnSpanProperty = new DependencyProperty("Grid.ColumnSpan", 1);
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public static void SetRow(FrameworkElement element, int value) { element.SetValue(RowProperty, value); }
        public static void SetColumn(FrameworkElement element, int value) { element.SetValue(ColumnProperty, value); }
        public static void SetColumnSpan(FrameworkElement element, int value) { element.SetValue(ColumnSpanProperty, value); }
    }

    public class Border : FrameworkElement
    {
        UIElement child;
        public Brush BorderBrush { get => Get<Brush>(null); set => Set(value); }
        public Thickness BorderThickness { get => Get(new Thickness()); set => Set(value); }
        public UIElement Child { get => child; set { Replace(child, value); child = value; } }
        internal override IEnumerable<UIElement> VisualChildren { get { if (child != null) yield return child; } }
    }

    /// <summary>
    /// Control has none of Silverlight's members here, such as Background, Foreground, FontSize or
    /// IsEnabled.
    /// </summary>
    public class Control : FrameworkElement { }

    public class UserControl : Control
    {
        UIElement content;
        public UIElement Content { get => content; set { Replace(content, value); content = value; } }
        internal override IEnumerable<UIElement> VisualChildren { get { if (content != null) yield return content; } }
    }

    /// <summary>Content keeps what is set; an element as content is a child in the tree.</summary>
    public class ContentControl : Control
    {
        public object Content
        {
            get => Get<object>(null);
            set
            {
                Replace(Content as UIElement, value as UIElement);
                Set(value);
            }
        }
        internal override IEnumerable<UIElement> VisualChildren { get { if (Content is UIElement element) yield return element; } }
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;
        /// <summary>
        /// Click is raised only when PluginHost.Click calls OnClick. A mouse down and up over a
        /// button raise only its mouse events, whereas a Silverlight button clicks when the left
        /// button is released over it.
        /// </summary>
        internal void OnClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    public class Button : ButtonBase { }
    public class RepeatButton : ButtonBase { }
    /// <summary>
    /// TextBox and PasswordBox have no members here. Silverlight's carry Text and Password and
    /// raise TextChanged and PasswordChanged.
    /// </summary>
    public class TextBox : Control { }
    public class PasswordBox : Control { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get => Get(""); set => Set(value); }
        public double FontSize { get => Get(11.0); set => Set(value); }
        public Brush Foreground { get => Get<Brush>(null); set => Set(value); }
        public FontWeight FontWeight { get => Get(FontWeights.Normal); set => Set(value); }
        public FontFamily FontFamily { get => Get<FontFamily>(null); set => Set(value); }
        public TextAlignment TextAlignment { get => Get(TextAlignment.Left); set => Set(value); }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get => Get<ImageSource>(null); set => Set(value); }
        public Stretch Stretch { get => Get(Stretch.Uniform); set => Set(value); }
    }
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>Value stays within Minimum..Maximum; ValueChanged is raised whenever Value changes.</summary>
    public class RangeBase : Control
    {
        public event RoutedPropertyChangedEventHandler<double> ValueChanged;
        public double Minimum { get => Get(0.0); set { Set(value); if (Maximum < value) Maximum = value; Coerce(Value); } }
        public double Maximum { get => Get(1.0); set { Set(Math.Max(value, Minimum)); Coerce(Value); } }
        public double Value { get => Get(0.0); set => Coerce(value); }

        void Coerce(double value)
        {
            double old = Value;
            value = Math.Min(Math.Max(value, Minimum), Maximum);
            Set(value, nameof(Value));
            if (value != old) ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<double>(old, value));
        }
    }
}

namespace System.Windows.Controls
{
    public class Slider : Primitives.RangeBase
    {
        public Slider() { Maximum = 10; }
    }
}
