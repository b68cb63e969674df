// Stand-in for Silverlight's Image; nothing is drawn.
namespace System.Windows.Controls
{
    public class Image : FrameworkElement
    {
    }
}
