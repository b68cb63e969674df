// Stand-in for Silverlight's BindingExpression: one binding of one element's property, taking
// the source's value, and for TwoWay writing the element's value back.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace System.Windows.Data
{
    internal class BindingExpression
    {
        internal static readonly CultureInfo Culture = CultureInfo.GetCultureInfo("en-US");

        private readonly FrameworkElement _target;
        private readonly PropertyInfo _property;
        private readonly Binding _binding;

        internal BindingExpression(FrameworkElement target, PropertyInfo property, Binding binding)
        {
            _target = target;
            _property = property;
            _binding = binding;
        }

        /// <summary>
        /// A path that meets a null gives no value, and the element keeps what it has.
        /// </summary>
        internal void Refresh()
        {
            object value = _binding.Source ?? _target.DataContext;
            foreach (string name in Names())
            {
                if (value == null)
                    return;
                PropertyInfo property = Property(value, name);
                if (property == null)
                    return;
                value = property.GetValue(value);
            }
            if (value == null)
                return;
            if (_binding.Converter != null)
                value = _binding.Converter.Convert(value, _property.PropertyType, _binding.ConverterParameter, Culture);
            _property.SetValue(_target, ConvertTo(value, _property.PropertyType));
        }

        /// <summary>
        /// Writes the element's value back to a TwoWay binding's source; a value that can't be
        /// converted leaves the source as it was.
        /// </summary>
        internal void UpdateSource()
        {
            if (_binding.Mode != BindingMode.TwoWay)
                return;
            string[] names = Names();
            object owner = _binding.Source ?? _target.DataContext;
            for (int i = 0; i < names.Length - 1 && owner != null; i++)
                owner = Property(owner, names[i]).GetValue(owner);
            if (owner == null)
                return;
            PropertyInfo property = Property(owner, names[names.Length - 1]);
            object value;
            try
            {
                value = ConvertTo(_property.GetValue(_target), property.PropertyType);
            }
            catch (Exception)
            {
                return;
            }
            property.SetValue(owner, value);
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return Convert.ToString(value, Culture);
            if (value is string)
                return TypeDescriptor.GetConverter(type).ConvertFromString(null, Culture, (string)value);
            return Convert.ChangeType(value, type, Culture);
        }

        private string[] Names()
        {
            return _binding.Path.Length == 0 ? new string[0] : _binding.Path.Split('.');
        }

        /// <summary>
        /// Static properties are found through an instance too.
        /// </summary>
        private static PropertyInfo Property(object owner, string name)
        {
            return owner.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        }
    }
}
