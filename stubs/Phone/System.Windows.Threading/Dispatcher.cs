// Stand-in for Silverlight's Dispatcher: the one UI thread, on which every event of the app
// runs, with a SynchronizationContext that posts to it.
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher _current;

        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        internal static Dispatcher Current
        {
            get { return _current; }
        }

        public void BeginInvoke(Action a)
        {
            try
            {
                _queue.Add(a);
            }
            catch (InvalidOperationException)
            {
                // The app has closed; nothing more runs.
            }
        }

        /// <summary>
        /// Runs the queue on this thread until Shutdown. An exception that Application's
        /// UnhandledException leaves unhandled ends the run and is thrown from here.
        /// </summary>
        internal void Run()
        {
            _current = this;
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
            foreach (Action a in _queue.GetConsumingEnumerable())
            {
                // What was queued before Shutdown does not run after it.
                if (_queue.IsAddingCompleted)
                    return;
                try
                {
                    a();
                }
                catch (Exception)
                {
                    if (Application.Current == null || !Application.Current.OnUnhandledException())
                    {
                        Shutdown();
                        throw;
                    }
                }
            }
        }

        internal void Shutdown()
        {
            _queue.CompleteAdding();
        }

        private sealed class DispatcherSynchronizationContext : SynchronizationContext
        {
            private readonly Dispatcher _dispatcher;

            public DispatcherSynchronizationContext(Dispatcher dispatcher)
            {
                _dispatcher = dispatcher;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _dispatcher.BeginInvoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
