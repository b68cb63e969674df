// Stand-in for the phone's PhoneApplicationPage: a page that its frame shows.
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        /// <summary>
        /// Given by the frame once the page is made, so it is null in the page's constructor.
        /// </summary>
        public NavigationService NavigationService { get; internal set; }
    }
}
