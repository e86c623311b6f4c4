/*
 * Long leaf written as decimal text and parsed with long.TryParse; the value given at construction
 * counts as default and is left out unless all values are written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueLong : XmlElementDataValue
    {
        public long _Value;
        private long m_InitialValue;
        public long Value
        {
            get => _Value;
            set
            {
                _Value = value;
            }
        }
        public XmlElementDataValueLong(string _Name, long _InitialValue = 0) : base(_Name)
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
            // Text such as 9223372036854775808 or 1.5 fails to parse, returns a Fehler result and
            // leaves Value unchanged.
            if (!long.TryParse(Val, out long erg))
            {
                return CSuccessResult.Fehler(string.Format("int erwartet. gefunden: {0}", Val));
            }
            Value = erg;
            return CSuccessResult.OK();
        }
    }
}
