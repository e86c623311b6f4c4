/*
 * Double leaf written through CCommon.FormatLocale and read through CCommon.GetValueFromString; a
 * value equal to the initial one is left out unless all values are written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueDouble : XmlElementDataValue
    {
        public double _Value;
        private double m_InitialValue;
        public double Value
        {
            get => _Value;
            set
            {
                _Value = value;
            }
        }

        private int m_AnzahlNK = -1;

        public XmlElementDataValueDouble(string _Name, int _AnzahlNK = -1, double _InitialValue = 0) : base(_Name)
        {
            Value = m_InitialValue = _InitialValue;
        }
        protected override bool IsCurrentDefaultInitialValue()
        {
            // Exact comparison: 0.1 + 0.2 differs from 0.3 in binary floating point, so such a
            // value counts as changed and is written.
            return (_Value == m_InitialValue);
        }
        protected override string GetValueAsString()
        {
            return CCommon.FormatLocale(Value, m_AnzahlNK, false);
        }
        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            // On a parse failure Value keeps its old content.
            if (!CCommon.GetValueFromString(Val, out double erg))
            {
                return CSuccessResult.Fehler(string.Format("double erwartet. gefunden: {0}", Val));
            }
            Value = erg;
            return CSuccessResult.OK();
        }
    }
}
