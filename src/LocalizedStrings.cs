/*
 * Wraps one static AppResources instance behind an instance property, so every LocalizedStrings
 * object returns that same instance.
 */
namespace GoldMind
{
    public class LocalizedStrings
    {
        public LocalizedStrings()
        {
        }

        private static AppResources localizedresources = new AppResources();

        public AppResources Localizedresources
        {
            get { return localizedresources; }
        }
    }
}
