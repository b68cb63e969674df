// Stand-in for Silverlight's Control: an element that takes focus when tapped.
namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }
}
