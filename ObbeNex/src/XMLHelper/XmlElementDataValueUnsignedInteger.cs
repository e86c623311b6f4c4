/*
 * Unsigned int leaf written as decimal text and parsed with uint.TryParse; the value given at
 * construction counts as default and is left out unless all values are written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueUnsignedInteger : XmlElementDataValue
    {
        public uint _Value;
        private uint m_InitialValue;
        public uint Value
        {
            get => _Value;
            set
            {
                _Value = value;
            }
        }
        public XmlElementDataValueUnsignedInteger(string _Name, uint _InitialValue = 0) : base(_Name)
        {
            Value = m_InitialValue = _InitialValue;
        }
        protected override bool IsCurrentDefaultInitialValue()
        {
            return (_Value == m_InitialValue);
        }
        protected override string GetValueAsString()
        {
            return string.Format("{0}", Value);
        }
        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            // Negative text such as -1, or anything above 4294967295, fails to parse and leaves
            // Value unchanged.
            if (!uint.TryParse(Val, out uint erg))
            {
                return CSuccessResult.Fehler(string.Format("uint erwartet. gefunden: {0}", Val));
            }
            Value = erg;
            return CSuccessResult.OK();
        }
    }
}
