// Stand-in for the phone toolkit's PerformanceProgressBar: only whether it runs is kept.
using System.Windows;

namespace Microsoft.Phone.Controls
{
    public class PerformanceProgressBar : FrameworkElement
    {
        public bool IsIndeterminate { get; set; }
    }
}
