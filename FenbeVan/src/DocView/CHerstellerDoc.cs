/*
 * Stores one manufacturer library as a document with the extension "XELEM" under the folder
 * "Elemente", and keeps a list of such libraries sorted. A library counts as predefined when its
 * name matches one of eight reserved names, ignoring case. The cache orders entries by that flag
 * and then by name, and inserts each one at its binary-search position so the list stays sorted.
 * Lade reads library files from the document folder unless the connection type is Native, then
 * falls back to the libraries embedded as resources if nothing was loaded or failed. Files that
 * fail to load are kept in m_NotLoaded instead of the sorted list.
 */
using System;
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.DocView;
using FenbeVan.Pages;
using System.Reflection;

using SkiaSharp.Views.Forms;
using ObbeNex.Controls;
using SkiaSharp;
using ObbeNex.Gestures;
using FenbeVan.XMLElement;
using ObbeNex.XMLHelper;
using WebServerBase.Zugangsdaten;
using Acr.IO;
using ObbeNex.AssistentBase;
using System.Collections.Generic;

namespace FenbeVan.DocView
{
    public class CHerstellerDoc : CDocument
    {
        /// <summary>
        /// Reserved library names; IstVordefiniert compares against them and the cache sorts on
        /// that result.
        /// </summary>
        public static string STANDARDFLAECHEN_HERSTELLER = "Standardflächen";
        public static string MASSENZUORDNUNGEN_HERSTELLER = "Massenzuordnungen";
        public static string BAUPHYSIK_HERSTELLER = "Bauphysik";
        public static string AUSMITTLUNG_HERSTELLER = "Ausmittlung";
        public static string GEFAELLEDAEMMUNG_HERSTELLER = "Gefälledämmung";
        public static string WINDSOG_HERSTELLER = "Windsog";
        public static string DRAIN_HERSTELLER = "Drain";
        public static string SOLAR_HERSTELLER = "Solar";

        public const string m_Extension = "XELEM";
        public const string m_BasePath = "Elemente";

        public string m_FName;
        public XMLElementHerstellerItem m_Daten = new XMLElementHerstellerItem();

        public CHerstellerDoc() : base()
        {
        }

        /// <summary>
        /// Returns null, so this document type offers no view.
        /// </summary>
        public override CView CreateView()
        {
            return null;
        }
        public override string GetProjektFilesBasePath()
        {
            return m_BasePath;
        }
        public override string GetProjektFilesExtension()
        {
            return m_Extension;
        }
        public override string GetProjektTitle()
        {
            return m_BasePath; ;
        }
        protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent()
        {
            return null;
        }
        /// <summary>
        /// The same element is registered for load and save whatever the version, so the whole file
        /// is held in m_Daten.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_Daten);
        }

