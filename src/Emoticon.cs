using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace EMOe
{
    /// <summary>
    /// Stored in Fav.xml through XmlSerializer, so it needs public read/write properties and a
    /// public parameterless constructor. Renaming emo or category changes the element names and
    /// stops existing favourites from loading.
    /// </summary>
    public class Emoticon
    {
        private string _emo;

        /// <summary>
        /// "emo" Property - Contains the emoticon.
        /// </summary>
        public string emo
        {
            get
            {
                return _emo;
            }
            set
            {
                _emo = value;
            }
        }

        /// <summary>
        /// The emoticon is shown only when this equals some Category.cateName exactly.
        /// </summary>
        private string _category;

        /// <summary>
        /// "category" Property - Stores the category of the emoticon.
        /// </summary>
        public string category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }
    }
}
