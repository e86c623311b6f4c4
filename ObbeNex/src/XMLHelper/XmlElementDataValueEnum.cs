/*
 * Enum leaf stored as its underlying integer in decimal text; it has no default check, so it is
 * always written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueEnum<TEnum> : XmlElementDataValue where TEnum : struct
    {
        public TEnum _Value;
        public TEnum Value { get => _Value; set => _Value = value; }

        public XmlElementDataValueEnum(string _Name) : base(_Name)
        {
        }

        private int GetValueAsInt()
        {
            // Unboxing to int succeeds only when TEnum's underlying type is int; any other
            // underlying type throws InvalidCastException.
            return (int)((object)Value);
        }

        private void SetValueFromInt(int i)
        {
            // Numbers with no named member are accepted as they are, e.g. 42 becomes (TEnum)42.
            Value = (TEnum)((object)i);
        }

        protected override string GetValueAsString()
        {
            return string.Format("{0}", GetValueAsInt());
        }
        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            if (!int.TryParse(Val, out int erg))
            {
                return CSuccessResult.Fehler(string.Format("int erwartet. gefunden: {0}", Val));
            }
            SetValueFromInt(erg);
            return CSuccessResult.OK();
        }
    }
}
