/*
 * Stores a whole-number setting with invariant-culture formatting and parsing, so the stored text
 * does not depend on the device language.
 */
using System;
using System.Globalization;

namespace ObbeNex.Data
{
    public class CAppPropertyInteger : CAppProperty<int>
    {
        public CAppPropertyInteger(CAppProperties Parent, string _Key, int _Default) : base(Parent, _Key, _Default)
        {
        }

        public override string GetValueAsString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
        public override bool SetValueFromString(string Val)
        {
            // Text that is not a plain int, or that lies outside the int range, returns false and
            // keeps the old value.
            if (!int.TryParse(Val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int Result))
                return false;
            m_Value = Result;
            return true;
        }
    }
}
