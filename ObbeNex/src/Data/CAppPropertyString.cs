/*
 * Stores a text setting unchanged.
 */
using System;

namespace ObbeNex.Data
{
    public class CAppPropertyString : CAppProperty<string>
    {
        public CAppPropertyString(CAppProperties Parent, string _Key, string _Default) : base(Parent, _Key, _Default)
        {
        }

        public override string GetValueAsString()
        {
            // A null value is written as "", so after reloading it comes back as "" rather than
            // null.
            return m_Value ?? "";
        }
        public override bool SetValueFromString(string Val)
        {
            if (Val == null)
                return false;
            m_Value = Val;
            return true;
        }
    }
}
