// Stand-in for Silverlight's PropertyMetadata: a dependency property's default value.
namespace System.Windows
{
    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; private set; }
    }
}
