/*
 * Holds the technical data that document types share: a pair of BV strings and a polygon set. Both
 * are registered as XML elements under "BV" and "PS", so they are loaded and saved with the
 * document. The new-document assistant fills the BV strings and a roof type fills the polygon set.
 * The polygon set is then read to decide whether the roof is flat, to get the ridge height and the
 * floor plan, and the BV strings or file name head an email body.
 */
using ObbeNex;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.AlmeNo;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;
using FenbeVan.Dachtypen;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenbeVan.DocView
{
    public abstract class CBaseDocument_TechData : CDocument
    {
        public CBV m_BV = new CBV("BV");

        public XmlElement_PolygonSet m_XmlElement_PolygonSet = new XmlElement_PolygonSet("PS");

        /// <summary>
        /// Forwards to the XML element, so replacing the set here also replaces what gets saved.
        /// </summary>
        public CPolygonSet m_PolygonSet
        {
            get { return m_XmlElement_PolygonSet.ps; }
            set { m_XmlElement_PolygonSet.ps = value; }
        }

        public CBaseDocument_TechData() : base()
        {
        }

        /// <summary>
        /// Registers both elements in the same way for loading and saving and for every version.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            this.AddXmlElement(m_BV);
            this.AddXmlElement(m_XmlElement_PolygonSet);
        }

        public override CSuccessResult InitDataFromNewAssistent_CanBlock(CAssistentMainPage_NewDocument _Assistent)
        {
            CSuccessResult tmp = base.InitDataFromNewAssistent_CanBlock(_Assistent);
            // If the base fails, its result is returned unchanged and the BV fields are not
            // copied.
            if(!CSuccessResult.Success(tmp))
            {
                return tmp;
            }
            m_BV.BV1 = _Assistent.m_PrjName.m_BV1;
            m_BV.BV2 = _Assistent.m_PrjName.m_BV2;
            return CSuccessResult.OK();
        }

        public virtual CAssistentSchritt_DachtypWahl.DachtypArt GetDachtypArt() { return CAssistentSchritt_DachtypWahl.DachtypArt.None; }

        /// <summary>
        /// True only for a non-empty set in which no polygon counts as a roof surface. A missing or
        /// empty set does not count as a flat roof.
        /// </summary>
        public virtual bool IstFlachdach()
        {
            if (m_PolygonSet == null)
            {
                return false;
            }
            if (m_PolygonSet.Polygone.Count == 0)
            {
                return false;
            }
            foreach(var p in m_PolygonSet.Polygone)
            {
                if (CEigenschaftenNamen.IstDachflaeche(p))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns the highest vertex z, never less than 0. For example, z values -1, 2.5 and 4
        /// give 4, while a set with only negative values or no set at all gives 0.
        /// </summary>
        public double GetRelativeFirstHoehe()
        {
            if (m_PolygonSet == null)
            {
                return 0;
            }
            double dRes = 0;
            foreach(CVertex vert in m_PolygonSet.Vertices)
            {
                dRes = Math.Max(dRes,vert.z);
            }
            return dRes;
        }

        public virtual CSuccessResult AddToPolygonSet(CPolygonSet ps, CBaseFlaechenTyp Dach)
        {
            CSuccessResult SR;
            Dach.Add(ps, out SR);
            return SR;
        }

        public virtual CSuccessResult SetDachTyp(CBaseFlaechenTyp Dach)
        {
            // The old set is discarded before the roof type is added, so the new set holds only
            // what this roof type adds.
            m_PolygonSet = new CPolygonSet();
            return AddToPolygonSet(m_PolygonSet, Dach);
        }

        
        public virtual CPolygonSet GetGrundrissPolygonSet()
        {
            return m_PolygonSet;
        }


        public void AppendEmailBody(StringBuilder sb)
        {
            string FilenameShort = CFileHelper.GetFilenameWithoutExtension(m_Filename);
            bool bHabeBV = !string.IsNullOrEmpty(m_BV.BV1) || !string.IsNullOrEmpty(m_BV.BV2);
            // Appends nothing when both BV strings and the file name are empty. When either BV
            // string is set, both BV strings are written and the file name is left out.
            if (!string.IsNullOrEmpty(FilenameShort) || bHabeBV)
            {
                CCommon.AppendText(sb, "Projekt:");
                if (bHabeBV)
                {
                    CCommon.AppendText(sb, m_BV.BV1);
                    CCommon.AppendText(sb, m_BV.BV2);
                }
                else
                {
                    CCommon.AppendText(sb, FilenameShort);
                }
            }
        }
        

    }
}
