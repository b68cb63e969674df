// Stand-in for Silverlight's Storyboard: nothing is animated, only whether it runs is kept.
namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        internal bool IsRunning { get; private set; }

        public void Begin()
        {
            IsRunning = true;
        }

        public void Stop()
        {
            IsRunning = false;
        }
    }
}
