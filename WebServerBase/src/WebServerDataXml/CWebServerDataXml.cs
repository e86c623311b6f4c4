/*
 * Reads a web-server reply from the temp file of a download task into typed XML element objects,
 * with root element "MFResult", and then checks it. The base class registers the version value and
 * the error description on the root. Each subclass first calls the base registration and then adds
 * its own payload element. Callers load the data before calling CheckData, because CheckData only
 * inspects values that the load has filled in. Subclasses may extend CheckData, and each one
 * returns the base result first when that result is already an error.
 */
using Acr.IO;
using ObbeNex.Base;
using ObbeNex.Download;
using ObbeNex.DocView;
using ObbeNex.XMLHelper;
using System.IO;
using WebServerBase.XMLElement;

namespace WebServerBase.WebServerDataXml
{
    /// <summary>
    /// Basisklasse zum Empfang von Daten im Xml-Result Format.
    /// Das entsprechende XML-File wird aus dem Downloadtask in der Variablen TempFile herausgeholt.
    /// </summary>
    public class CWebServerDataXml : XmlLoadAndSave
    {
        /// <summary>
        /// Source of the XML; set once in the constructor and used by OpenStreamForRead instead of
        /// any file name.
        /// </summary>
        private CDownloadTask m_DownloadTask;

        /// <summary>
        /// Version value, created with 0 as its initial value.
        /// </summary>
        public XmlElementDataValueInteger m_XmlVersion = new XmlElementDataValueInteger("Version", 0);
        /// <summary>
        /// Error block sent by the server; a non-empty description makes CheckData fail.
        /// </summary>
        public XmlElement_ErrorDesc m_ErrorDesc = new XmlElement_ErrorDesc();

        /// <summary>
        /// The base gets an empty file name because reading goes through the download task's
        /// stream, not through a path; RootName is then set to "MFResult".
        /// </summary>
        public CWebServerDataXml(CDownloadTask _DownloadTask) : base("")
        {
            m_DownloadTask = _DownloadTask;
            RootName = "MFResult";
        }

        /// <summary>
        /// Left empty because every element is registered on the root in UpdateRootComponents
        /// instead.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
        }

        /// <summary>
        /// Registers version and error description; overrides call this first and append their
        /// payload after it.
        /// </summary>
        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            Root.AddXmlElement(m_XmlVersion);
            Root.AddXmlElement(m_ErrorDesc);
        }

        /// <summary>
        /// The _Filename argument is ignored; the stream always comes from the download task's temp
        /// file.
        /// </summary>
        public override Stream OpenStreamForRead(string _Filename)
        {
            return m_DownloadTask.OpenTempFileForRead();
        }


        /// <summary>
        /// kann von Ableitern überschrieben werden
        /// </summary>
        /// <returns></returns>
        public virtual CSuccessResult CheckData()
        {
            // Example: Desc "X" gives Fehler("X"); a null or empty description gives OK.
            if (!string.IsNullOrEmpty(m_ErrorDesc.m_Descr))
            { 
                return CSuccessResult.Fehler(m_ErrorDesc.m_Descr);
            }
            return CSuccessResult.OK();
        }
    }

    /// <summary>
    /// Reply that carries a file list (element "Dateiliste") after the common elements.
    /// </summary>
    public class CWebServerDataXml_Dateiliste : CWebServerDataXml
    {
        public XmlElement_Dateiliste m_XmlDateiliste = new XmlElement_Dateiliste();

        public CWebServerDataXml_Dateiliste(CDownloadTask _DownloadTask) : base(_DownloadTask)
        {
        }

        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            base.UpdateRootComponents(Root, bSave, Version);
            Root.AddXmlElement(m_XmlDateiliste);
        }
    }

    /// <summary>
    /// Reply that carries a document download link with URL, modification time and length.
    /// </summary>
    public class CWebServerDataXml_GetDokumentDownloadLink : CWebServerDataXml
    {
        public XmlElement_GetDokumentDownloadLink m_Data = new XmlElement_GetDokumentDownloadLink();

        public CWebServerDataXml_GetDokumentDownloadLink(CDownloadTask _DownloadTask) : base(_DownloadTask)
        {
        }


        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            base.UpdateRootComponents(Root, bSave, Version);
            Root.AddXmlElement(m_Data);
        }
    }


    /// <summary>
    /// Reply with no payload of its own; only the common version and error elements are read.
    /// </summary>
    public class CWebServerDataXml_SendeDateiContent : CWebServerDataXml
    {
        public CWebServerDataXml_SendeDateiContent(CDownloadTask _DownloadTask) : base(_DownloadTask)
        {
        }

        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            base.UpdateRootComponents(Root, bSave, Version);
        }

        /// <summary>
        /// Adds no check of its own; returns the base error unchanged, otherwise OK.
        /// </summary>
        public override CSuccessResult CheckData()
        {
            var baseRes = base.CheckData();
            if ( !CSuccessResult.Success(baseRes))
                return baseRes;

            return CSuccessResult.OK();
        }
    }

    /// <summary>
    /// Reply that carries a server date in the child element named "SR".
    /// </summary>
    public class CWebServerDataXml_ServerDatum : CWebServerDataXml
    {
        public XmlElement_DatumResult m_XmlDatumResult = new XmlElement_DatumResult("SR");

        public CWebServerDataXml_ServerDatum(CDownloadTask _DownloadTask) : base(_DownloadTask)
        {
        }

        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            base.UpdateRootComponents(Root, bSave, Version);
            Root.AddXmlElement(m_XmlDatumResult);
        }

        /// <summary>
        /// Base errors win first; then the date block's own success flag is checked.
        /// </summary>
        public override CSuccessResult CheckData()
        {
            var baseRes = base.CheckData();
            if (!CSuccessResult.Success(baseRes))
                return baseRes;

            // im Ergebnis muss ein Datum stehen
            if (!m_XmlDatumResult.m_Result)
                return CSuccessResult.Fehler( m_XmlDatumResult.m_Fehler);


            // Reached only when there is no error description and the date flag R is true.
            return CSuccessResult.OK();
        }
    }

    /// <summary>
    /// Generic reply whose list element is supplied by the caller, so one class serves any list of
    /// complex items.
    /// </summary>
    public class CWebServerDataXml_ValueList_ComplexData<T> : CWebServerDataXml
        where T : XmlElementComplexData, new()
    {
        public XmlElementValueList_ComplexData<T> m_Data;
        /// <summary>
        /// The caller owns _Data and can read the loaded items from it afterwards.
        /// </summary>
        public CWebServerDataXml_ValueList_ComplexData(CDownloadTask _DownloadTask, XmlElementValueList_ComplexData<T> _Data ) : base(_DownloadTask)
        {
            m_Data = _Data;
        }

        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            base.UpdateRootComponents(Root, bSave, Version);
            Root.AddXmlElement(m_Data);
        }
    }


    /// <summary>
    /// Reply that carries access permissions in the element "Zugang".
    /// </summary>
    public class CWebServerDataXml_Zugangsrecht : CWebServerDataXml
    {
        public XmlElement_Zugangsrecht m_XmlZugangsrecht = new XmlElement_Zugangsrecht();

        public CWebServerDataXml_Zugangsrecht(CDownloadTask _DownloadTask) : base(_DownloadTask)
        {
        }

        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            base.UpdateRootComponents(Root,  bSave, Version);
            Root.AddXmlElement(m_XmlZugangsrecht);
        }
    }

}
