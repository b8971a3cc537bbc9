// Stand-in for the .NET Framework's Microsoft.JScript: a script array read by index.
namespace Microsoft.JScript
{
    /// <summary>
    /// A script array.
    /// </summary>
    public class ArrayObject
    {
        private readonly object[] m_Items;

        internal ArrayObject(object[] items)
        {
            m_Items = items;
        }

        public object length
        {
            get { return m_Items.Length; }
        }

        public object this[int index]
        {
            get { return Eval.Wrap(m_Items[index]); }
        }
    }
}
