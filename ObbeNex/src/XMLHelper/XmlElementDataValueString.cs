/*
 * String leaf whose text is stored and read back unchanged; null and empty both count as default
 * and are left out unless all values are written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueString : XmlElementDataValue
    {
        public string Value
        {
            // Null reads as empty, so callers never see null.
            get => (_Value == null) ? "" : _Value;
            set => _Value = value;
        }
        public string _Value = "";

        public XmlElementDataValueString(string _Name) : base(_Name)
        {
        }
        protected override bool IsCurrentDefaultInitialValue()
        {
            return (string.IsNullOrEmpty(_Value));
        }
        protected override string GetValueAsString()
        {
            return Value;
        }
        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            Value = Val;
            return CSuccessResult.OK();
        }
    }
}
