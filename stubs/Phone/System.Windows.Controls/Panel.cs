// Stand-in for Silverlight's Panel: an element that holds others.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public IList<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Children; }
        }
    }
}
