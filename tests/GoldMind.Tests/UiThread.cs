/*
 * Runs a dispatcher loop on a background thread so tests can run the app's code on a UI thread of
 * their own. Invoke queues work there and blocks the test until it returns or Bound runs out.
 * Dispose shuts the loop down.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Xunit;

namespace GoldMind.Tests
{
    /// <summary>
    /// A UI thread of the phone stand-in's, for code that the app runs on it.
    /// </summary>
    internal sealed class UiThread : IDisposable
    {
        internal static readonly TimeSpan Bound = TimeSpan.FromSeconds(60);

        private readonly Dispatcher _dispatcher = new Dispatcher();
        private Exception _error;

        internal UiThread()
        {
            var thread = new Thread(() =>
            {
                try
                {
                    _dispatcher.Run();
                }
                catch (Exception e)
                {
                    // Kept for the failure messages of waits that time out.
                    _error = e;
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// What ended the UI thread, if anything did.
        /// </summary>
        internal Exception Error
        {
            get { return _error; }
        }

        internal T Invoke<T>(Func<T> work)
        {
            var result = new TaskCompletionSource<T>();
            _dispatcher.BeginInvoke(() =>
            {
                try
                {
                    result.SetResult(work());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            // If the work threw, this Wait rethrows it inside an AggregateException, and a false
            // result means the work did not finish within Bound.
            Assert.True(result.Task.Wait(Bound), "The UI thread did not answer: " + _error);
            return result.Task.Result;
        }

        public void Dispose()
        {
            _dispatcher.Shutdown();
        }
    }
}
