// Stand-in for Silverlight's MessageBoxResult.
namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
    }
}
