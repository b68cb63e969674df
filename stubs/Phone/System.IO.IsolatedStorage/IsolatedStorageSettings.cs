// Stand-in for Silverlight's IsolatedStorageSettings: the app's settings, kept on Save in a file
// of the phone's isolated storage, each value with its type, by DataContractSerializer.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// Unlike Silverlight's class, this stub has no Contains, TryGetValue, Remove, Clear, Count,
    /// Keys or Values, only the indexer, Add and Save.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings _applicationSettings;

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly string _file;

        private IsolatedStorageSettings(string file)
        {
            _file = file;
            if (!File.Exists(file))
                return;
            foreach (XElement setting in XDocument.Load(file).Root.Elements("Setting"))
            {
                string type = (string)setting.Attribute("Type");
                _values[(string)setting.Attribute("Key")] = type == null ? null
                    : new DataContractSerializer(Type.GetType(type, true)).ReadObject(setting.Elements().First().CreateReader());
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                // The file lies under the user's local application data folder, not in an isolated
                // store as in Silverlight.
                if (_applicationSettings == null)
                    _applicationSettings = new IsolatedStorageSettings(Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
                        "PhoneIsolatedStorage", "__ApplicationSettings"));
                return _applicationSettings;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a key that is not there.
        /// </summary>
        public object this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        /// <summary>
        /// Throws ArgumentException for a key that is there.
        /// </summary>
        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        public void Save()
        {
            var root = new XElement("Settings");
            foreach (KeyValuePair<string, object> pair in _values)
            {
                var setting = new XElement("Setting", new XAttribute("Key", pair.Key));
                if (pair.Value != null)
                {
                    Type type = pair.Value.GetType();
                    var value = new XDocument();
                    using (var writer = value.CreateWriter())
                        new DataContractSerializer(type).WriteObject(writer, pair.Value);
                    setting.Add(new XAttribute("Type", type.AssemblyQualifiedName), value.Root);
                }
                root.Add(setting);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            root.Save(_file);
        }
    }
}
