// Stand-in for Silverlight's Storyboard: nothing is animated; the phone prints when one begins
// and stops.
namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        internal bool IsRunning { get; private set; }

        public void Begin()
        {
            if (!IsRunning)
                Console.WriteLine("storyboard begins");
            IsRunning = true;
        }

        public void Stop()
        {
            if (IsRunning)
                Console.WriteLine("storyboard stops");
            IsRunning = false;
        }
    }
}
