/*
 * String leaf that keeps a CGuid as its text; each new instance starts with a freshly created
 * GUID.
 */
using ObbeNex.Base;
using System;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueGuid : XmlElementDataValueString
    {
        private CGuid m_Guid
        {
            get
            {
                CGuid Guid = new CGuid();
                // Text that does not parse yields a default-constructed CGuid rather than an
                // error.
                if (Guid.GUIDFromString(Value))
                {
                    return Guid;
                }
                else
                {
                    return new CGuid();
                }
            }
            set
            {
                Value = value.ToString();
            }
        }

        public XmlElementDataValueGuid(string _Name) : base(_Name)
        {
            m_Guid = CGuid.CreateNewGuid();
        }
    }
}
