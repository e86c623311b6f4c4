/*
 * Fetches the element library files from the server as one update job. The constructor makes it
 * take every file the server lists, and InitHttpPostData sends the subfolder and extension from
 * CHerstellerDoc with the request. For each file, OnDataLoaded takes the Base64 text from the
 * "DateiContent" reply, decodes it and writes the bytes into the document folder. The job runs
 * only when CDatenaktualisierung_Dateiliste_Elemente grants the access right.
 */
using System;
using System.IO;
using FenbeVan.DocView;
using ObbeNex.Base;
using ObbeNex.Download;
using WebServerBase.Assistenten;
using WebServerBase.Datenaktualisierung;
using WebServerBase.DownloadTask;
using WebServerBase.WebServerDataXml;

namespace VelviRex.Droid
{
    /// <summary>
    /// Lädt neue und am Server geänderte Elementbibliotheken nach AppData/Elemente/&lt;Name&gt;.XELEM.
    /// </summary>
    public class CDatenaktualisierung_StammdatenDateiContent_Elemente : CDatenaktualisierung_StammdatenDateiContent
    {
        public CDatenaktualisierung_StammdatenDateiContent_Elemente(CAssistentSchritt_DatenaktualisierungBase _Parent, CDatenaktualisierung_Dateiliste _Dateiliste)
            : base(_Parent, _Dateiliste)
        {
            // Die Bibliotheken des Servers kommen alle, nicht nur die schon vorhandenen.
            m_bUpdateOnlyExistentFiles = false;
        }

        public override string GetBezeichnung()
        {
            return "Elementbibliotheken";
        }

        /// <summary>
        /// Must match the reply that CWebServerDataXml_DateiContent reads: a Datei element holding
        /// Base64 Content.
        /// </summary>
        public override string GetCommand()
        {
            return "DateiContent";
        }

        /// <summary>
        /// Keine Vorgabedatei: ohne Bibliotheken nimmt CHerstellerDocCache die eingebauten.
        /// </summary>
        protected override string GetDefaultDateiname()
        {
            return null;
        }

        protected override string GetSubDirName()
        {
            return CHerstellerDoc.m_BasePath;
        }

        protected override string GetExtension()
        {
            return CHerstellerDoc.m_Extension;
        }

        protected override bool HabeZugangsrecht()
        {
            return CDatenaktualisierung_Dateiliste_Elemente.HabeZugangsrechtElemente();
        }

        /// <summary>
        /// Always is neither Never nor NotMetered, so StarteTask never ends this job with
        /// BeendetDaAusgeschaltet or BeendetDaMetered, even on a metered connection.
        /// </summary>
        protected override CDatenaktualisierungNetworkProperty GetNetwork()
        {
            return CDatenaktualisierungNetworkProperty.Always;
        }

        protected override CWebServerDataXml GetWebServerDataXml(CDownloadTask Task)
        {
            return new CWebServerDataXml_DateiContent(Task);
        }

        public override void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
        {
            HttpPostDataEntityArray.AddPostData("subdir", GetSubDirName());
            HttpPostDataEntityArray.AddPostData("ext", GetExtension());
        }

        protected override CSuccessResult OnDataLoaded(CDownloadTaskWebServer_DateiContent DownloadTask, String FName)
        {
            // The cast expects m_Data to hold the object that GetWebServerDataXml creates; any
            // other type throws InvalidCastException. If the extension is "XELEM", FName "Dach" is
            // written as "Dach.XELEM".
            var Daten = (CWebServerDataXml_DateiContent)DownloadTask.m_Data;
            var Datei = GetDocumentFolder().CreateFile(FName + "." + GetExtension());
            // WriteAllBytes replaces an existing file of that name, so a library changed on the
            // server overwrites the local copy; Content that is not valid Base64 makes
            // FromBase64String throw a FormatException.
            File.WriteAllBytes(Datei.FullName, Convert.FromBase64String(Daten.m_XmlDatei.m_XmlContent.Value));
            return CSuccessResult.OK();
        }
    }
}
