/*
 * Stores a yes/no setting as a one-character string and reads it back through the shared XML
 * boolean reader, so the two forms match.
 */
using System;
using ObbeNex.Base;
using ObbeNex.XMLHelper;

namespace ObbeNex.Data
{
    /// <summary>
    /// Gespeichert als "1" / "0"; gelesen wie XmlElementDataValueBoolean (1/j/J/y/Y bzw. 0/n/N).
    /// </summary>
    public class CAppPropertyBool : CAppProperty<bool>
    {
        public CAppPropertyBool(CAppProperties Parent, string _Key, bool _Default) : base(Parent, _Key, _Default)
        {
        }

        public override string GetValueAsString()
        {
            return m_Value ? "1" : "0";
        }
        public override bool SetValueFromString(string Val)
        {
            bool Result = false;
            // A null string, or a result the reader reports as failed, returns false before
            // m_Value is touched, and CAppProperties.LoadNow then falls back to the default.
            if (Val == null || !CSuccessResult.Success(XmlElementDataValueBoolean.SetValueFromString(0, Val, ref Result)))
                return false;
            m_Value = Result;
            return true;
        }
    }
}
