/*
 * Time-span leaf that hands text conversion in both directions to T_ZeitSpanne and is always
 * written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueZeitspanne : XmlElementDataValue
    {
        public T_ZeitSpanne _Value = new T_ZeitSpanne();
        /// <summary>
        /// The getter never returns null: a null _Value yields a new T_ZeitSpanne on each call,
        /// which is not stored.
        /// </summary>
        public T_ZeitSpanne Value { get => (_Value == null) ? new T_ZeitSpanne() : _Value; set => _Value = value; }

        public XmlElementDataValueZeitspanne(string _Name) : base(_Name)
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
