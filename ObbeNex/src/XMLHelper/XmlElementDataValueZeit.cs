/*
 * Time leaf that hands text conversion in both directions to T_Zeit and is always written.
 */
using ObbeNex.Base;

namespace ObbeNex.XMLHelper
{
    public class XmlElementDataValueZeit : XmlElementDataValue
    {
        public T_Zeit _Value = new T_Zeit();
        /// <summary>
        /// The getter never returns null: a null _Value yields a new T_Zeit on each call, which is
        /// not stored.
        /// </summary>
        public T_Zeit Value { get => (_Value == null) ? new T_Zeit() : _Value; set => _Value = value; }

        public XmlElementDataValueZeit(string _Name) : base(_Name)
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
