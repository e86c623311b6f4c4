using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.Download;
using WebServerBase.Assistenten;
using WebServerBase.Datenaktualisierung;
using WebServerBase.DownloadTask;
using WebServerBase.Zugriffsrechte;

namespace VelviRex.Droid
{
    /// <summary>
    /// Liste der sonstigen Dateien: alle Dateien im Server-Ordner Dokumente. Die Startseite zeigt sie
    /// (PageSonstigeDateien), ein Tipp lädt die Datei über XamFileLink in den Cache und öffnet sie.
    /// </summary>
    public class CDatenaktualisierung_Dateiliste_SonstDateien : CDatenaktualisierung_Dateiliste
    {
        public const string SubDir = "Dokumente";

        public CDatenaktualisierung_Dateiliste_SonstDateien(CAssistentSchritt_DatenaktualisierungBase _Parent) : base(_Parent)
        {
            m_CurSubDir.Add(SubDir);
        }

        public override string GetBezeichnung()
        {
            return "Sonstige Dateien";
        }

        public override string GetCommand()
        {
            return "Dateiliste";
        }

        public static bool HabeZugangsrechtDokumente()
        {
            return CZugangsrecht.Current.ZugangsInformation_Dokument.m_MainZugang;
        }

        protected override bool HabeZugangsrecht()
        {
            return HabeZugangsrechtDokumente();
        }

        protected override CDatenstandInfo GetDatenstandInfo()
        {
            return CInfoUeberDatenstand.Current.m_SonstDateien;
        }

        protected override CDatenaktualisierungNetworkProperty GetNetwork()
        {
            return CDatenaktualisierungNetworkProperty.Always;
        }

        /// <summary>
        /// Ohne "ext" nennt der Server jede Datei mit ihrer Endung; gemerkt wird der Pfad für XamFileLink
        /// (Dokumente/Name.Endung), die Endung wählt beim Öffnen die Ansicht (CSonstigeDateienverwaltung.ExecuteFile).
        /// </summary>
        protected override CSuccessResult OnDataLoaded(CDownloadTaskWebServer_Dateiliste DownloadTask)
        {
            var Result = base.OnDataLoaded(DownloadTask);
            var Dateien = new List<string>();
            foreach (var Item in m_Dateiliste.m_Dateien)
                if (!Item.m_XmlIsDirectory.Value)
                    Dateien.Add(SubDir + "/" + Item.m_XmlFName.Value);
            CSonstigeDateienListe.Current.SetDateien(Dateien);
            return Result;
        }
    }
}
