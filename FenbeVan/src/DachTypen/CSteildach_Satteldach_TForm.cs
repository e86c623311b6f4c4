/*
 * Reuses the gable roof on an eight-edge T-shaped outline and overrides only the edge
 * classification. Edges 0, 2, 3, 5 and 6 become eaves and edges 1, 4 and 7 gables, ignoring
 * m_bTraufeIstOben. Because the outline has eight edges, the inherited eaves-side wizard returns
 * null.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;
using SkiaSharp;
using System.Collections.Generic;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Satteldach_TForm: CSteildach_Satteldach
	{
	public CSteildach_Satteldach_TForm()
		{
		SetGrundrissPunkte_TForm();
		m_Name+=" T-Form";
		m_PictID="steildach_satteldach_tform.png";
		}

	protected override void InitOrtgangTraufe(CPolygon pPolygon)
		{
		List<CEdge> Edges=pPolygon.Edges;
		CObject.ASSERT(Edges.Count==8);

		pEdgeArrayTraufe=new List<CEdge>();
		pEdgeArrayOrtgang=new List<CEdge>();

		pEdgeArrayTraufe.Add(Edges[0]);
		pEdgeArrayTraufe.Add(Edges[2]);
		pEdgeArrayTraufe.Add(Edges[3]);
		pEdgeArrayTraufe.Add(Edges[5]);
		pEdgeArrayTraufe.Add(Edges[6]);

		pEdgeArrayOrtgang.Add(Edges[1]);
		pEdgeArrayOrtgang.Add(Edges[4]);
		pEdgeArrayOrtgang.Add(Edges[7]);
		}
	}
}
