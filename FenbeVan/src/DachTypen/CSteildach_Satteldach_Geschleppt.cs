using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;
using System.Collections.Generic;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Satteldach_Geschleppt: CSteildach_Satteldach
	{
	public CSteildach_Satteldach_Geschleppt()
		{
		SetGrundrissPunkte_TForm_Regelmaessig();

		m_Name+=" geschleppt";
		m_PictID="steildach_satteldach_geschleppt_bzw_vorbau_mit_pultdach.png";
		}

	protected override void InitGrundrissPolygon(CPolygon pPolygon)
		{
		List<CEdge> Edges=pPolygon.Edges;
		CObject.ASSERT(Edges.Count==8);
		List<CEdge> TraufeHinten=new List<CEdge>();
		List<CEdge> GiebelNormal=new List<CEdge>();
		List<CEdge> GiebelWalm=new List<CEdge>();
		pEdgeArrayOrtgang=new List<CEdge>();

		// pEdgeArrayTraufe is the same list object as GiebelWalm, so the adds below fill both. The
		// overhang wizard therefore lists the hip edges 0, 2 and 6 as eaves.
		pEdgeArrayTraufe=GiebelWalm;
		pEdgeArrayTraufe.Add(Edges[0]);	// Traufe hinten
		pEdgeArrayOrtgang.Add(Edges[1]);	// Ortgang
		pEdgeArrayTraufe.Add(Edges[2]);	// Ortgang, unten, Pultdach
		GiebelNormal.Add(Edges[3]);	// Wand
		// Edge 4 gets a slope but no overhang.
		TraufeHinten.Add(Edges[4]);	// Traufe Pultdach
		GiebelNormal.Add(Edges[5]);	// Wand
		pEdgeArrayTraufe.Add(Edges[6]);	// Traufe hinten
		pEdgeArrayOrtgang.Add(Edges[7]);	// Ortgang

		double AbsNeigung1=GetDachneigung1OderDefault();

		// Traufe:
		foreach(CEdge NeigungsEdge in TraufeHinten)
			CAusmittlungHelper.SetDachneigung(NeigungsEdge, AbsNeigung1);

		// Giebel - Ortgang, in der Dachebene
		foreach(CEdge Wand in pEdgeArrayOrtgang)
			{
			CAusmittlungHelper.SetWand(Wand);
			CAusmittlungHelper.SetTraufueberstand(Wand, m_UeberstandOrtgang);
			}

		// Giebel - Wand:
		foreach(CEdge Wand in GiebelNormal)
			{
			CAusmittlungHelper.SetWand(Wand);
			}

		// Giebel - Walmfläche:
		double WalmHoehe=GetWalmHoehe(GiebelNormal[0], AbsNeigung1);
		foreach(CEdge WalmflaechenEdge in pEdgeArrayTraufe)
			{
			CAusmittlungHelper.SetWalmflaeche(WalmflaechenEdge, AbsNeigung1, WalmHoehe);
			CAusmittlungHelper.SetTraufueberstand(WalmflaechenEdge, m_UeberstandTraufe);
			}
		}

	private double GetWalmHoehe(double L, double Neigung)
		{
		// The slope is converted from degrees to radians. An overhang longer than L makes the
		// height negative.
		double Hoehe=System.Math.Tan(Neigung*System.Math.PI/180.0)*(L-m_UeberstandTraufe);
		CRunden.RundeAufNachkommastellen(ref Hoehe);
		return Hoehe;
		}

	private double GetWalmHoehe(CEdge pEdge, double Neigung)
		{
		return GetWalmHoehe(pEdge.GetLaenge(), Neigung);
		}

	public override List<CVertex> CalcPointArray(out CSuccessResult SuccessResult)
		{
		CGrundrissLinie Linie3=GetLinie(3);
		CGrundrissLinie Linie5=GetLinie(5);
		Linie5.p1.Laenge=Linie3.p1.Laenge;

		return base.CalcPointArray(out SuccessResult);
		}

	public override int GetCountGrundrissLinienEingaben()
		{
		// For example, 8 outline points give 5 line inputs.
		return GrundrissPointArray.Count-3;
		}
	}
}