        /// <summary>
        /// An empty or null name is never predefined; otherwise the name must equal one of the
        /// eight reserved names, ignoring case.
        /// </summary>
        public bool IstVordefiniert()
        {
            if (string.IsNullOrEmpty(m_FName))
                return false;
            if (CCompare.CompareNoCase(m_FName, AUSMITTLUNG_HERSTELLER) == 0)
                return true;
            if (CCompare.CompareNoCase(m_FName, BAUPHYSIK_HERSTELLER) == 0)
                return true;
            if (CCompare.CompareNoCase(m_FName, DRAIN_HERSTELLER) == 0)
                return true;
            if (CCompare.CompareNoCase(m_FName, GEFAELLEDAEMMUNG_HERSTELLER) == 0)
                return true;
            if (CCompare.CompareNoCase(m_FName, STANDARDFLAECHEN_HERSTELLER) == 0)
                return true;
            if (CCompare.CompareNoCase(m_FName, MASSENZUORDNUNGEN_HERSTELLER) == 0)
                return true;
            if (CCompare.CompareNoCase(m_FName, WINDSOG_HERSTELLER) == 0)
                return true;
            if (CCompare.CompareNoCase(m_FName, SOLAR_HERSTELLER) == 0)
                return true;
            return false;
        }
    }

    /// <summary>
    /// BinarySearch only works while the list stays sorted by m_Compare_DocName, so entries must be
    /// added through InsertDoc.
    /// </summary>
    public class CHerstellerDocCache : List<CHerstellerDoc>
    {
        /// <summary>
        /// Libraries whose reading failed, kept with their file name and not sorted.
        /// </summary>
        public List<CHerstellerDoc> m_NotLoaded = new List<CHerstellerDoc>();

        /// <summary>
        /// Becomes true once at least one library has been loaded from the embedded resources.
        /// </summary>
        public bool m_bIsInternalFromResource = false;

        private class CCompare_DocName : IComparer<CHerstellerDoc>
        {
            public int Compare(CHerstellerDoc x, CHerstellerDoc y)
            {
                // The flag comparison is negated, reversing the order CCompare.Compare gives for
                // the flag; entries with the same flag are then ordered by name ignoring case.
                int a = CCompare.Compare(x.IstVordefiniert(), y.IstVordefiniert());
                if (a != 0)
                    return -a;
                a = CCompare.CompareNoCase(x.m_FName, y.m_FName);
                if (a != 0)
                    return a;
                return 0;
            }
        }

        static CCompare_DocName _Compare_DocName;
        static CCompare_DocName m_Compare_DocName { get { if(_Compare_DocName == null) { _Compare_DocName = new CCompare_DocName(); } return _Compare_DocName; } }

        /// <summary>
        /// A negative result is the complement of the insertion point, so ~p is the index that
        /// keeps the list sorted; a name already present is inserted at the found index next to it.
        /// </summary>
        void InsertDoc(CHerstellerDoc Doc)
        {
            var p = BinarySearch(Doc, m_Compare_DocName);
            if (p < 0)
                p = ~p;
            Insert(p, Doc);
        }
        /// <summary>
        /// Adds the libraries embedded as resources under "FenbeVan.Elementebibliothek.", skipping
        /// any whose name is already in the list.
        /// </summary>
        void DefaultElementeAusRessourcenHinzufuegen()
        {
            string sBasePath = "FenbeVan.Elementebibliothek" + ".";
            var assembly = this.GetType().GetTypeInfo().Assembly;
            foreach (string sResourceName in assembly.GetManifestResourceNames())
            {
                if (sResourceName.StartsWith(sBasePath))
                {
                    // For "FenbeVan.Elementebibliothek.Drain.xelem" this strips the prefix and
                    // extension, leaving "Drain".
                    string sResource = CFileHelper.GetFilenameWithoutExtension(sResourceName.Remove(0, sBasePath.Length));
                    CHerstellerDoc doc = new CHerstellerDoc();
                    doc.m_Filename = "Res://" + sResource + ".xelem";
                    doc.m_FName = sResource;
                    // The name is set before the search because the comparer uses only m_FName and
                    // the flag derived from it.
                    bool bBenautzt = BinarySearch(doc, m_Compare_DocName) >= 0;
                    if(!bBenautzt)
                    {
                        using (var stream = assembly.GetManifestResourceStream(sResourceName))
                        {
                            if (stream != null && doc.ReadFromStream(stream).Success())
                            {
                                InsertDoc(doc);
                                m_bIsInternalFromResource = true;
                                bBenautzt = true;
                            }
                        }
                        // A missing stream or a failed read puts the resource into m_NotLoaded.
                        if (!bBenautzt)
                            m_NotLoaded.Add(doc);
                    }
                }
            }
        }
        public void Lade()
        {
            // With a Native connection the folder is not read and only the resource fallback below
            // can fill the list.
            if (CZugangsdaten.Current.m_VerbindungsTyp != WebServerBase.Zugangsdaten.T_VerbindungsTyp.Native)
            {
                CHerstellerDoc a = new CHerstellerDoc();
                var b = a.GetDocumentFolder().GetFilesAsync();
                // Blocks the caller until the file list is available.
                b.Wait();

                foreach (var Cur in b.Result)
                {
                    // Keeps only files whose extension equals ".XELEM", ignoring case.
                    if (CCompare.CompareNoCase(Cur.Extension, "." + a.GetProjektFilesExtension()) == 0)
                    {
                        CHerstellerDoc doc = new CHerstellerDoc();
                        // The name is set before opening, since InsertDoc sorts by it.
                        doc.m_FName = CFileHelper.GetFilenameWithoutExtension(Cur.Name);
                        if (doc.OnOpenDocumentNow(Cur.Name).Success())
                            InsertDoc(doc);
                        else
                        {
                            doc.m_Filename = Cur.Name;
                            m_NotLoaded.Add(doc);
                        }
                    }
                }
            }
            // Resources are added only when the folder gave neither a loaded nor a failed library.
            if (m_NotLoaded.Count == 0 && Count == 0)
                DefaultElementeAusRessourcenHinzufuegen();
        }
    }
}
