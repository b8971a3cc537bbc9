// Stand-in for the .NET Framework's Microsoft.JScript: a script object read by property name.
using System.Collections.Generic;

namespace Microsoft.JScript
{
    /// <summary>
    /// A script object; a missing property reads as null.
    /// </summary>
    public class JSObject
    {
        private readonly IDictionary<string, object> m_Properties;

        internal JSObject(IDictionary<string, object> properties)
        {
            m_Properties = properties;
        }

        public object this[string name]
        {
            get
            {
                object value;
                return m_Properties.TryGetValue(name, out value) ? Eval.Wrap(value) : null;
            }
        }
    }
}
