/*
 * Base for objects kept as one XML document. Loading reads a stream and checks the root element,
 * then reads the root attributes, MainVersion first. It then lets the subclass check that version
 * and reads the children with it. Saving builds a new document, writes attributes and children
 * with the save version, and writes the result to a stream. Subclasses supply storage by
 * overriding OpenStreamForRead, OpenTmpStreamForWrite, DoneSaveTo and GetFile, which do nothing
 * here. The Now methods work synchronously and record the filename in m_Filename; OnOpenDocument
 * and OnSaveDocument run them on the thread pool.
 */
using System;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.IO;
using Acr.IO;
using ObbeNex.Base;
using ObbeNex.XMLHelper;

namespace ObbeNex.DocView
{
    public abstract class XmlLoadAndSave : XmlElementComplexData
    {
        public string m_Filename = "";

        /// <summary>
        /// m_CurrentVersionXmlForSave is written as MainVersion on save.
        /// m_CurrentVersionXmlFromFile is overwritten by the MainVersion read from a file and
        /// passed to the children when reading.
        /// </summary>
        protected int m_CurrentVersionXmlForSave = 1;
        protected int m_CurrentVersionXmlFromFile = 1;

        protected string RootName = "Root";
        public XmlLoadAndSave(string _Name) : base(_Name)
        {
        }

        public virtual Stream OpenStreamForRead(string _Filename)
        {
            return null;
        }
        /// <summary>
        /// Content goes to TmpFile first, and DoneSaveTo is called with it only after a successful
        /// write.
        /// </summary>
        protected virtual Stream OpenTmpStreamForWrite(string _Filename, out IFile TmpFile)
        {
            TmpFile = null;
            return null;
        }

        protected virtual void DoneSaveTo(string _Filename, IFile TmpFile)
        {
        }

        /// <summary>
        /// Returning null here turns off the empty-file checks in OnOpenDocumentNow.
        /// </summary>
        public virtual IFile GetFile(string Filename)
        {
            return null;
        }

        public virtual CSuccessResult CheckCurrentVersionXmlFromFile()
        {
            return CSuccessResult.OK();
        }

        public virtual CSuccessResult ReadFromStream(Stream stream)
        {
            CSuccessResult Result = null;
            try
            {
                var doc = XDocument.Load(stream);
                XmlElementRoot Root = new XmlElementRoot(this, RootName);
                XElement XRootElement;
                Result = Root.Init(doc, out XRootElement);
                if (CSuccessResult.Success(Result))
                {
                    // ReadAttributes must come first, because it sets m_CurrentVersionXmlFromFile,
                    // which the version check and ReadFrom then use.
                    ReadAttributes(XRootElement);
                    Result = CheckCurrentVersionXmlFromFile();
                    if (CSuccessResult.Success(Result))
                        Result = Root.ReadFrom(m_CurrentVersionXmlFromFile, XRootElement);
                }
            }
            catch (Exception e)
            {
                // Any exception, including malformed XML, becomes an error result instead of
                // propagating.
                Result = CSuccessResult.Fehler("Öffnen fehlgeschlagen:\n" + e.Message);
            }

            return Result;
        }
        public virtual CSuccessResult OnOpenDocumentNow(string _Filename)
        {
            // The filename is recorded before opening, so it changes even when the open fails.
            m_Filename = _Filename;
            CSuccessResult Result = null;
            try
            {
                using (Stream stream = OpenStreamForRead(_Filename))
                {
                    Result = ReadFromStream(stream);
                    if (!CSuccessResult.Success(Result))
                    {
                        var F = GetFile(_Filename);
                        // An existing zero-byte file counts as success: a file of length 0 fails
                        // to parse, yet OK is returned and the object keeps its current data.
                        if (F != null && F.Exists && F.Length == 0)
                            return CSuccessResult.OK();
                    }
                }
            }
            catch (Exception EStream)
            {
                // The same empty-file rule applies when opening the stream itself throws.
                var F = GetFile(_Filename);
                if (F != null && F.Exists && F.Length == 0)
                    return CSuccessResult.OK();
                return CSuccessResult.Fehler("Öffnen fehlgeschlagen:\n" + EStream.Message);
            }
            return Result;
        }

