/*
 * Draws a dimension for one edge: a line, optionally moved sideways, with the edge's length as a
 * label beside it. InitDrawingObjects rebuilds m_LastDrawEdge and m_LastDrawTextObject from m_Edge
 * on every call, and PointInObject tests hits against these cached objects, so hit testing follows
 * the last drawing and finds nothing before the first one. CopyEigenschaftenFrom copies offsets,
 * line width and arrows, while the constructors and CreateCopy set the edge and the texts
 * themselves.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Pages;
using FenbeVan.DocView;
using FenbeVan.Pages;
using System;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace FenbeVan.BasePolygon
{
    //------------------------------
    public class CBemassung : CBaseGrafikObject
    {
        public const double ZusatzAbstandFaktor = 1.4;

        public          int                               AbstandInFontHoehe;
        public          double                            AbstandInMeter;
        /// <summary>
        /// Built by InitDrawingObjects on newly created vertices, so shifting the drawn line never
        /// moves the measured edge.
        /// </summary>
        public          CEdge                             m_LastDrawEdge;
        public          CTextObject                       m_LastDrawTextObject;

        /// <summary>
        /// The measured edge; a copy made with the copy constructor refers to this same edge
        /// object.
        /// </summary>
        public          CEdge                             m_Edge;
        public          string                            ZusatzText               = "";
        /// <summary>
        /// When set, this text replaces the computed length text entirely, ZusatzText included.
        /// </summary>
        public          string                            m_FesterMassText;

        public          int                               Liniendicke;
        public          bool                              bDrawPfeilAmAnfang       = true;
        public          bool                              bDrawPfeilAmEnde         = true;


        //----------------------------
        public CBemassung()
        {
            m_Edge      = null;
        }

        //----------------------------
        public CBemassung(CEdge _Edge)
        {
            m_Edge = _Edge;
        }


        //----------------------------
        public CBemassung(CBemassung Other)
        {
            // The edge reference is shared, not duplicated; CopyEigenschaftenFrom then also copies
            // line width and the arrow flags.
            m_Edge                = Other.m_Edge;
            AbstandInFontHoehe    = Other.AbstandInFontHoehe;
            AbstandInMeter        = Other.AbstandInMeter;
            ZusatzText            = Other.ZusatzText;
            m_FesterMassText      = Other.m_FesterMassText;
            CopyEigenschaftenFrom(Other);
        }

        //----------------------------
        public virtual CBemassung NewBemassung()
        {
            return new CBemassung(this);
        }


        //----------------------------
        public override void CopyEigenschaftenFrom(CBaseGrafikObject _Other)
        {
            base.CopyEigenschaftenFrom(_Other);

            if (_Other is CBemassung)
            {
                CBemassung Other = (CBemassung)_Other;
                AbstandInFontHoehe  = Other.AbstandInFontHoehe;
                AbstandInMeter      = Other.AbstandInMeter;
                Liniendicke         = Other.Liniendicke;
                bDrawPfeilAmAnfang  = Other.bDrawPfeilAmAnfang;
                bDrawPfeilAmEnde    = Other.bDrawPfeilAmEnde;
            }
        }

        //----------------------------
        public virtual string GetLaengeAlsText()
        {
            // Otherwise ZusatzText comes before the edge length, which is formatted by
            // CCommon.FormatLocale with 2 and followed by " m"; this path needs m_Edge set.
            if (!string.IsNullOrEmpty(m_FesterMassText))
                return m_FesterMassText;

            return string.Format("{0}{1} m", ZusatzText, CCommon.FormatLocale(m_Edge.GetLaenge(), 2, true));
        }


        //-------------------------------------------------------------------------
        static double GetAngle(CVertex A, CVertex B)
        {
            // Moves the direction A−B to the origin and measures it against the x-axis unit vector
            // with CEdge.GetAngle; z is dropped.
            CVertex      u     = new CVertex(0,0,0);
            CVertex      v     = new CVertex(A.x-B.x,  A.y-B.y, 0);
            CVertex      vx    = new CVertex(1, 0, 0);
            CEdge        kante = new CEdge(u, v);
            CEdge        kantex= new CEdge(u, vx);

            return kante.GetAngle(kantex, out _);
        }


        //-------------------------------------------------------------------------
        public static double GetTextWinkelInRadian(CEdge e)
        {
            CVertex      A     = new CVertex(e.p1.x,  e.p1.y, 0);
            CVertex      B     = new CVertex(e.p2.x,  e.p2.y, 0);

            double Winkel = GetAngle(A, B);

            // After the swap, A is the endpoint with the larger y, so A−B never points downward.
            if (A.y < B.y)
            {
                //v tauschen
                double px = A.x;
                double py = A.y;

                A.x = B.x;
                A.y = B.y;

                B.x = px;
                B.y = py;

                Winkel = GetAngle(A, B);
            }


            // An angle above π/2 is turned by a half turn, e.g. 3π/4 becomes 7π/4.
            if (Winkel > System.Math.PI/2)
            {
                Winkel += System.Math.PI;
            }

            return Winkel;
        }


        //--------------------------------------------------------
        public  void InitDrawingObjects(bool bIstAusgabeDrehe90Grad, double AbstandInMeter, double FontSizeInMeter)
        {
            // Without an edge, a zero-length line and an empty text are still created, so drawing
            // and hit tests have objects to work with.
            if (m_Edge == null)
            {
                m_LastDrawEdge        = new CEdge(new CVertex(0, 0, 0), new CVertex(0, 0, 0));
                m_LastDrawTextObject  = new CTextObject();
                return;
            }


            // The parameter AbstandInMeter, not the field of the same name, sets the offset below.
            m_LastDrawEdge                   = new CEdge(new CVertex(m_Edge.p1), new CVertex(m_Edge.p2));
            m_LastDrawEdge._ForegroundColor  = _ForegroundColor;

            m_LastDrawEdge.bDrawPfeilAmAnfang= bDrawPfeilAmAnfang;
            m_LastDrawEdge.bDrawPfeilAmEnde  = bDrawPfeilAmEnde;

            double TXT_SENKRECHT = Math.PI/2;
            {
                CVertex      v1;
                CVertex      v2;

                //anpassen gemäß AbstandInMeter
                if (System.Math.Abs(AbstandInMeter) > 0.00001)
                {
                    // Offsets of 0.00001 or less keep the line on the edge; otherwise DrehePunkt2D
                    // moves each end, using the other end as reference, with opposite quarter-turn
                    // signs.
                    v1  = CVertex.DrehePunkt2D(m_LastDrawEdge.p1,  m_LastDrawEdge.p2,   AbstandInMeter,  -TXT_SENKRECHT);
                    v2  = CVertex.DrehePunkt2D(m_LastDrawEdge.p2,  m_LastDrawEdge.p1,   AbstandInMeter,   TXT_SENKRECHT);

                    m_LastDrawEdge.p1.CopyKoordinaten(v1);
                    m_LastDrawEdge.p2.CopyKoordinaten(v2);
                }
            }


            // The label sits 0.7 font heights from the line, e.g. 0.14 for a font of 0.2. The side
            // flips when p1 lies beyond p2 in x or y (CCompare with tolerance 0.1), and flips
            // again for output rotated by 90 degrees, so both flips together cancel.
            double    Dist2 = 0.7 * FontSizeInMeter;

            if ((CCompare.Compare(m_Edge.p1.x, m_Edge.p2.x, 0.1) > 0) || (CCompare.Compare(m_Edge.p1.y, m_Edge.p2.y, 0.1) > 0))
                Dist2 = -Dist2;

            if (bIstAusgabeDrehe90Grad)
                Dist2 = -Dist2;
            {
                CVertex    v1b = CVertex.DrehePunkt2D(m_LastDrawEdge.p1, m_LastDrawEdge.p2, Dist2, -TXT_SENKRECHT);
                CVertex    v2b = CVertex.DrehePunkt2D(m_LastDrawEdge.p2, m_LastDrawEdge.p1, Dist2, +TXT_SENKRECHT);

                CEdge      EdgeTextZentriert = new CEdge(v1b, v2b);




                double TextX, TextY;
                
                // The label is centred on the drawn line shifted by Dist2 and takes the drawn
                // line's angle.
                EdgeTextZentriert.GetCenter(out TextX, out TextY);


                m_LastDrawTextObject                = new CTextObject(TextX, TextY, GetLaengeAlsText());
                m_LastDrawTextObject.m_WinkelInRadian = GetTextWinkelInRadian(m_LastDrawEdge);


                // Both drawn parts take over the dimension's selection state, so they are
                // highlighted together.
                m_LastDrawTextObject.m_bSelected    = m_LastDrawEdge.m_bSelected
                    = m_bSelected;
            }
        }

        //--------------------------------------------------
        public CBemassung CreateCopy(CPolygonSet Src, CPolygonSet Dest)
        {
            CBemassung pNew = new CBemassung();
            pNew.CopyEigenschaftenFrom(this);
            pNew.ZusatzText       = ZusatzText;
            pNew.m_FesterMassText = m_FesterMassText;
            Dest.Bemassung.Add(pNew);

            // Index mapping requires Dest.Edges to mirror Src.Edges in order; an edge missing from
            // Src gets a standalone copy with new vertices that is not added to Dest.Edges.
            int Index = Src.Edges.IndexOf(m_Edge);

            if (Index >= 0)
                pNew.m_Edge = Dest.Edges[Index];
            else
            {
                pNew.m_Edge = new CEdge(m_Edge.p1.CreateCopy(), m_Edge.p2.CreateCopy());
                pNew.m_Edge.CopyEigenschaftenFrom(m_Edge);
            }

            return pNew;
        }

        //-----------------------------------------
        public override void AddInfo(StringBuilder sb, CPolygonSet Parent)
        {
            // The base is not called, so no name or material lines are written; Dist is appended
            // only when the formatted offset does not read "0".
            StringBuilder Liste = new StringBuilder();
            Liste.Append("Bem");
            CCommon.AppendText(Liste, m_Edge.Name, " ");

            CEdge.AddNameUndLaenge(sb, Liste.ToString(), m_Edge.GetLaenge());
            
            string TextWert = CCommon.FormatLocale_OhneNullenAmEnde(AbstandInMeter, 2, true);
            if (TextWert != "0")
                CCommon.AppendText(sb, string.Format("Dist = {0}", TextWert), " ");
        }


        //--------------------------------------------------------------
        public override CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab CreateMainBearbeitenTab(
                CTabbedDialogBaseView         Parent, 
                CPolygonSet                _PolygonSet)
        {
            return new CTabHeaderCtrlItem_BearbeitenBemassung_MainTab(
                Parent, 
                this, 
                _PolygonSet);
        }



        //-------------------------------------------------------------------------
        public override bool PointInObject(double xKoord, double yKoord, double QuadratAbstand, CPolygonSet pPolygonSet)
        {
            // Both are null before the first InitDrawingObjects call, so the result is false then.
            if (m_LastDrawEdge != null)
            {
                if (m_LastDrawEdge.PointInObject(xKoord, yKoord, QuadratAbstand, pPolygonSet))
                    return true;
            }

            if (m_LastDrawTextObject != null)
            {
                if (m_LastDrawTextObject.PointInObject(xKoord, yKoord, QuadratAbstand, pPolygonSet))
                    return true;
            }

            return false;
        }

        //-------------------------------------------------------------------------
        public static string FormatNewName(int ArrayCount)
        {
            // Names follow the count, e.g. 3 existing dimensions give "B4".
            return $"B{ArrayCount + 1}";
        }
    }
}
