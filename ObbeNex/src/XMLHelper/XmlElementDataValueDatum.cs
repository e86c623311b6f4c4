/*
 * Date leaf that hands text conversion in both directions to T_Datum and is always written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueDatum : XmlElementDataValue
    {
        public T_Datum _Value = new T_Datum();
        /// <summary>
        /// The getter never returns null: a null _Value yields a new T_Datum on each call, which is
        /// not stored.
        /// </summary>
        public T_Datum Value { get => (_Value == null) ? new T_Datum() : _Value; set => _Value = value; }

        public XmlElementDataValueDatum(string _Name) : base(_Name)
        {
        }
        protected override string GetValueAsString()
        {

            return Value.GetXMLString();
        }
        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            return Value.InitFromXMLString(Val);
        }
    }
}
