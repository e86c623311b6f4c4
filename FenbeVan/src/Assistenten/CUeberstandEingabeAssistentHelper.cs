/*
 * Base for overhang value inputs, in metres from 0 to 9.99, with 0 offered as "ohne". Its preview
 * first blanks every existing polygon fill. It then asks the delegate for the overhang edges,
 * draws them, and marks each with a light blue band and an "Überstand" label at its midpoint.
 */
using System;
using System.Collections.Generic;
using FenbeVan.BasePolygon;
using Xamarin.Forms;
using FenbeVan.DachTypen;

namespace FenbeVan.Assistenten
{
    public abstract class CUeberstandEingabeAssistentHelper : CValueEingabeAssistentHelper
    {
        public delegate void T_GetUeberstandEdges(List<CEdge> Edges);

        T_GetUeberstandEdges m_GetUeberstandEdges;

        public CUeberstandEingabeAssistentHelper(string _Name, T_GetUeberstandEdges _GetUeberstandEdges, T_SetValue _SetValue, T_GetValue _GetValue) :
            base("Überstand", _Name, "m", 0, 9.99, _SetValue, _GetValue, null)
        {
            SetSupportLochText("ohne", 0);
            m_GetUeberstandEdges = _GetUeberstandEdges;
        }

        public override void UpdateVorschau(CPolygonSet PolygonSet)
        {
            // Hintergrund mit Polygone löschen
            foreach(CPolygon p in PolygonSet.Polygone)
                p.Style = ObbeNex.Base.T_HatchStyle.Void;
            
            List<CEdge> Edges = new List<CEdge>();
            // The delegate fills the passed list; the same edges are drawn and also reused as the
            // first side of each band.
            m_GetUeberstandEdges(Edges);

            PolygonSet.Edges.AddRange(Edges);

            // Schraffur markieren

            foreach(var e in Edges)
            {
                // The two extra corners come from CVertex.DrehePunkt2D with opposite quarter-turn
                // angles. The band then closes e.p1, e.p2, pRight, pLeft in that order.
                var pLeft = CVertex.DrehePunkt2D(e.p1, e.p2, 0.5, -Math.PI/2);
                var pRight = CVertex.DrehePunkt2D(e.p2, e.p1, 0.5, Math.PI/2);

                var pPoly = new CPolygon();
                pPoly.Style = ObbeNex.Base.T_HatchStyle.Solid;
                pPoly._ForegroundColor = Xamarin.Forms.Color.LightBlue;
                PolygonSet.Polygone.Add(pPoly);

                pPoly.Edges.Add(e);
                pPoly.Edges.Add(new CEdge(e.p2, pRight));
                pPoly.Edges.Add(new CEdge(pRight, pLeft));
                pPoly.Edges.Add(new CEdge(pLeft, e.p1));

                var pPoint = e.GetPointOnEdge(0.5);
                CTextObject pText = new CTextObject(pPoint.x, pPoint.y, "Überstand");
                PolygonSet.TextObjects.Add(pText);
            }
        }
    }
}
