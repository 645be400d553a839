// Stand-in for the Windows Phone runtime: the XAML loader behind Application.LoadComponent, reading
// only what the app's three views use.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Sets the attributes and the children of element e on o. The root is the component that
        /// holds the names and the event handlers.
        /// </summary>
        internal static void Fill(object o, XElement e, object root)
        {
            var type = o.GetType();
            foreach (var a in e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                var name = a.Name.LocalName.Split('.');
                if (a.Name == X + "Name")
                {
                    ((FrameworkElement)root).Names[a.Value] = o;
                    if (o is FrameworkElement element) element.Name = a.Value;
                }
                // An attached property, as Storyboard.TargetName, is set through its owner's Set method.
                else if (name.Length == 2)
                    TypeOf(name[0]).GetMethod("Set" + name[1]).Invoke(null, new object[] { o, a.Value });
                else if (type.GetEvent(name[0]) is Reflection.EventInfo ev)
                    ev.AddEventHandler(o, Delegate.CreateDelegate(ev.EventHandlerType, root, a.Value));
                else
                {
                    var p = type.GetProperty(name[0]);
                    p.SetValue(o, a.Value.StartsWith("{Binding") ? Bind((FrameworkElement)o, a.Value) : FromString(a.Value, p.PropertyType));
                }
            }
            // A property element, as ListBox.ItemTemplate, sets or fills that property; other children
            // are content: an app bar's Buttons, an element's Children.
            foreach (var c in e.Elements())
            {
                var dot = c.Name.LocalName.IndexOf('.');
                var p = dot < 0 ? type.GetProperty("Children") ?? type.GetProperty("Buttons") : type.GetProperty(c.Name.LocalName.Substring(dot + 1));
                foreach (var v in dot < 0 ? new[] { c } : c.Elements())
                {
                    var value = Create(v, root, o as FrameworkElement, null);
                    if (p.GetValue(o) is IList list) list.Add(value); else p.SetValue(o, value);
                }
            }
        }

        static object Create(XElement e, object root, FrameworkElement parent, object item)
        {
            var o = Activator.CreateInstance(TypeOf(e.Name));
            if (o is FrameworkElement element)
            {
                element.Parent = parent;
                element.DataContext = item;
            }
            if (o is Storyboard storyboard) storyboard.Scope = (FrameworkElement)root;
            if (o is DataTemplate template)
            {
                var body = e.Elements().Single();
                template.Build = (owner, i) => (FrameworkElement)Create(body, root, owner, i);
            }
            else Fill(o, e, root);
            return o;
        }

        /// <summary>The presentation namespace holds the System.Windows types; clr-namespace names its own.</summary>
        static Type TypeOf(XName n)
        {
            var ns = n.NamespaceName.StartsWith("clr-namespace:") ? n.NamespaceName.Substring(14).Split(';')[0] : "System.Windows";
            return typeof(Xaml).Assembly.GetTypes().First(t => t.Name == n.LocalName && $"{t.Namespace}".StartsWith(ns));
        }

        /// <summary>{Binding Path} reads Path from the element's DataContext.</summary>
        static object Bind(FrameworkElement o, string binding)
        {
            var source = o.DataContext;
            return source.GetType().GetProperty(binding.Substring(8).TrimEnd('}').Trim()).GetValue(source);
        }

        static object FromString(string s, Type t) => t == typeof(Uri) ? new Uri(s, UriKind.RelativeOrAbsolute)
            : Convert.ChangeType(s, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
    }
}
