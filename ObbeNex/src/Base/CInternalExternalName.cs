/*
 * Pairs an internal and an external name; ToString returns the internal one, so lists and
 * formatting show it.
 */
namespace ObbeNex.Base
{
    public class CInternalExternalName
    {
        public string m_Internal;
        public string m_External;
        public CInternalExternalName(string _Internal, string _External)
        {
            m_Internal = _Internal;
            m_External = _External;
        }
        public override string ToString()
        {
            return m_Internal;
        }
    }
}
