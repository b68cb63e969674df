// Stand-in for Silverlight's UserControl: an element whose content its own XAML gives.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class UserControl : Control
    {
        public UIElement Content { get; set; }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get
            {
                if (Content != null)
                    yield return Content;
            }
        }
    }
}
