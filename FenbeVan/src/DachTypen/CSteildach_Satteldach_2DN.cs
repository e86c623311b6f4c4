/*
 * Builds a gable roof with a separate slope for each of its two eaves edges. The edge
 * classification repeats InitOrtgangTraufe, but into local lists that shadow the fields of the
 * same name, so the fields are not set here. The first eaves edge gets slope 1 and the second gets
 * slope 2. Afterwards the two roof faces are mapped onto the two slope inputs.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;
using System.Collections.Generic;

namespace FenbeVan.DachTypen
{
public class CSteildach_Satteldach_2DN: CSteildach_Satteldach
	{
	//!!! s.a. CSteildach_SattelMansarddach

	public CSteildach_Satteldach_2DN()
		{
		// This appends to the base name, giving "Satteldach 2 DN". CSteildach_SattelMansarddach
		// later overwrites the name completely.
		m_Name+=" 2 DN";
		m_PictID="steildach_satteldach_2_untersch_dachneigungen.png";
		}

	protected override void InitGrundrissPolygon(CPolygon pPolygon)
		{
		if(GetEdgeArrayBzglAusrichtung(m_bTraufeIstOben ? 0 : 1, pPolygon).Count!=4)
			{
			CObject.ASSERT(false);
			return;
			}
		List<CEdge> Traufe=new List<CEdge>();
		List<CEdge> Ortgang=new List<CEdge>();
		Traufe.Add(pPolygon.Edges[0]);
		Traufe.Add(pPolygon.Edges[2]);
		Ortgang.Add(pPolygon.Edges[1]);
		Ortgang.Add(pPolygon.Edges[3]);
		List<CEdge> pEdgeArrayTraufe, pEdgeArrayOrtgang;
		if(m_bTraufeIstOben)
			{
			pEdgeArrayTraufe=Traufe;
			pEdgeArrayOrtgang=Ortgang;
			}
		else
			{
			pEdgeArrayOrtgang=Traufe;
			pEdgeArrayTraufe=Ortgang;
			}

		double AbsNeigung1=GetDachneigung1OderDefault();
		double AbsNeigung2=GetDachneigung2OderDefault();

		for(int i=0; i<pEdgeArrayTraufe.Count; i++)
			{
			CEdge NeigungsEdge=pEdgeArrayTraufe[i];
			// With eaves on edges 0 and 2 and inputs of 45 and 30, edge 0 gets 45 and edge 2 gets
			// 30.
			CAusmittlungHelper.SetDachneigung(NeigungsEdge, i==0 ? AbsNeigung1 : AbsNeigung2);
			CAusmittlungHelper.SetTraufueberstand(NeigungsEdge, m_UeberstandTraufe);
			}

		foreach(CEdge Wand in pEdgeArrayOrtgang)
			{
			CAusmittlungHelper.SetWand(Wand);
			CAusmittlungHelper.SetTraufueberstand(Wand, m_UeberstandOrtgang);
			}
		}

	protected override void InitDachneigungPolygone(CPolygonSet PolygonSet)
		{
		List<CPolygon> Dachflaechen=GetDachflaechen(PolygonSet);
		// Face 0 follows slope input 0 and face 1 follows input 1. Any other count only asserts.
		if(Dachflaechen.Count==2)
			{
			AddDachneigungPolygon(0, Dachflaechen[0]);
			AddDachneigungPolygon(1, Dachflaechen[1]);
			}
		else
			CObject.ASSERT(false);
		}

	/// <summary>
	/// This matches the two slopes read in InitGrundrissPolygon.
	/// </summary>
	public override int GetCountDachneigungEingaben()
		{
		return 2;
		}
	}
}
