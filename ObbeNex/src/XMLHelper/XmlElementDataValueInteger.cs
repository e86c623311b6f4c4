/*
 * Int leaf written as decimal text and parsed with int.TryParse; the value given at construction
 * counts as default and is left out unless all values are written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueInteger : XmlElementDataValue
    {
        public int _Value;
        private int m_InitialValue;
        public int Value
        {
            get => _Value;
            set
            {
                _Value = value;
            }
        }
        public XmlElementDataValueInteger(string _Name, int _InitialValue = 0) : base(_Name)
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
            // Text such as 12.5 or 2147483648 fails to parse, returns a Fehler result and leaves
            // Value unchanged.
            if (!int.TryParse(Val, out int erg))
            {
                return CSuccessResult.Fehler(string.Format("int erwartet. gefunden: {0}", Val));
            }
            Value = erg;
            return CSuccessResult.OK();
        }
    }
}
