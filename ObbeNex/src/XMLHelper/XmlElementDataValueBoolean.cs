/*
 * Boolean leaf written as 0 or 1; a value equal to the one given at construction is left out
 * unless all values are written.
 */
using ObbeNex.Base;
using System;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueBoolean : XmlElementDataValue
    {
        public bool Value = default;
        private bool m_InitialValue = default;
        public XmlElementDataValueBoolean(string _Name, bool _InitialValue = false) : base(_Name)
        {
            // Remembers the starting value for IsCurrentDefaultInitialValue.
            Value = m_InitialValue = _InitialValue;
        }
        protected override bool IsCurrentDefaultInitialValue()
        {
            return (Value == m_InitialValue);
        }
        public static string GetBoolValueAsString(bool Value)
        {
            if (!Value)
            {
                return "0";
            }
            return "1";
        }

        /// <summary>
        /// Accepts 1, j, y, J or Y as true and 0, n or N as false; any other text, such as true or
        /// an empty string, returns a Fehler result and leaves Value unchanged. A null Val throws.
        /// </summary>
        public static CSuccessResult SetValueFromString(int MainVersion, string Val, ref bool Value)
        {
            if (Val.Equals("1") || Val.Equals("j") || Val.Equals("y") || Val.Equals("J") || Val.Equals("Y"))
            {
                Value = true;
                return CSuccessResult.OK();
            }
            else if (Val.Equals("0") || Val.Equals("n") || Val.Equals("N"))
            {
                Value = false;
                return CSuccessResult.OK();
            }
            else
            {
                return CSuccessResult.Fehler(string.Format("0/1/j/y/n erwartet. gefunden: {0}", Val));
            }
        }
        protected override string GetValueAsString()
        {
            return GetBoolValueAsString(Value);
        }

        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            return SetValueFromString(MainVersion, Val, ref Value);
        }
    }
}
