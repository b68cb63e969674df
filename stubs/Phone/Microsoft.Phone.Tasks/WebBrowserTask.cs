// Stand-in for the phone's WebBrowserTask: the phone prints the address the browser opens.
using System;

namespace Microsoft.Phone.Tasks
{
    public class WebBrowserTask
    {
        public string URL { get; set; }

        public void Show()
        {
            Console.WriteLine("browser: " + URL);
        }
    }
}