        public virtual async Task<CSuccessResult> OnOpenDocument(string _Filename)
        {
            // Runs the synchronous open on a thread-pool thread so the caller is not blocked.
            return await Task.Run(() =>
            {
                return OnOpenDocumentNow(_Filename);
            });
        }

        protected virtual void WriteAttributes(XElement Root)
        {
            Root.Add(new XAttribute("MainVersion", m_CurrentVersionXmlForSave));
        }

        public virtual void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            Root.AddXmlElement(this);
        }

        /// <summary>
        /// A missing or empty attribute and a non-numeric value give different messages, e.g. "abc"
        /// yields "ist keine Zahl". On failure Value is 0, as TryParse leaves it.
        /// </summary>
        protected static CSuccessResult ReadAttribute_Int(XElement Root, string Name, out int Value)
        {
            string ValueString = (string)Root.Attribute(Name);
            if (!int.TryParse(ValueString, out Value))
            {
                if (string.IsNullOrEmpty(ValueString))
                    return CSuccessResult.Fehler($"Attribut {Name} nicht vorhanden");
                return CSuccessResult.Fehler($"Attributwert {Name}={ValueString} ist keine Zahl");
            }
            return CSuccessResult.OK();

        }
        protected static CSuccessResult ReadAttribute_String(XElement Root, string Name, out string Value)
        {
            // A missing attribute reads as an empty string, so this never fails.
            Value = (string)Root.Attribute(Name);
            if (Value == null)
                Value = "";
            return CSuccessResult.OK();
        }
        protected virtual CSuccessResult ReadAttributes(XElement Root)
        {
            CSuccessResult R;
            R = ReadAttribute_Int(Root, "MainVersion", out m_CurrentVersionXmlFromFile);
            if (!CSuccessResult.Success(R))
                return R;

            return CSuccessResult.OK();
        }

        public virtual async Task<CSuccessResult> OnSaveDocument()
        {
            return await OnSaveDocument(m_Filename);
        }

        public CSuccessResult OnSaveDocumentNow(Stream stream)
        {
            // Locking on the object keeps two saves of the same instance from building and writing
            // documents at once.
            lock (this)
            {
                CSuccessResult Result;
                try
                {
                    XmlElementRoot Root = new XmlElementRoot(this, RootName);
                    var doc = new XDocument();
                    XElement RootXElement = new XElement(Root.m_XmlElementName);
                    doc.Add(RootXElement);
                    WriteAttributes(RootXElement);
                    Result = Root.WriteChildren(m_CurrentVersionXmlForSave, RootXElement, false);
                    // The document is written only if all children were written successfully, so a
                    // failed write leaves the stream untouched.
                    if (CSuccessResult.Success(Result))
                    {
                        doc.Save(stream);
                        stream.Flush();
                    }
                }
                catch (Exception e)
                {
                    Result = CSuccessResult.Fehler("Speichern fehlgeschlagen:", e);
                }
                return Result;
            }
        }

        public virtual CSuccessResult OnSaveDocumentNow(string _Filename)
        {
            m_Filename = _Filename;
            CSuccessResult Result = null;
            try
            {
                using (Stream stream = OpenTmpStreamForWrite(_Filename, out var TmpFile))
                {
                    Result = OnSaveDocumentNow(stream);
                    if (CSuccessResult.Success(Result))
                    {
                        // The stream is closed before DoneSaveTo, so the temp file is complete
                        // when it is handed over; the using block disposes it again afterwards.
                        stream.Dispose();
                        DoneSaveTo(_Filename, TmpFile);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from opening the temp stream, writing, or DoneSaveTo become an error
                // result.
                return CSuccessResult.Fehler("Speichern fehlgeschlagen:", e);
            }
            return Result;
        }

        public virtual async Task<CSuccessResult> OnSaveDocument(string _Filename)
        {
            return await Task.Run(() =>
            {
                return OnSaveDocumentNow(_Filename);
            });
        }
    }
}
