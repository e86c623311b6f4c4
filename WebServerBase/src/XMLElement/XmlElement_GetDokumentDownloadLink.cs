/*
 * Holds a server reply for a document download (URL, last modification time, file length) and
 * decides whether a local copy can be used instead of downloading again.
 */
using Acr.IO;
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using System;

namespace WebServerBase.XMLElement
{
    public class XmlElement_GetDokumentDownloadLink : XmlElementComplexData
    {
        public XmlElementDataValueString m_XmlDownloadURL = new XmlElementDataValueString("URL");
        public XmlElementDataValueZeitstempel m_XmlLastModifiedTime = new XmlElementDataValueZeitstempel("LMT");
        public XmlElementDataValueInteger m_XmlFileLength = new XmlElementDataValueInteger("FL", 0);

        public XmlElement_GetDokumentDownloadLink()
            : base("Result")
        {
        }


        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlDownloadURL);
            AddXmlElement(m_XmlLastModifiedTime);
            AddXmlElement(m_XmlFileLength);

        }

        /// <summary>
        /// False when the file is missing, its length differs, or the server time is newer than the
        /// local write time; otherwise true.
        /// </summary>
        public bool LokalFileIsUpToDate(IFile LokalFile)
        {
            if (!LokalFile.Exists)
                return false;
            // Compares the server length with the local length using the 0.001 tolerance argument;
            // any non-zero result means the sizes differ.
            if (CCompare.Compare(m_XmlFileLength.Value, LokalFile.Length, 0.001) != 0)
                return false;

            // Example: server time 10:05 and local write time 10:00 give a positive result, so the
            // local copy counts as stale.
            if (CCompare.Compare(m_XmlLastModifiedTime.Value, LokalFile.LastWriteTime) > 0)
                return false;

            return true;
        }
    }
}
