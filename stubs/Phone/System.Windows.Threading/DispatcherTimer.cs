// Stand-in for Silverlight's DispatcherTimer: Tick on the UI thread every Interval.
using System.Threading;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        private readonly Dispatcher _dispatcher = Dispatcher.Current;
        private Timer _timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            Timer timer = null;
            timer = new Timer(_ => _dispatcher.BeginInvoke(() => OnTick(timer)));
            _timer = timer;
            timer.Change(Interval, Interval);
        }

        public void Stop()
        {
            if (_timer != null)
                _timer.Dispose();
            _timer = null;
        }

        private void OnTick(Timer timer)
        {
            // A tick queued before Stop or a new Start is dropped.
            if (timer == _timer && Tick != null)
                Tick(this, EventArgs.Empty);
        }
    }
}
