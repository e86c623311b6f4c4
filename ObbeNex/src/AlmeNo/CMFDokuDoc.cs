/*
 * Photo-documentation document whose content is a list of single items stored under the root
 * element. OpenDocument records the full path of the opened file. Every later file lookup resolves
 * to that recorded path, whatever name is passed in.
 */
using Acr.IO;
using ObbeNex.AssistentBase;
using ObbeNex.DocView;
using ObbeNex.Pages;
using ObbeNex.XMLHelper;
using System;
using System.Threading.Tasks;

namespace ObbeNex.AlmeNo
{
    public class CMFDokuDoc : CDocument
    {
        private string m_FullPathName;
        public XmlElementValueList_ComplexData<XmlElement_ReSyncVonPC_FotoDoku_SingleItem> m_XmlSingleItemArray = new XmlElementValueList_ComplexData<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>("SIT");

        public CMFDokuDoc()
        {
            RootName = "IT";
        }
        public override CView CreateView()
        { return new CMFDokuView(this); }

        public override string GetProjektFilesBasePath()
        { return ""; }

        public override string GetProjektFilesExtension()
        { return "AlmeNo"; }
        public override string GetProjektTitle()
        { return "Foto-Doku"; }

        protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent()
        { return null; }

        /// <summary>
        /// The item list is added to the root for both loading and saving, so the same list is
        /// filled on load and written on save.
        /// </summary>
        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            Root.AddXmlElement(m_XmlSingleItemArray);
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
        }

        public IFile GetFile()
        {
            return FileSystem.Current.GetFile(m_FullPathName);
        }

        /// <summary>
        /// The filename argument is ignored; existence is checked for the file recorded by
        /// OpenDocument.
        /// </summary>
        public override bool FileExists(string _Filename)
        {
            var FileObj = GetFile();
            return (FileObj != null && FileObj.Exists);
        }

        public override IFile GetFile(string Filename)
        {
            return GetFile();
        }

        /// <summary>
        /// The path is stored before the base call, so GetFile already returns this file while the
        /// base opening runs.
        /// </summary>
        public override Task OpenDocument(PageBaseWithProgress Parent, IFile File)
        {
            m_FullPathName = File.FullName;
            return base.OpenDocument(Parent, File);
        }


    }
}
