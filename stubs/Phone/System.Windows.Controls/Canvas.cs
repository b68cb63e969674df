// Stand-in for Silverlight's Canvas; no layout is done.
namespace System.Windows.Controls
{
    public class Canvas : Panel
    {
    }
}
