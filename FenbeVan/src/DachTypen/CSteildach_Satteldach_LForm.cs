/*
 * Reuses the gable roof on a six-edge L-shaped outline and overrides only the edge classification.
 * Edges 1, 2, 4 and 5 become eaves and edges 0 and 3 gables, regardless of m_bTraufeIstOben. The
 * eaves-side wizard returns null here because the outline does not have four edges.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;
using SkiaSharp;
using System.Collections.Generic;

namespace FenbeVan.DachTypen
{
public class CSteildach_Satteldach_LForm: CSteildach_Satteldach
	{
	public CSteildach_Satteldach_LForm()
		{
		SetGrundrissPunkte_LForm();
		m_Name+=" L-Form";
		m_PictID="steildach_satteldach_lform.png";
		}

	protected override void InitOrtgangTraufe(CPolygon pPolygon)
		{
		List<CEdge> Edges=pPolygon.Edges;
		CObject.ASSERT(Edges.Count==6);

		pEdgeArrayTraufe=new List<CEdge>();
		pEdgeArrayOrtgang=new List<CEdge>();

		pEdgeArrayTraufe.Add(Edges[1]);
		pEdgeArrayTraufe.Add(Edges[2]);
		pEdgeArrayTraufe.Add(Edges[4]);
		pEdgeArrayTraufe.Add(Edges[5]);

		pEdgeArrayOrtgang.Add(Edges[0]);
		pEdgeArrayOrtgang.Add(Edges[3]);
		}
	}
}
