// Stand-in for Silverlight's Slider: a value between Minimum and Maximum.
namespace System.Windows.Controls
{
    public class Slider : Control
    {
        private double _value;

        public double Minimum { get; set; }

        /// <summary>
        /// Defaults to 1 in this stub; Silverlight's Slider defaults Maximum to 10.
        /// </summary>
        public double Maximum { get; set; } = 1;

        public double Value
        {
            get { return _value; }
            set
            {
                double old = _value;
                _value = Math.Max(Minimum, Math.Min(Maximum, value));
                if (_value != old && ValueChanged != null)
                    ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(_value));
            }
        }

        public event EventHandler<RoutedPropertyChangedEventArgs<double>> ValueChanged;
    }
}
