/*
 * Describes the list download for the element libraries: it asks the server's "Dateiliste" command
 * for the element base folder, limited to the element file extension, needs the material
 * master-data access right and records its data state in the element entry of
 * CInfoUeberDatenstand.
 */
using FenbeVan.DocView;
using ObbeNex.Base;
using ObbeNex.Download;
using WebServerBase.Assistenten;
using WebServerBase.Datenaktualisierung;
using WebServerBase.Zugriffsrechte;

namespace VelviRex.Droid
{
    /// <summary>
    /// Dateiliste der Elementbibliotheken im Server-Ordner Elemente (nur .XELEM).
    /// </summary>
    public class CDatenaktualisierung_Dateiliste_Elemente : CDatenaktualisierung_Dateiliste
    {
        public CDatenaktualisierung_Dateiliste_Elemente(CAssistentSchritt_DatenaktualisierungBase _Parent) : base(_Parent)
        {
            m_CurSubDir.Add(CHerstellerDoc.m_BasePath);
        }

        public override string GetBezeichnung()
        {
            return "Elementbibliotheken: Dateiliste";
        }

        public override string GetCommand()
        {
            return "Dateiliste";
        }

        /// <summary>
        /// Elementbibliotheken sind Material-Stammdaten.
        /// </summary>
        public static bool HabeZugangsrechtElemente()
        {
            return CZugangsrecht.Current.ZugangsInformation_StammdatenMaterial.m_MainZugang;
        }

        protected override bool HabeZugangsrecht()
        {
            return HabeZugangsrechtElemente();
        }

        protected override CDatenstandInfo GetDatenstandInfo()
        {
            return CInfoUeberDatenstand.Current.m_Elemente;
        }

        protected override CDatenaktualisierungNetworkProperty GetNetwork()
        {
            // Always: the list never waits for a network without data charges.
            return CDatenaktualisierungNetworkProperty.Always;
        }

        public override void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
        {
            base.InitHttpPostData(HttpPostDataEntityArray);
            // The "ext" field limits the list to files with that extension; without it the server
            // lists every file.
            HttpPostDataEntityArray.AddPostData("ext", CHerstellerDoc.m_Extension);
        }
    }
}
