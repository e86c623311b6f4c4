/*
 * Builds polygons into an existing CPolygonSet one at a time. StartPolygon opens a polygon and
 * adds it to the set at once, ZeichneLinie adds edges to the set and to the open polygon, and
 * EndePolygon closes the outline and releases the polygon. Lines whose end points coincide within
 * 1e-05 share one vertex, but only among vertices added after the helper was created. Only one
 * polygon can be open, so calls must come in the order StartPolygon, ZeichneLinie as often as
 * needed, then EndePolygon.
 */
using ObbeNex;
using ObbeNex.Base;
using System;
using Xamarin.Forms;

namespace FenbeVan.BasePolygon
{
    public class CPolygonSetBuildHelper
    {
        CPolygonSet pPolygonSet;
        CPolygon pPolygon = null;
        int MindestIndexVertex;
        public CPolygonSetBuildHelper(CPolygonSet _pPolygonSet)
        {
            pPolygonSet = _pPolygonSet;
            this.MindestIndexVertex = pPolygonSet.Vertices.Count;
        }

        /// <summary>
        /// If a polygon is still open, this asserts and returns null, leaving that polygon open.
        /// </summary>
        public CPolygon StartPolygon(String Bezeichnung)
        {
            if (this.pPolygon != null)
            {
                // Bisheriges Polygon steht noch immer auf wait
                CObject.ASSERT(false);
                return null;
            }
            else
            {
                this.pPolygon = new CPolygon();
                this.pPolygon.Name = Bezeichnung;
                this.pPolygonSet.Polygone.Add(this.pPolygon);
                return this.pPolygon;
            }
        }

        /// <summary>
        /// Prüfen ob unser Vertex in der Liste der PolygonSet schon vorhanden ist.
        /// </summary>
        /// <param name="v"></param>
        private CVertex AddVertex(CVertex v)
        {
            // Searches newest first and stops at MindestIndexVertex, so vertices that existed
            // before this helper was created are never reused.
            for (int i = pPolygonSet.Vertices.Count - 1; i >= MindestIndexVertex; i--)
            {
                var pVertex = pPolygonSet.Vertices[i];
                if (v.IstGleich(pVertex, 1e-05))
                {
                    // Wir haben ihn schon.
                    return pVertex;
                }
            }
            // Wir brauchen einen neuen.
            {
                var pVertex = new CVertex(v);
                pPolygonSet.Vertices.Add(pVertex);
                return pVertex;
            }
        }

        public void SetPolygonColor(T_HatchStyle Style, Color Clr)
        {
            if (this.pPolygon == null)
            {
                CObject.ASSERT(false);
                return;
            }

            this.pPolygon._ForegroundColor = Clr;
            this.pPolygon.Style = Style;
        }


        public CEdge ZeichneLinie(double X1 , double Y1 , double X2 ,double Y2)
        {
            // Die Vertices holen
            var v1 = AddVertex(new CVertex(X1, Y1, 0));
            var v2 = AddVertex(new CVertex(X2, Y2, 0));

            var pNew = new CEdge(v1, v2);
            this.pPolygonSet.Edges.Add(pNew);

            // Without an open polygon, the line goes only into the set's edges.
            if (pPolygon != null)
            {
                this.pPolygon.Edges.Add(pNew);
            }
            return pNew;
        }

        public void EndePolygon()
        {
            if (this.pPolygon == null)
            {
                CObject.ASSERT(false);
                return;
            }

            if (this.pPolygon.Edges.Count < 2)
            {
                CObject.ASSERT(false);
                return;
            }

            // The closing edge runs from the end of the last line to the start of the first.
            // Example: lines (0,0)-(1,0) and (1,0)-(1,1) add the edge (1,1)-(0,0); the reference
            // test works because AddVertex reuses matching vertices.
            var pLast = this.pPolygon.Edges[this.pPolygon.Edges.Count - 1];
            var pFirst = this.pPolygon.Edges[0];

            var v1 = pLast.Vertices[1];
            var v2 = pFirst.Vertices[0];

            // Letztes Polygon schließen
            if (v1 != v2)
            {
                var Neu = new CEdge(v1, v2);
                this.pPolygon.Edges.Add(Neu);

                
                this.pPolygonSet.Edges.Add(Neu);
            }
            this.pPolygon = null;
        }
        public void EinfuegenText(double x, double y, String Text, Color Clr)
        {
            var pTextobjekt = new CTextObject(x, y, Text);
            pTextobjekt._ForegroundColor = Clr;
            this.pPolygonSet.TextObjects.Add(pTextobjekt);
        }
    }
}
