namespace EMOe
{
    /// <summary>
    /// The DataContext of MainPage, shared through App.ViewModel. The emoticons themselves are read
    /// by MainPage from the XML files, so the view model only records that it has been loaded.
    /// </summary>
    public class MainViewModel
    {
        /// <summary>
        /// True once LoadData has run.
        /// </summary>
        public bool IsDataLoaded { get; private set; }

        /// <summary>
        /// Loads the view model's data.
        /// </summary>
        public void LoadData()
        {
            // Mark the data as loaded, so App and MainPage do not load it again.
            IsDataLoaded = true;
        }
    }
}
