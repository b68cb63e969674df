// Stand-in for Silverlight's DependencyProperty: the key of a value and its default.
using System;

namespace System.Windows
{
    public class DependencyProperty
    {
        private DependencyProperty(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; private set; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType,
                                                  PropertyMetadata typeMetadata)
        {
            return new DependencyProperty(typeMetadata == null ? null : typeMetadata.DefaultValue);
        }
    }
}
