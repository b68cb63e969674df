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
            object defaultValue = typeMetadata == null ? null : typeMetadata.DefaultValue;
            // A value type never reads as null: its default stands in for a null default.
            if (defaultValue == null && propertyType.IsValueType)
                defaultValue = Activator.CreateInstance(propertyType);
            return new DependencyProperty(defaultValue);
        }
    }
}
