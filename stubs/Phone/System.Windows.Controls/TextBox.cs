// Stand-in for Silverlight's TextBox: text the user types, and the caret position.
namespace System.Windows.Controls
{
    public class TextBox : Control
    {
        public string Text { get; set; } = "";

        public int SelectionStart { get; set; }
    }
}
