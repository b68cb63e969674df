// Stand-in for Silverlight's StackPanel; no layout is done.
namespace System.Windows.Controls
{
    public class StackPanel : Panel
    {
    }
}
