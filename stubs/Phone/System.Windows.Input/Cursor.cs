// Stand-in for Silverlight's Cursor; nothing is drawn.
namespace System.Windows.Input
{
    public sealed class Cursor
    {
    }
}
