/*
 * Holds the server's date reply: day, month and year as integers, an error text, an interface
 * version number and a success flag. CWebServerDataXml_ServerDatum checks the flag and reports the
 * error text when the flag is false. All integers start at 0 and the flag starts false.
 */
namespace WebServerBase.XMLElement
{
    using ObbeNex.XMLHelper;

    public class XmlElement_DatumResult : XmlElementComplexData
    {
        public XmlElementDataValueInteger m_XmlTag = new XmlElementDataValueInteger("DT", 0);
        public XmlElementDataValueInteger m_XmlMonat = new XmlElementDataValueInteger("DM", 0);
        public XmlElementDataValueInteger m_XmlJahr = new XmlElementDataValueInteger("DJ", 0);
        public XmlElementDataValueString m_XmlFehler = new XmlElementDataValueString("F");
        public XmlElementDataValueInteger m_XmlVersionXamarinSchnittstelle = new XmlElementDataValueInteger("X", 0);
        public XmlElementDataValueBoolean m_XmlResult = new XmlElementDataValueBoolean("R", false);


        /// <summary>
        /// Read by CheckData; false means the server gave no date.
        /// </summary>
        public bool m_Result => m_XmlResult.Value;
        public string m_Fehler => m_XmlFehler.Value;
        /// <summary>
        /// Builds a new T_Datum on each access from the current day, month and year values.
        /// </summary>
        public ObbeNex.Base.T_Datum m_Datum { get { return new ObbeNex.Base.T_Datum(m_XmlTag.Value, m_XmlMonat.Value, m_XmlJahr.Value); } }


        public XmlElement_DatumResult(string _Name) : base(_Name)
        {
        }


        /// <summary>
        /// Registers the six child values under their short tag names.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlTag);
            AddXmlElement(m_XmlMonat);
            AddXmlElement(m_XmlJahr);
            AddXmlElement(m_XmlFehler);
            AddXmlElement(m_XmlVersionXamarinSchnittstelle);
            AddXmlElement(m_XmlResult);
        }
    }
}
