// Stand-in for Silverlight's BindingMode.
namespace System.Windows.Data
{
    public enum BindingMode
    {
        OneWay = 1,
        TwoWay = 2,
    }
}
