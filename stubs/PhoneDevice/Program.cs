// Stand-in for the phone itself, as a program: runs the UI thread, starts GoldMind on it and
// reads the user's commands, one a line, until the app closes.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;

namespace PhoneDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var dispatcher = new Dispatcher();
            var phone = new Phone(dispatcher);
            bool activated = args.Contains("--activated");
            dispatcher.BeginInvoke(() => phone.Start(Assembly.Load("GoldMind"), activated));
            var input = new Thread(() =>
            {
                // A command is read once the app has done all that the last one started.
                phone.Idle.WaitOne();
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string command = line;
                    dispatcher.BeginInvoke(() => phone.Command(command));
                    phone.Idle.WaitOne();
                }
                // The end of input closes the app as Back on the first page does.
                dispatcher.BeginInvoke(phone.Close);
            });
            input.IsBackground = true;
            input.Start();
            try
            {
                dispatcher.Run();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("the app closed on an unhandled error: " + e);
                return 1;
            }
        }
    }
}
