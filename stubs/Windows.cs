// Stand-in for the Windows Phone runtime (System.Windows and its namespaces): a plain replacement
// written from what src/ and its views call, with no renderer behind it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);

        /// <summary>Builds the component from its view, which the build embeds under the view's file name.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var path = resourceLocator.OriginalString;
            var view = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf(";component/") + 11));
            Xaml.Fill(component, XDocument.Load(view).Root, component);
        }
    }

    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }
    public class Settings { public bool EnableFrameRateCounter { get; set; } }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex) { ExceptionObject = ex; }
        public Exception ExceptionObject { get; }
        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public static class Clipboard
    {
        static string text = "";
        public static void SetText(string s) => text = s;
        public static string GetText() => text;
    }

    public class UIElement { public double Opacity { get; set; } = 1; }

    /// <summary>An element of a view: its content elements are Children, and it inherits DataContext from Parent.</summary>
    public class FrameworkElement : UIElement
    {
        object dataContext;
        internal FrameworkElement Parent;
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        public string Name { get; set; }
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
        public List<object> Resources { get; } = new List<object>();
        public object DataContext { get => dataContext ?? Parent?.DataContext; set => dataContext = value; }
        public event RoutedEventHandler Loaded;
        public object FindName(string name) => Names.GetValueOrDefault(name);

        internal void OnLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (var child in Children) child.OnLoaded();
        }
    }
}

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement { }
    public class StackPanel : FrameworkElement { }
    public class TextBlock : FrameworkElement { public string Text { get; set; } }
    public class TextBox : FrameworkElement { public string Text { get; set; } }
    public class ListBox : Primitives.Selector { }
    public class SelectionChangedEventArgs : RoutedEventArgs { }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;
        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    /// <summary>Kept by the loader, which builds its body once per item with the item as DataContext.</summary>
    public class DataTemplate { internal Func<FrameworkElement, object, FrameworkElement> Build; }
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>Rows are built from ItemTemplate; a new ItemsSource clears the selection.</summary>
    public class Selector : FrameworkElement
    {
        IEnumerable itemsSource;
        int selectedIndex = -1;
        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                Children.Clear();
                // With items but no ItemTemplate, this stub throws a NullReferenceException,
                // whereas Silverlight shows each item's ToString.
                foreach (var item in value ?? new object[0]) Children.Add(ItemTemplate.Build(this, item));
                SelectedIndex = -1;
            }
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value == selectedIndex) return;
                selectedIndex = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        public object SelectedItem => selectedIndex < 0 ? null : itemsSource.Cast<object>().ElementAt(selectedIndex);
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline { internal string TargetName, TargetProperty; }
    public class DoubleAnimation : Timeline { public double? To { get; set; } }

    public class Storyboard : Timeline
    {
        internal FrameworkElement Scope;
        public List<Timeline> Children { get; } = new List<Timeline>();
        public static void SetTargetName(Timeline element, string name) => element.TargetName = name;
        public static void SetTargetProperty(Timeline element, string path) => element.TargetProperty = path;

        /// <summary>With no renderer, each animation's end value is set at once.</summary>
        public void Begin()
        {
            foreach (DoubleAnimation animation in Children)
            {
                var target = Scope.FindName(animation.TargetName);
                target.GetType().GetProperty(animation.TargetProperty).SetValue(target, animation.To);
            }
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }
    public class NavigationFailedEventArgs : EventArgs { }

    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) { this.frame = frame; }
        public bool Navigate(Uri source) => frame.Navigate(source);
        public void GoBack() => frame.GoBack();
    }
}

namespace System.Windows.Ink { public class Stroke { } }
namespace System.Windows.Documents { public class Run { } }
