// Stand-in for Silverlight's TextBlock: text shown.
namespace System.Windows.Controls
{
    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }
}
