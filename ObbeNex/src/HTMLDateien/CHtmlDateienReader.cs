using ObbeNex.DocView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObbeNex.HTMLDateien
{
    /// <summary>
    /// Reads an HTML file embedded as a resource under the namespace prefix
    /// "ObbeNex.HTMLDateien.".
    /// </summary>
    public class CHtmlDateienReader : CBaseResourceStringReader
    {
        string m_FileName;

        /// <summary>
        /// Each access creates a new reader.
        /// </summary>
        public static CHtmlDateienReader DatenschutzErklaerung
        {
            get { return new CHtmlDateienReader("Datenschutz_App.html"); }
        }

        public CHtmlDateienReader(string _FileName)
        {
            m_FileName = _FileName;
        }

        public override string GetResourceName()
        {
            return "ObbeNex.HTMLDateien." + m_FileName;
        }

    }
}
