// Stand-in for the phone itself: starts the app as the phone does, shows the page as text and
// turns each command into the touches and keys of a user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneDevice
{
    internal sealed class Phone
    {
        private const string Help = "commands: screen, tap X, type TEXT, select X INDEX, slide X VALUE, back, deactivate";

        private readonly Dispatcher _dispatcher;
        private Application _app;
        private PhoneApplicationFrame _frame;
        private FrameworkElement _focus;
        private ReplyCounter _replies;

        internal Phone(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Set when the work that the start or the last command queued has run.
        /// </summary>
        internal AutoResetEvent Idle { get; } = new AutoResetEvent(false);

        private PhoneApplicationPage Page
        {
            get { return _frame == null ? null : _frame.Content; }
        }

        /// <summary>
        /// Creates App, raises Launching (or Activated) and navigates to the manifest's default page.
        /// </summary>
        internal void Start(Assembly assembly, bool activated)
        {
            _replies = new ReplyCounter(SynchronizationContext.Current);
            SynchronizationContext.SetSynchronizationContext(_replies);
            _app = (Application)Activator.CreateInstance(assembly.GetTypes().First(t => t.IsSubclassOf(typeof(Application))));
            foreach (PhoneApplicationService service in Services())
            {
                if (activated)
                    service.OnActivated();
                else
                    service.OnLaunching();
            }
            _frame = PhoneApplicationFrame.First;
            _frame.Navigated += (sender, e) => _focus = null;
            string manifest = Path.Combine(Path.GetDirectoryName(assembly.Location), "Properties", "WMAppManifest.xml");
            XElement task = XDocument.Load(manifest).Descendants().First(e => e.Name.LocalName == "DefaultTask");
            _frame.Navigate(new Uri("/" + (string)task.Attribute("NavigationPage"), UriKind.Relative));
            _dispatcher.BeginInvoke(() => _replies.WhenNoneAwaited(() => Idle.Set()));
        }

        internal void Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "screen":
                    Screen();
                    break;
                case "tap":
                    Tap(Find(argument));
                    break;
                case "type":
                    Type(argument);
                    break;
                case "select":
                case "slide":
                    string[] parts = argument.Split(' ');
                    double value;
                    FrameworkElement element = Find(parts[0]);
                    if (element == null || parts.Length < 2 || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        Console.WriteLine(Help);
                    else if (words[0] == "select")
                        Select(element as ListBox, (int)value);
                    else if (element is Slider)
                        ((Slider)element).Value = value;
                    break;
                case "back":
                    if (_frame != null && _frame.CanGoBack)
                        _frame.GoBack();
                    else
                        Close();
                    break;
                case "deactivate":
                    foreach (PhoneApplicationService service in Services())
                        service.OnDeactivated();
                    Console.WriteLine("deactivated");
                    _dispatcher.Shutdown();
                    return;
                default:
                    Console.WriteLine(Help);
                    break;
            }
            // After all that the command started, the server's replies included: the bindings
            // take their sources' values.
            _dispatcher.BeginInvoke(() => _replies.WhenNoneAwaited(() =>
            {
                if (Page != null)
                    Page.RefreshBindings();
                Console.WriteLine("ok");
                Idle.Set();
            }));
        }

        /// <summary>
        /// Raises Closing and ends the app, as Back on the first page does.
        /// </summary>
        internal void Close()
        {
            foreach (PhoneApplicationService service in Services())
                service.OnClosing();
            Console.WriteLine("closed");
            _dispatcher.Shutdown();
        }

        private IEnumerable<PhoneApplicationService> Services()
        {
            return _app == null ? Enumerable.Empty<PhoneApplicationService>() : _app.ApplicationLifetimeObjects.OfType<PhoneApplicationService>();
        }

        /// <summary>
        /// An element by its number on the screen or its x:Name in the page's XAML.
        /// </summary>
        private FrameworkElement Find(string key)
        {
            FrameworkElement found = null;
            int number;
            if (Page != null && _app.RootVisual != null)
            {
                if (int.TryParse(key, out number))
                    found = Page.Tree().Skip(1).ElementAtOrDefault(number - 1);
                else
                    found = Page.FindName(key) as FrameworkElement;
            }
            if (found == null)
                Console.WriteLine("no element " + key + " is shown");
            return found;
        }

        private void Screen()
        {
            if (_app.RootVisual == null || Page == null)
            {
                Console.WriteLine("(nothing shown)");
                return;
            }
            Page.RefreshBindings();
            Console.WriteLine(Page.GetType().Name);
            int number = 0;
            foreach (FrameworkElement element in Page.Tree().Skip(1))
            {
                var text = new StringBuilder((++number) + " " + element.GetType().Name);
                if (!string.IsNullOrEmpty(element.Name))
                    text.Append(" " + element.Name);
                if (element == _focus)
                    text.Append(" (focus)");
                if (element is TextBlock)
                    text.Append(": " + ((TextBlock)element).Text);
                else if (element is TextBox)
                    text.Append(": " + ((TextBox)element).Text);
                else if (element is Slider)
                    text.Append(": " + ((Slider)element).Value.ToString(CultureInfo.InvariantCulture));
                else if (element is PerformanceProgressBar)
                    text.Append(((PerformanceProgressBar)element).IsIndeterminate ? ": running" : ": stopped");
                Console.WriteLine(text);
                var list = element as ListBox;
                if (list != null)
                {
                    List<object> items = list.Items;
                    for (int i = 0; i < items.Count; i++)
                        Console.WriteLine((i == list.SelectedIndex ? "    * " : "      ") + list.Display(items[i]));
                }
            }
            IEnumerable<string> running = Page.NameScope.Where(p => p.Value is Storyboard && ((Storyboard)p.Value).IsRunning).Select(p => p.Key);
            Console.WriteLine("storyboards running: " + (running.Any() ? string.Join(", ", running) : "none"));
        }

        /// <summary>
        /// Focus moves to a control (LostFocus, then GotFocus), then the tap goes to the element
        /// and up through its parents.
        /// </summary>
        private void Tap(FrameworkElement target)
        {
            if (target == null)
                return;
            if (target is Control && !(target is UserControl) && target != _focus)
            {
                FrameworkElement old = _focus;
                _focus = target;
                if (old != null)
                    old.OnLostFocus();
                target.OnGotFocus();
            }
            for (FrameworkElement element = target; element != null; element = element.Parent)
                element.OnMouseLeftButtonDown(new MouseButtonEventArgs());
        }

        /// <summary>
        /// Each character into the focused text box: KeyDown, the character unless handled,
        /// KeyUp, and the text written back to a TwoWay binding. '&lt;' is the keyboard's Back key,
        /// which removes the last character unless handled.
        /// </summary>
        private void Type(string text)
        {
            var box = _focus as TextBox;
            if (box == null)
            {
                Console.WriteLine("no text box has the focus: tap one first");
                return;
            }
            foreach (char c in text)
            {
                char upper = char.ToUpperInvariant(c);
                Key key = Key.Unknown;
                int code = c == '.' ? 190 : c == ',' ? 188 : c == '<' ? 8 : upper;
                if (c == '<')
                    key = Key.Back;
                else if (c >= '0' && c <= '9')
                    key = Key.D0 + (c - '0');
                else if (upper >= 'A' && upper <= 'Z')
                    key = Key.A + (upper - 'A');
                var down = new KeyEventArgs(key, code);
                box.OnKeyDown(down);
                if (!down.Handled)
                {
                    if (key != Key.Back)
                        box.Text += c;
                    else if (box.Text.Length > 0)
                        box.Text = box.Text.Substring(0, box.Text.Length - 1);
                    box.SelectionStart = box.Text.Length;
                }
                box.OnKeyUp(new KeyEventArgs(key, code));
                foreach (BindingExpression binding in box.Bindings)
                    binding.UpdateSource();
            }
        }

        private static void Select(ListBox list, int index)
        {
            if (list == null || index < -1 || index >= list.Items.Count)
                Console.WriteLine("no such item");
            else
                list.SelectedIndex = index;
        }

        /// <summary>
        /// The UI thread's SynchronizationContext, counting the asynchronous calls (the service
        /// client's) that are started on it and whose replies have not yet run. The count changes
        /// on the UI thread only.
        /// </summary>
        private sealed class ReplyCounter : SynchronizationContext
        {
            private readonly SynchronizationContext _ui;
            private int _awaited;
            private Action _whenNone;

            public ReplyCounter(SynchronizationContext ui)
            {
                _ui = ui;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _ui.Post(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            public override void OperationStarted()
            {
                _awaited++;
            }

            /// <summary>
            /// Called once a reply is posted, so the count drops on the UI thread after it ran.
            /// </summary>
            public override void OperationCompleted()
            {
                Post(state =>
                {
                    if (--_awaited == 0 && _whenNone != null)
                    {
                        Action whenNone = _whenNone;
                        _whenNone = null;
                        whenNone();
                    }
                }, null);
            }

            /// <summary>
            /// Runs the action on the UI thread now, or once no reply is awaited.
            /// </summary>
            public void WhenNoneAwaited(Action action)
            {
                if (_awaited == 0)
                    action();
                else
                    _whenNone = action;
            }
        }
    }
}
