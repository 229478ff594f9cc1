using System.Collections.Generic;

namespace TORBENIX.Core
{
    /// <summary>Values by name; a name without a value reads as null.</summary>
    public class PropertyBag : Dictionary<string, object>
    {
        public new object this[string name]
        {
            get { object value; return TryGetValue(name, out value) ? value : null; }
            set { base[name] = value; }
        }

        public IEnumerable<string> SubKeys => Keys;
    }
}
