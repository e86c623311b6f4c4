/*
 * Places either a text label or, when m_IstGrafikElement is set, a photo-documentation element at
 * an x/y point in a polygon set. Copies go through the copy constructor, which takes the base
 * properties and copies the photo data via XML; CreateCopy(Src, Dest) also adds the copy to Dest's
 * text objects. Hit testing uses m_LastDrawRect, so an object is only hit once that outline has
 * been set. The same flag decides both the info text and which editing tab is added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObbeNex.Base;
using FenbeVan.DocView;
using FenbeVan.MehrfachesBearbeiten;
using FenbeVan.Pages;
using FenbeVan.XMLElement;

namespace FenbeVan.BasePolygon
{
    public class CTextObject : CBaseGrafikObject_XY
    {
        public string m_Text;
        public bool m_IstGrafikElement;
        public double m_WinkelInRadian; // nicht mehr drehen draus geworden
        public CRect2D_Int m_DrawRect;
        /// <summary>
        /// Outline from the last drawing; while it is null, PointInObject reports no hit.
        /// </summary>
        public CPolygon m_LastDrawRect;

        /// <summary>
        /// Chains to the main constructor, so a default object sits at the origin with empty text.
        /// </summary>
        public CTextObject()
            : this(0, 0, "")
        {
        }

        /// <summary>
        /// Created by the field initializer before any constructor body runs, so the copy
        /// constructor can fill it in place.
        /// </summary>
        public XmlElement_TextObject_FotoDoku m_FotoDoku = new XmlElement_TextObject_FotoDoku();

        public CTextObject(double _x, double _y, string _Text)
        {
            x = _x;
            y = _y;
            m_Text = _Text;
        }

        public CTextObject(CTextObject Other)
        {
            CopyEigenschaftenFrom(Other);

            x = Other.x;
            y = Other.y;
            m_Text = Other.m_Text;
            m_WinkelInRadian = Other.m_WinkelInRadian;
            m_FotoDoku.CopyFromViaXml(Other.m_FotoDoku, 1);
            m_IstGrafikElement = Other.m_IstGrafikElement;
        }

        public void Offset(double xIncr, double yIncr)
        {
            x += xIncr;
            y += yIncr;
        }

        public CTextObject CreateCopy()
        {
            return new CTextObject(this);
        }

        /// <summary>
        /// Src is not read here; only Dest receives the copy.
        /// </summary>
        public CTextObject CreateCopy(CPolygonSet Src, CPolygonSet Dest)
        {
            CTextObject pCopy = CreateCopy();
            Dest.TextObjects.Add(pCopy);

            return pCopy;
        }

        public override void AddInfo(StringBuilder sb, CPolygonSet Parent)
        {
            CVertex.AddNameUndKoord(sb, Name, x, y);

            if (m_IstGrafikElement)
            {
                // Sums the string lengths of every stored text, image and sound part as a rough
                // size; the Base64 parts count as text, so the result is larger than the decoded
                // bytes.
                long Groesse = 0;

                foreach (var pFotoDoku in m_FotoDoku.m_XmlSingleItemArray.GetList())
                {
                    Groesse += pFotoDoku.m_XmlSingleText.Value.Length;
                    Groesse += pFotoDoku.m_XmlFotoDirektBase64.Value.Length;
                    Groesse += pFotoDoku.m_XmlFotoDirektBase64Type.Value.Length;
                    Groesse += pFotoDoku.m_XmlSoundRecordFileBase64.Value.Length;
                    Groesse += pFotoDoku.m_XmlSoundRecordFileBase64Type.Value.Length;
                }

                sb.AppendText($"Foto-Doku ca {CFileHelper.GetFileSizeText(Groesse)}", "\n");
            }
        }

        public override bool PointInObject(double xKoord, double yKoord, double QuadratAbstand, CPolygonSet pPolygonSet)
        {
            if (m_LastDrawRect == null)
                return false;

            return CPolygon.PointInObject(m_LastDrawRect.Edges, xKoord, yKoord, QuadratAbstand, pPolygonSet);
        }

        public override CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab CreateMainBearbeitenTab(ObbeNex.Pages.CTabbedDialogBaseView Parent, CPolygonSet _PolygonSet)
        {
            return new CTabHeaderCtrlItem_BearbeitenTextObject_MainTab(Parent, this, _PolygonSet);
        }

        public override void AddBearbeitenTabs(CHerstellerDocCache HerstellerDocCache, ObbeNex.Pages.CTabbedDialogBaseView Parent, 
            CPolygonSet _PolygonSet, List<CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab> Array)
        {
            // Exactly one content tab, for photo documentation or for plain text, is added before
            // the tabs from the base class.
            if (m_IstGrafikElement)
                Array.Add(new CTabHeaderCtrlItem_BearbeiteFotoFoku(Parent, this, _PolygonSet));
            else
                Array.Add(new CTabHeaderCtrlItem_BearbeiteText(Parent, this, _PolygonSet));

            base.AddBearbeitenTabs(HerstellerDocCache, Parent, _PolygonSet, Array);
        }
    }
}
