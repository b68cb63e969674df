// Stand-in for Silverlight's MessageBoxResult.
namespace System.Windows
{
    public enum MessageBoxResult
    {
        OK = 1,
    }
}
