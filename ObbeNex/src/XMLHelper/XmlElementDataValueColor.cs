/*
 * Color leaf stored as hex text via CCommon.GetColorAsHexString and read with Color.FromHex; it
 * has no default check, so it is always written.
 */
using ObbeNex.Base;
using Xamarin.Forms;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueColor : XmlElementDataValue
    {
        public Color _Value;
        public Color Value
        {
            get => _Value;
            set
            {
                _Value = value;
            }
        }
        public XmlElementDataValueColor(string _Name) : this(_Name, Color.Black)
        {
        }
        public XmlElementDataValueColor(string _Name, Color Default) : base(_Name)
        {
            _Value = Default;
        }
        protected override string GetValueAsString()
        {
            return CCommon.GetColorAsHexString(Value);
        }
        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            // Always reports success; malformed text is left to FromHex.
            Value = Color.FromHex(Val);
            return CSuccessResult.OK();
        }
    }
}
