// Stand-in for Silverlight's Cursors.
namespace System.Windows.Input
{
    /// <summary>
    /// Only Wait and None, unlike Silverlight's Cursors.
    /// </summary>
    public static class Cursors
    {
        public static readonly Cursor Wait = new Cursor();

        public static readonly Cursor None = new Cursor();
    }
}
