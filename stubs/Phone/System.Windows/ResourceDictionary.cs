// Stand-in for Silverlight's ResourceDictionary: resources by their x:Key or x:Name.
using System.Collections.Generic;

namespace System.Windows
{
    public class ResourceDictionary : Dictionary<object, object>
    {
    }
}
