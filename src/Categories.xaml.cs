using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace EMOe
{
    public partial class Categories : PhoneApplicationPage
    {
        public Categories()
        {
            InitializeComponent();
        }

        private void okIcon_Click(object sender, EventArgs e)
        {
            this.NavigationService.GoBack();
        }

        /// <summary>
        /// Binds the shared list itself rather than a copy, so switch changes land in
        /// App.categories.
        /// </summary>
        private void ContentPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Set the ListBox to the generated list of categories.
            this.lstCategories.ItemsSource = (Application.Current as App).categories;
        }

        /// <summary>
        /// Writes straight into the bound Category, which is an entry of App.categories. This needs
        /// the switch's DataContext to be a Category.
        /// </summary>
        private void ToggleSwitch_Checked(object sender, RoutedEventArgs e)
        {
            // Mark the ToggleSwitch state, for preservation in the List of categories.
            ((sender as ToggleSwitch).DataContext as Category).cateSet = true;
        }

        private void ToggleSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mark the ToggleSwitch state, for preservation in the List of categories.
            ((sender as ToggleSwitch).DataContext as Category).cateSet = false;
        }

        /// <summary>
        /// Picking a row sets a one-shot filter that MainPage.readEmo applies when this page goes
        /// back. The filter shows that category even when it is switched off.
        /// </summary>
        private void lstCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Saves the selected category name in the "categoryFilter" variable and then returns to the MainPage
            (Application.Current as App).categoryFilter = ((sender as ListBox).SelectedItem as Category).cateName;
            this.NavigationService.GoBack();
        }
    }
}
