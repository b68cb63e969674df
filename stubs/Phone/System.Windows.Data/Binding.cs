// Stand-in for Silverlight's Binding, as XAML's {Binding} markup gives it.
namespace System.Windows.Data
{
    public class Binding
    {
        /// <summary>
        /// Property names joined by dots; empty for the source itself.
        /// </summary>
        public string Path { get; set; } = "";

        public object Source { get; set; }

        public BindingMode Mode { get; set; } = BindingMode.OneWay;

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }
    }
}
