/*
 * Generic Stammdaten list for one XmlElementComplexData item type. The XML name goes to the base
 * class, and the file name is kept to build the resource name: Auflasten.xml becomes
 * DalbeBex.StammdatenDateien.Auflasten.xml.
 */
using ObbeNex.DocView;
using ObbeNex.XMLHelper ;
using DalbeBex.Stammdaten;

namespace DalbeBex.Stammdaten
{
    public class CStammdaten_Windsog<T> : CStammdatenBase_ComplexData<T> where T : XmlElementComplexData, new()        
    {
        string m_FileName;
        public CStammdaten_Windsog(string _FileName, string _XmlName) : base(_XmlName)
        {
            m_FileName = _FileName;
        }
        public override string GetResourceName()
        {
            return "DalbeBex.StammdatenDateien." + m_FileName ;
        }
    }
}
