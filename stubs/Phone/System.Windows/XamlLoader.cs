// Stand-in for Silverlight's XAML loading: builds the elements of an embedded XAML file onto
// its component, with names, resources, events, {StaticResource} and {Binding}.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private static readonly string[] PresentationNamespaces =
            { "System.Windows.Controls", "System.Windows", "System.Windows.Media.Animation" };

        /// <summary>
        /// Reads the XAML file embedded in an assembly under its path.
        /// </summary>
        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                if (stream == null)
                    throw new IOException("No XAML at " + path + " in " + assembly.GetName().Name);
                return XDocument.Load(stream).Root;
            }
        }

        /// <summary>
        /// Loads "/Assembly;component/path" onto the component: its names are the component's own.
        /// </summary>
        internal static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            XElement root = Read(Assembly.Load(parts[0]), parts[1]);
            var names = new Dictionary<string, object>();
            var element = component as FrameworkElement;
            if (element != null)
                element.NameScope = names;
            Build(component, root, component, names);
        }

        private static void Build(object target, XElement xml, object component, Dictionary<string, object> names)
        {
            foreach (XAttribute attribute in xml.Attributes())
                SetAttribute(target, attribute, component, names);
            foreach (XElement child in xml.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot >= 0)
                {
                    // A property element: its children go into the property's collection.
                    PropertyInfo property = target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1));
                    object value = property.GetValue(target);
                    foreach (XElement item in child.Elements())
                    {
                        object created = Create(item, target, component, names);
                        if (value is ResourceDictionary)
                            ((ResourceDictionary)value).Add((string)item.Attribute(Xaml + "Key") ?? (string)item.Attribute(Xaml + "Name"), created);
                        else if (value is IList)
                            ((IList)value).Add(created);
                        else
                            property.SetValue(target, created);
                    }
                }
                else
                {
                    var created = (UIElement)Create(child, target, component, names);
                    // A content child goes only into a Panel's Children or a UserControl's
                    // Content, and any other target fails the cast; Silverlight uses the type's
                    // content property, such as Border.Child.
                    if (target is Panel)
                        ((Panel)target).Children.Add(created);
                    else
                        ((UserControl)target).Content = created;
                }
            }
        }

        private static object Create(XElement xml, object parent, object component, Dictionary<string, object> names)
        {
            object created = Activator.CreateInstance(TypeOf(xml.Name, component));
            var element = created as FrameworkElement;
            if (element != null)
                element.Parent = parent as FrameworkElement;
            Build(created, xml, component, names);
            return created;
        }

        private static Type TypeOf(XName name, object component)
        {
            string ns = name.NamespaceName;
            if (ns == Presentation)
            {
                foreach (string clrNamespace in PresentationNamespaces)
                {
                    Type type = typeof(XamlLoader).Assembly.GetType(clrNamespace + "." + name.LocalName);
                    if (type != null)
                        return type;
                }
            }
            else if (ns.StartsWith("clr-namespace:"))
            {
                // The stand-in phone holds the phone's assemblies; the app holds its own types.
                string fullName = ns.Substring(14).Split(';')[0] + "." + name.LocalName;
                Type type = typeof(XamlLoader).Assembly.GetType(fullName) ?? component.GetType().Assembly.GetType(fullName);
                if (type != null)
                    return type;
            }
            throw new InvalidOperationException("Unknown XAML element " + name);
        }

        private static void SetAttribute(object target, XAttribute attribute, object component, Dictionary<string, object> names)
        {
            if (attribute.IsNamespaceDeclaration)
                return;
            if (attribute.Name == Xaml + "Name")
            {
                names[attribute.Value] = target;
                if (target is FrameworkElement)
                    ((FrameworkElement)target).Name = attribute.Value;
                return;
            }
            if (attribute.Name.Namespace != XNamespace.None)
                return;
            EventInfo handler = target.GetType().GetEvent(attribute.Name.LocalName);
            if (handler != null)
            {
                MethodInfo method = component.GetType().GetMethod(attribute.Value,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, method));
                return;
            }
            // A dotted attribute name such as Grid.Row finds no property here, whereas Silverlight
            // sets it as an attached property.
            PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
            object value = Value(attribute.Value, target as FrameworkElement);
            if (value is Binding)
                ((FrameworkElement)target).Bindings.Add(new BindingExpression((FrameworkElement)target, property, (Binding)value));
            else
                property.SetValue(target, BindingExpression.ConvertTo(value, property.PropertyType));
        }

        /// <summary>
        /// The value of an attribute: plain text, or a {StaticResource} or {Binding} markup.
        /// </summary>
        private static object Value(string text, FrameworkElement context)
        {
            if (!text.StartsWith("{"))
                return text;
            if (text.StartsWith("{}"))
                return text.Substring(2);
            string body = text.Substring(1, text.Length - 2).Trim();
            int space = body.IndexOf(' ');
            string kind = space < 0 ? body : body.Substring(0, space);
            List<string> arguments = Arguments(space < 0 ? "" : body.Substring(space + 1));
            if (kind == "StaticResource")
                return Resource(arguments[0], context);
            // Only StaticResource and Binding are read here, whereas Silverlight also accepts
            // markup such as x:Null, TemplateBinding and RelativeSource.
            if (kind != "Binding")
                throw new InvalidOperationException("Unknown markup " + text);
            var binding = new Binding();
            foreach (string argument in arguments)
            {
                int equals = argument.IndexOf('=');
                if (equals < 0)
                {
                    binding.Path = argument;
                    continue;
                }
                PropertyInfo property = typeof(Binding).GetProperty(argument.Substring(0, equals).Trim());
                string valueText = argument.Substring(equals + 1).Trim();
                object value = valueText.StartsWith("'") ? valueText.Trim('\'') : Value(valueText, context);
                property.SetValue(binding, BindingExpression.ConvertTo(value, property.PropertyType));
            }
            return binding;
        }

        /// <summary>
        /// Splits a markup's arguments at the commas outside quotes and braces.
        /// </summary>
        private static List<string> Arguments(string text)
        {
            var arguments = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '{')
                    depth++;
                else if (!quoted && c == '}')
                    depth--;
                if (c == ',' && depth == 0 && !quoted)
                {
                    arguments.Add(current.ToString().Trim());
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            if (current.Length > 0)
                arguments.Add(current.ToString().Trim());
            return arguments;
        }

        /// <summary>
        /// Looks a key up in the element's resources, its parents' and then the Application's.
        /// </summary>
        private static object Resource(string key, FrameworkElement context)
        {
            object value;
            for (FrameworkElement element = context; element != null; element = element.Parent)
                if (element.Resources.TryGetValue(key, out value))
                    return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new InvalidOperationException("No resource " + key);
        }
    }
}
