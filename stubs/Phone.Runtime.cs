// Stand-in for the Windows Phone runtime (Microsoft.Phone.Controls and Microsoft.Phone.Shell): a
// plain replacement written from what src/ and its views call.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// Shows one page at a time. Navigate makes a new page from the view's x:Class and keeps the one it
    /// leaves on the back stack; GoBack shows that same instance again.
    /// </summary>
    public class PhoneApplicationFrame : FrameworkElement
    {
        /// <summary>The frame that the app made last: the one the phone starts.</summary>
        internal static PhoneApplicationFrame Current;
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        readonly NavigationService service;

        public PhoneApplicationFrame()
        {
            Current = this;
            service = new NavigationService(this);
        }

        public PhoneApplicationPage Content { get; private set; }
        internal bool CanGoBack => backStack.Count > 0;
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// In this stub, navigation is complete before Navigate returns: OnNavigatedTo, Navigated
        /// and each Loaded handler have already run. In Windows Phone, Navigate returns first and
        /// the page arrives later.
        /// </summary>
        public bool Navigate(Uri source)
        {
            var app = Application.Current.GetType().Assembly;
            var view = app.GetManifestResourceStream(source.OriginalString.TrimStart('/'));
            if (view == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType((string)XDocument.Load(view).Root.Attribute(Xaml.X + "Class")));
            if (Content != null) backStack.Push(Content);
            Show(page);
            return true;
        }

        public void GoBack() => Show(backStack.Pop());

        void Show(PhoneApplicationPage page)
        {
            Content = page;
            page.NavigationService = service;
            page.NavigatedTo(new NavigationEventArgs());
            Navigated?.Invoke(this, new NavigationEventArgs());
            page.OnLoaded();
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        public ApplicationBar ApplicationBar { get; set; }
        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        internal void NavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);
    }

    public class Pivot : FrameworkElement { }
    public class PivotItem : FrameworkElement { public object Header { get; set; } }

    public class ToggleSwitch : FrameworkElement
    {
        bool? isChecked = false;
        public object Header { get; set; }
        public event RoutedEventHandler Checked, Unchecked;

        public bool? IsChecked
        {
            get => isChecked;
            set
            {
                if (value == isChecked) return;
                isChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }

        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void OnActivated() => Activated?.Invoke(this, new ActivatedEventArgs());
        internal void OnDeactivated() => Deactivated?.Invoke(this, new DeactivatedEventArgs());
        internal void OnClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public enum IdleDetectionMode { Enabled, Disabled }

    public class ApplicationBar { public List<ApplicationBarIconButton> Buttons { get; } = new List<ApplicationBarIconButton>(); }

    public class ApplicationBarIconButton
    {
        public string Text { get; set; }
        public Uri IconUri { get; set; }
        public event EventHandler Click;
        internal void OnClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}
