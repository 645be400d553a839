using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.Xml.Linq;
using System.IO.IsolatedStorage;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Controls.Primitives;

namespace EMOe
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Stores the emoticons in memory.
        private List<Emoticon> alllist;
        
        // Stores the user's Favorite emoticons.
        private List<Emoticon> favlist = new List<Emoticon>();

        // Counts the number of times MainPage was navigated to.
        public int cnt = 0;

        /// <summary>
        /// Constructor for Mainpage.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            // Set the data context of the listbox control to the sample data
            DataContext = App.ViewModel;
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        /// <summary>
        /// Called when the Mainpage is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!App.ViewModel.IsDataLoaded)
            {
                App.ViewModel.LoadData();
            }
        }

        /// <summary>
        /// Called when the page is navigated to from another page in the app.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // If Mainpage was launch for the first time, load the categories.
            if (cnt == 0)
            {
                loadCate();
            }

            // Every time the Mainpage is loaded, update the emoticons and the favorites.
            readEmo();
            readFav();

            // Increment the counter.
            cnt++;
        }

        /// <summary>
        /// Loads the emoticons from an XML file.
        /// </summary>
        public void readEmo()
        {
            // Clears the list of all emoticons.
            lstEmo.ItemsSource = null;
            // Builds a new list each time, and ItemsSource is cleared first. List<T> raises no
            // change events, so only a rebind makes the list box show the new contents.
            alllist = new List<Emoticon>();
            
            // Retrieves a string from another page in the app.
            string filter = (Application.Current as App).categoryFilter;

            XDocument xmlDoc = XDocument.Load("emocollection.xml");

            // If a filter is currently applied.
            if (filter.Length != 0)
            {
                // Stores the recently filtered category in the Pivot header.
                pivotAll.Header = filter;

                // The filtered branch ignores cateSet. A chosen category is listed even if it is
                // switched off.
                foreach (XElement node in xmlDoc.Elements("emocollection").Elements("emoticon"))
                {
                    Emoticon tmpemo = new Emoticon();
                    tmpemo.emo = node.Element("emo").Value;
                    tmpemo.category = node.Element("category").Value;

                    // Adds only the emoticons of the filtered category.
                    if (filter == tmpemo.category)
                    {
                        alllist.Add(tmpemo);
                    }
                }

                // Resets the filter, so the next load shows all emoticons.
                (Application.Current as App).categoryFilter = "";
            }

            // If no filter has been applied. Show all relevant emoticons.
            else if (filter.Length == 0)
            {
                pivotAll.Header = "All";
                foreach (XElement node in xmlDoc.Elements("emocollection").Elements("emoticon"))
                {
                    Emoticon tmpemo = new Emoticon();
                    tmpemo.emo = node.Element("emo").Value;
                    tmpemo.category = node.Element("category").Value;

                    // Compares the emoticon's category to the contents of Categories.
                    foreach (Category x in (Application.Current as App).categories)
                    {
                        // An emoticon is added once for each matching enabled category. If
                        // catecollection.xml lists the same name twice with both set, that
                        // emoticon appears twice.
                        if (x.cateName == tmpemo.category && x.cateSet)
                            alllist.Add(tmpemo);
                    }
                }
            }

            // Deselect any selected emoticon.
            lstEmo.SelectedIndex = -1;

            // Set the complete emoticons to the listbox.
            lstEmo.ItemsSource = alllist;
        }

        /// <summary>
        /// Loads the categories from an XML file.
        /// </summary>
        public void loadCate()
        {
            XDocument xmlDoc = XDocument.Load("catecollection.xml");
            foreach (XElement node in xmlDoc.Elements("catecollection").Elements("category"))
            {
                Category tmpcat = new Category();
                tmpcat.cateName = node.Element("cateName").Value;
                // Every category starts enabled. Switch states are not saved, so they reset on a
                // new launch.
                tmpcat.cateSet = true;

                // Adds the Category item to the local stored List.
                (Application.Current as App).categories.Add(tmpcat);
            }
        }

        /// <summary>
        /// Reads the xml file with relevant Favorite emoticons.
        /// </summary>
        public void readFav()
        {
            // On first run Fav.xml does not exist, so FileMode.Open throws. That error, and any
            // unreadable content, is swallowed, and favlist and lstFav are left as they were.
            try
            {
                // Reads the serialized data from an xml file.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (IsolatedStorageFileStream myIsolatedStorage = store.OpenFile("Fav.xml", FileMode.Open))
                    {
                        XmlSerializer reader = new XmlSerializer(typeof(List<Emoticon>));
                        favlist = (List<Emoticon>)reader.Deserialize(myIsolatedStorage);
                        // Cleared first so the list box rebinds to the newly deserialized list.
                        lstFav.ItemsSource = null;
                        lstFav.ItemsSource = favlist;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the Favorite emotions into the xml file.
        /// </summary>
        private void saveFav()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            // Writes the serialized date into an xml file.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // FileMode.Create truncates the file, so the whole list is rewritten on every
                // save.
                using (IsolatedStorageFileStream myIsolatedStorage = store.OpenFile("Fav.xml", FileMode.Create))
                {
                    var xSerializer = new XmlSerializer(typeof(List<Emoticon>));
                    // The writer is disposed before the stream, so its buffered output is flushed
                    // into the file first.
                    using (var xmlWriter = XmlWriter.Create(myIsolatedStorage, settings))
                    {
                        xSerializer.Serialize(xmlWriter, favlist);
                    }
                }
            }
        }

        /// <summary>
        /// Occurs on 'Add to Favorite'. Adds the emoticon to favorite List.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFav_Click(object sender, RoutedEventArgs e)
        {
            Emoticon chosenEmo = (sender as Button).DataContext as Emoticon;
            bool isdup = false;

            // Check if emoticons is already present in the Favorites list.
            foreach (Emoticon x in favlist)
            {
                // Duplicates are found by comparing emoticon text. The tapped item comes from
                // alllist and is never the same instance as a favlist entry.
                if (x.emo == chosenEmo.emo)
                {
                    isdup = true;
                }
            }

            // If emoticon is not in the list, add it to the list and save the list.
            if (!isdup)
            {
                favlist.Add(chosenEmo);
                saveFav();
                // This replaces favlist with a freshly deserialized copy, so favlist always holds
                // its own instances, separate from alllist.
                readFav();
            }
        }

        /// <summary>
        /// Occurs on 'Remove from Favorite'. Removes the emoticon to favorite List.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            Emoticon chosenEmo = (sender as Button).DataContext as Emoticon;

            // If emoticon is present in Favorites list, remove it from the list.
            if (favlist.Contains(chosenEmo))
            {
                favlist.Remove(chosenEmo);
                saveFav();
                readFav();
            }
        }

        /// <summary>
        /// Occurs when the 'All' list's selection is changed.
        /// Enables emoticon copy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstEmo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection, for example SelectedIndex -1 or an ItemsSource reset, makes
            // SelectedItem null. The catch then skips the copy and the animation.
            try
            {
                // Stores the chosen emoticon.
                var emoSelected = lstEmo.SelectedItem as Emoticon;

                // Writes the selected emoticon into the clipboard.
                Clipboard.SetText(emoSelected.emo);

                // Displays the selected emoticon in a textbox.
                txtEmo.Text = emoSelected.emo;

                // Plays an animation.
                playCopy.Begin();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Occurs when the 'Fav' list's selection is changed.
        /// Enables emoticon copy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstFav_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as lstEmo: a cleared selection, for example when readFav resets ItemsSource,
            // leaves SelectedItem null, and the catch skips the copy.
            try
            {
                // Stores the chosen emoticon.
                var emoSelected = lstFav.SelectedItem as Emoticon;

                // Writes the selected emoticon into the clipboard.
                Clipboard.SetText(emoSelected.emo);

                // Displays the selected emoticon in a textbox.
                txtEmo.Text = emoSelected.emo;

                // Plays an animation.
                playCopy.Begin();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Occurs when the Category iconbutton is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            // Navigates to the Categories page.
            this.NavigationService.Navigate(new Uri("/Categories.xaml", UriKind.RelativeOrAbsolute));
        }
    }
}
