// Stand-in for Silverlight's DependencyObject: a store of dependency property values.
using System.Collections.Generic;

namespace System.Windows
{
    public class DependencyObject
    {
        // Created on first use, since a deserialized object gets no constructor call.
        private Dictionary<DependencyProperty, object> _values;

        public object GetValue(DependencyProperty dp)
        {
            object value;
            if (_values != null && _values.TryGetValue(dp, out value))
                return value;
            return dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            if (_values == null)
                _values = new Dictionary<DependencyProperty, object>();
            _values[dp] = value;
        }
    }
}
