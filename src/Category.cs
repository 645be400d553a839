using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;

namespace EMOe
{
    /// <summary>
    /// One entry from catecollection.xml. cateName is matched against Emoticon.category by exact,
    /// case-sensitive string equality.
    /// </summary>
    public class Category
    {
        private string _cateName;

        /// <summary>
        /// "cateName" Property - Stores the name of a category.
        /// </summary>
        public string cateName
        {
            get
            {
                return _cateName;
            }
            set
            {
                _cateName = value;
            }
        }

        /// <summary>
        /// When true, the category's emoticons appear in the unfiltered list. It starts true for
        /// every category and is held only in memory.
        /// </summary>
        private bool _cateSet;

        /// <summary>
        /// "cateSet" Property - Stores the boolean value to denote the inclusion or exclusion of the category.
        /// </summary>
        public bool cateSet
        {
            get
            {
                return _cateSet;
            }
            set
            {
                _cateSet = value;
            }
        }
    }
}
