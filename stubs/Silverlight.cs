// Stand-in for the Silverlight runtime, the browser plug-in that hosts MP_SL and that no registry serves:
// the types and members that src/ and its XAML use, and the plug-in's side (SilverlightHost's static calls).
// Nothing is drawn; the XAML is read from the embedded resource into plain objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class DependencyProperty
    {
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty property)
        {
            // An unset property reads as null here, where Silverlight returns the default value
            // from the property's metadata.
            return values.TryGetValue(property, out object value) ? value : null;
        }

        public void SetValue(DependencyProperty property, object value)
        {
            values[property] = value;
        }
    }

    public class UIElement : DependencyObject
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }

        public object FindName(string name)
        {
            // Only the component passed to LoadComponent gets names, so on any other element this
            // gives null, whereas Silverlight searches the XAML namescope the element belongs to.
            return names.TryGetValue(name, out object element) ? element : null;
        }

        public void SetBinding(DependencyProperty property, Data.Binding binding)
        {
            // Stores the binding's Source itself and ignores any path and later changes, while
            // Silverlight attaches a live binding that resolves its path against the source.
            SetValue(property, binding.Source);
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Application
    {
        private static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly Dictionary<string, string> clrNamespaces = new Dictionary<string, string>
        {
            { "http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls" },
            { "http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls" },
        };

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        public List<object> Resources { get; } = new List<object>();

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }

        /// <summary>
        /// Builds the component's tree from "/Assembly;component/File.xaml", embedded as "Assembly.File.xaml".
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[0] + "." + parts[1].Replace('/', '.')))
            {
                Load(component, XElement.Load(stream), component);
            }
        }

        private static void Load(object element, XElement xaml, object component)
        {
            foreach (XAttribute attribute in xaml.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != x + "Class"))
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == x + "Name")
                {
                    ((FrameworkElement)element).Name = attribute.Value;
                    ((FrameworkElement)component).names[attribute.Value] = element;
                }
                else if (name == "Grid.Row")
                {
                    Grid.SetRow((UIElement)element, int.Parse(attribute.Value));
                }
                else if (element.GetType().GetEvent(name) is EventInfo eventInfo)
                {
                    eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, attribute.Value));
                }
                else
                {
                    PropertyInfo property = element.GetType().GetProperty(name);
                    // Values go through Convert.ChangeType alone, without the XAML type converters
                    // that Silverlight uses, so only types it can convert from a string will load.
                    property.SetValue(element, Convert.ChangeType(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in xaml.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    var collection = (IList)element.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1)).GetValue(element);
                    foreach (XElement item in child.Elements())
                    {
                        collection.Add(Create(item, component));
                    }
                }
                else if (element is Grid grid)
                {
                    grid.Children.Add((UIElement)Create(child, component));
                }
                else
                {
                    ((UserControl)element).Content = (UIElement)Create(child, component);
                }
            }
        }

        private static object Create(XElement xaml, object component)
        {
            Type type = typeof(Application).Assembly.GetType(clrNamespaces[xaml.Name.NamespaceName] + "." + xaml.Name.LocalName);
            object element = Activator.CreateInstance(type);
            Load(element, xaml, component);
            return element;
        }
    }
}

namespace System.Windows.Interop
{
    /// <summary>
    /// A plain flag here, with no FullScreenChanged event and no rule that entering full screen
    /// must come from user input; Silverlight's Content has both.
    /// </summary>
    public class Content
    {
        /// <summary>
        /// The plug-in's own full-screen state.
        /// </summary>
        public bool IsFullScreen { get; set; }
    }

    public class SilverlightHost
    {
        public Content Content { get; } = new Content();

        /// <summary>
        /// The plug-in's start: creates the application and raises Startup, as one input.
        /// </summary>
        public static void Start(Func<Application> create)
        {
            Input(() => create().OnStartup());
        }

        /// <summary>
        /// Runs one piece of user input. An exception that escapes it goes to Application.UnhandledException
        /// and is rethrown (the plug-in stops) unless a handler marked it Handled. Then the queued actions run.
        /// </summary>
        public static void Input(Action input)
        {
            try
            {
                input();
            }
            catch (Exception ex)
            {
                var e = new ApplicationUnhandledExceptionEventArgs(ex);
                Application.Current.OnUnhandledException(e);
                if (!e.Handled)
                {
                    throw;
                }
            }
            Deployment.Current.Dispatcher.RunQueued();
        }

        /// <summary>
        /// The plug-in's end: raises Exit, as one input.
        /// </summary>
        public static void Stop()
        {
            Input(() => Application.Current.OnExit());
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queued = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            queued.Enqueue(action);
        }

        internal void RunQueued()
        {
            while (queued.Count > 0)
            {
                queued.Dequeue()();
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty();

        public object Background { get; set; }

        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public List<UIElement> Children { get; } = new List<UIElement>();

        public static void SetRow(UIElement element, int value)
        {
            element.SetValue(RowProperty, value);
        }
    }

    public class RowDefinition
    {
        public object Height { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
    }
}

namespace System.Windows.Data
{
    public class Binding
    {
        public object Source { get; set; }
    }
}

namespace System.Windows.Media
{
    public enum Stretch
    {
        None,
        Fill,
        Uniform,
        UniformToFill,
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// No script engine: the script goes to standard error, where a browser would show its error.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

// Empty: these namespaces exist only so that the using directives of src/ resolve.
namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    public class Run
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}
