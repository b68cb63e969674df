// Stand-in for Silverlight's ListBox: items from ItemsSource, shown by DisplayMemberPath, and
// the selection.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Controls
{
    public class ListBox : Control
    {
        private IEnumerable _itemsSource;
        private int _selectedIndex = -1;

        /// <summary>
        /// A new source clears the selection.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                if (value == _itemsSource)
                    return;
                _itemsSource = value;
                SelectedIndex = -1;
            }
        }

        public string DisplayMemberPath { get; set; }

        /// <summary>
        /// Throws ArgumentException outside -1 and the last item's index.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < -1 || value >= Items.Count)
                    throw new ArgumentException("Value does not fall within the expected range.");
                if (value == _selectedIndex)
                    return;
                _selectedIndex = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs(value < 0 ? new object[0] : new[] { SelectedItem }));
            }
        }

        /// <summary>
        /// Read-only in this stub, unlike Silverlight, where SelectedItem can be set.
        /// </summary>
        public object SelectedItem
        {
            get { return _selectedIndex < 0 ? null : Items[_selectedIndex]; }
        }

        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// In this stub Items is internal and is a new list built from ItemsSource on each read;
        /// Silverlight's Items is a public ItemCollection.
        /// </summary>
        internal List<object> Items
        {
            get { return _itemsSource == null ? new List<object>() : _itemsSource.Cast<object>().ToList(); }
        }

        /// <summary>
        /// The text an item is shown with.
        /// </summary>
        internal string Display(object item)
        {
            if (item != null && !string.IsNullOrEmpty(DisplayMemberPath))
                item = item.GetType().GetProperty(DisplayMemberPath).GetValue(item);
            return Convert.ToString(item);
        }
    }
}
