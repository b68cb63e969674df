// Stand-in for Silverlight's FrameworkElement: name, inherited data context, resources, Loaded,
// and the bindings and names that XAML loading gave it.
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        private object _dataContext;
        private bool _hasDataContext;

        public string Name { get; set; }

        /// <summary>
        /// Inherited from the parent until set on this element.
        /// </summary>
        public object DataContext
        {
            get { return _hasDataContext ? _dataContext : (Parent == null ? null : Parent.DataContext); }
            set
            {
                _dataContext = value;
                _hasDataContext = true;
            }
        }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public Cursor Cursor { get; set; }

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object found = null;
            if (NameScope != null && NameScope.TryGetValue(name, out found))
                return found;
            return null;
        }

        internal FrameworkElement Parent { get; set; }

        /// <summary>
        /// The names of the XAML file whose root this element is.
        /// </summary>
        internal Dictionary<string, object> NameScope { get; set; }

        internal List<BindingExpression> Bindings { get; } = new List<BindingExpression>();

        internal virtual IEnumerable<UIElement> LogicalChildren
        {
            get { yield break; }
        }

        /// <summary>
        /// This element and all below it, in tree order.
        /// </summary>
        internal IEnumerable<FrameworkElement> Tree()
        {
            yield return this;
            foreach (UIElement child in LogicalChildren)
            {
                var element = child as FrameworkElement;
                if (element != null)
                    foreach (FrameworkElement e in element.Tree())
                        yield return e;
            }
        }

        /// <summary>
        /// Gives the bindings of this element and all below it their sources' values.
        /// </summary>
        internal void RefreshBindings()
        {
            foreach (FrameworkElement element in Tree())
                foreach (BindingExpression binding in element.Bindings)
                    binding.Refresh();
        }

        /// <summary>
        /// Raises Loaded on the elements below before this one.
        /// </summary>
        internal void OnLoaded()
        {
            foreach (UIElement child in LogicalChildren)
            {
                var element = child as FrameworkElement;
                if (element != null)
                    element.OnLoaded();
            }
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }
    }
}
