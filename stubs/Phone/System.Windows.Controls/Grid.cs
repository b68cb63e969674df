// Stand-in for Silverlight's Grid; no layout is done.
namespace System.Windows.Controls
{
    public class Grid : Panel
    {
    }
}
