// Stand-in for the Windows Phone runtime: the phone itself, in plain text. It starts the app as a
// phone does, takes one command a line and prints the screen after the start and after each one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

public class Phone
{
    public bool Closed { get; private set; }
    static PhoneApplicationPage Page => PhoneApplicationFrame.Current.Content;

    static int Main()
    {
        try
        {
            var phone = Start();
            Console.Write(phone.Screen());
            for (string line; !phone.Closed && (line = Console.ReadLine()) != null; Console.Write(phone.Screen()))
            {
                Console.WriteLine("> " + line);
                phone.Do(line);
            }
            // End of input closes the app as Back on the first page does.
            if (!phone.Closed) phone.Run(phone.Close);
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine("unhandled: " + e);
            return 1;
        }
    }

    /// <summary>
    /// From the install folder: creates the App, raises Launching and navigates the app's frame to the
    /// start page that Properties/WMAppManifest.xml names.
    /// </summary>
    public static Phone Start()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        var start = XDocument.Load("Properties/WMAppManifest.xml").Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
        Activator.CreateInstance(typeof(Phone).Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(Application))));
        var phone = new Phone();
        phone.Run(() =>
        {
            PhoneApplicationService.Current.OnLaunching();
            PhoneApplicationFrame.Current.Navigate(new Uri("/" + start, UriKind.Relative));
        });
        return phone;
    }

    /// <summary>Carries out one command; one that names no list, row or button on the page is told and left.</summary>
    public void Do(string command)
    {
        Action act;
        try { act = Read(command.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
        catch (Exception) { Console.WriteLine("phone: cannot do '" + command + "'"); return; }
        Run(act);
    }

    Action Read(string[] w)
    {
        switch (w[0])
        {
            case "select":
                var (list, row) = Row(w);
                return () => list.SelectedIndex = row;
            case "tap":
                (list, row) = Row(w);
                var control = Tree(list.Children[row]).First(c => c is Button || c is ToggleSwitch);
                if (control is ToggleSwitch toggle) return () => toggle.IsChecked = toggle.IsChecked != true;
                return ((Button)control).OnClick;
            case "appbar": return Page.ApplicationBar.Buttons[int.Parse(w[1])].OnClick;
            case "back": return () => { if (PhoneApplicationFrame.Current.CanGoBack) PhoneApplicationFrame.Current.GoBack(); else Close(); };
            case "home": return PhoneApplicationService.Current.OnDeactivated;
            case "resume": return PhoneApplicationService.Current.OnActivated;
        }
        throw new ArgumentException(w[0]);
    }

    static (ListBox list, int row) Row(string[] w)
    {
        var list = (ListBox)Page.FindName(w[1]);
        var row = int.Parse(w[2]);
        return row < list.Children.Count ? (list, row) : throw new ArgumentOutOfRangeException(w[2]);
    }

    /// <summary>An exception that the app lets out raises UnhandledException; unless that handles it, the app ends.</summary>
    void Run(Action act)
    {
        try { act(); }
        catch (Exception ex)
        {
            var e = new ApplicationUnhandledExceptionEventArgs(ex);
            Application.Current.OnUnhandledException(e);
            if (!e.Handled) throw;
        }
    }

    void Close()
    {
        PhoneApplicationService.Current.OnClosing();
        Closed = true;
    }

    public string Screen()
    {
        var s = new StringBuilder();
        if (Closed) s.AppendLine("(closed)");
        else if (Application.Current.RootVisual is PhoneApplicationFrame { Content: var page })
        {
            s.AppendLine("== " + page.GetType().Name);
            Print(page, s);
            for (int i = 0; i < page.ApplicationBar?.Buttons.Count; i++) s.AppendLine($"appbar {i}: {page.ApplicationBar.Buttons[i].Text}");
        }
        return s.AppendLine("clipboard: " + Clipboard.GetText()).ToString();
    }

    static void Print(FrameworkElement e, StringBuilder s)
    {
        if (e is PivotItem item) s.AppendLine($"[{item.Header}]");
        if (e is TextBox box && box.Opacity > 0) s.AppendLine($"{box.Name}: {box.Text}");
        if (e is ListBox list)
        {
            s.AppendLine(list.Name + ":");
            for (int i = 0; i < list.Children.Count; i++)
                s.AppendLine($"  {i}  " + string.Join("  ", Tree(list.Children[i]).Select(Text).Where(t => t != null)));
        }
        else foreach (var child in e.Children) Print(child, s);
    }

    static IEnumerable<FrameworkElement> Tree(FrameworkElement e) => e.Children.SelectMany(Tree).Prepend(e);

    static string Text(FrameworkElement e) => e switch
    {
        TextBlock t => t.Text,
        Button b => $"[{b.Content}]",
        ToggleSwitch t => $"{t.Header} [{(t.IsChecked == true ? "on" : "off")}]",
        _ => null
    };
}
