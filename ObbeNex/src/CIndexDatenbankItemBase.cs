/*
 * Defines an index entry stored as XML with a file name, last-write time and size, used to tell
 * whether a file still matches what was indexed; subclasses add their own fields through a hook.
 */
using System;
using ObbeNex.XMLHelper;

namespace ObbeNex
{
    public abstract class CIndexDatenbankItemBase : XmlElementComplexData
    {
        /// <summary>
        /// Internal so the array class can use it as the element name for every item.
        /// </summary>
        internal const string XMLName_IndexdatenbankItem = "IDX";
        const string XMLName_IndexdatenbankItem_Filename = "FN";
        const string XMLName_IndexdatenbankItem_Filesize = "FS";
        const string XMLName_IndexdatenbankItem_LastModified = "LM";


        public XmlElementDataValueString m_XmlFilename = new XmlElementDataValueString(XMLName_IndexdatenbankItem_Filename);
        public XmlElementDataValueZeitstempel m_XmlLastModified = new XmlElementDataValueZeitstempel(XMLName_IndexdatenbankItem_LastModified);
        public XmlElementDataValueLong m_XmlFileSize = new XmlElementDataValueLong(XMLName_IndexdatenbankItem_Filesize, 0);

        public CIndexDatenbankItemBase() : base("")
        {
        }

        /// <summary>
        /// Leaves the file name untouched, for entries whose name is already set.
        /// </summary>
        internal void InitAllButNameFrom(Acr.IO.IFile File)
        {
            m_XmlLastModified.Value = File.LastWriteTime;
            m_XmlFileSize.Value = File.Length;
        }

        internal void InitFrom(Acr.IO.IFile File)
        {
            m_XmlFilename.Value = File.Name;
            InitAllButNameFrom(File);
        }

        /// <summary>
        /// The three base fields are registered before the subclass hook adds its own fields.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlFilename);
            AddXmlElement(m_XmlLastModified);
            AddXmlElement(m_XmlFileSize);

            UpdateComponentsForLoadOrSave_IndexDBItem(bSave, Version);
        }

        protected abstract void UpdateComponentsForLoadOrSave_IndexDBItem(bool bSave, int Version);

        /// <summary>
        /// A null file never matches. Times may differ by up to 2000 ms either way, e.g. stored
        /// 10:00:00.000 and file 10:00:01.500 differ by 1500 ms and pass; the size must then match
        /// exactly.
        /// </summary>
        internal bool MatchFileDateTimeSize(Acr.IO.IFile File)
        {
            if (File == null)
                return false;
            var DBDate = m_XmlLastModified.Value;
            var FileDate = File.LastWriteTime;
            if (Math.Abs((FileDate - DBDate).TotalMilliseconds) > 2000)
            {
                return false;
            }
            if (m_XmlFileSize.Value != File.Length)
            {
                return false;
            }
            return true;
        }
    }
}
