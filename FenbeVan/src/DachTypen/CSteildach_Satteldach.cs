/*
 * Models the basic gable roof on a four-edge outline. InitOrtgangTraufe sorts the edges into two
 * opposite eaves edges and two gable edges according to m_bTraufeIstOben. InitGrundrissPolygon
 * then gives the eaves edges the slope and eaves overhang, and the gable edges wall status and the
 * gable overhang. The shared lists pEdgeArrayTraufe and pEdgeArrayOrtgang are also read by the
 * overhang wizard entries through GetTraufen and GetOrtgaenge. The eaves-side wizard measures a
 * temporary outline and stores the chosen index in m_bTraufeIstOben. The Trogdach type negates the
 * slope and gets no overhang entries.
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
public class CSteildach_Satteldach: CBaseSteildachFlaechenTypMitAusmittlung
	{
	// Membervariablen
	protected double m_UeberstandTraufe, m_UeberstandOrtgang;
	/// <summary>
	/// These lists stay null until InitOrtgangTraufe first succeeds. Subclasses may fill them with
	/// other edge selections.
	/// </summary>
	protected List<CEdge> pEdgeArrayTraufe, pEdgeArrayOrtgang;
	/// <summary>
	/// When true, edges 0 and 2 become eaves and 1 and 3 gables. When false, the pairs swap.
	/// </summary>
	protected bool m_bTraufeIstOben=true;  // true = oben, false = unten
	protected T_SatteldachTyp SatteldachTyp=T_SatteldachTyp.Satteldach;

	protected enum T_SatteldachTyp {Trogdach, Satteldach};

	public CSteildach_Satteldach(): base("Satteldach", "steildach_satteldach.png")
		{
		SetGrundrissPunkte_Rechteck();
		}

	protected virtual void InitOrtgangTraufe(CPolygon pPolygon)
		{
		// If the outline does not yield four edges for the chosen orientation, this asserts and
		// returns without touching the lists, so any earlier lists remain in use.
		if(GetEdgeArrayBzglAusrichtung(m_bTraufeIstOben ? 0 : 1, pPolygon).Count!=4)
			{
			CObject.ASSERT(false);
			return;
			}
		List<CEdge> Traufe=new List<CEdge>();
		List<CEdge> Ortgang=new List<CEdge>();
		// In a four-edge outline, edges 0 and 2 share no vertex and form one opposite pair, and
		// edges 1 and 3 form the other.
		Traufe.Add(pPolygon.Edges[0]);
		Traufe.Add(pPolygon.Edges[2]);
		Ortgang.Add(pPolygon.Edges[1]);
		Ortgang.Add(pPolygon.Edges[3]);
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
		}

	protected override void InitGrundrissPolygon(CPolygon pPolygon)
		{
		InitOrtgangTraufe(pPolygon);

		double AbsNeigung=GetDachneigung1OderDefault();
		// The Trogdach passes the negated slope, so an input of 30 becomes -30 on every eaves
		// edge.
		if(SatteldachTyp==T_SatteldachTyp.Trogdach)
			AbsNeigung=-AbsNeigung;

		foreach(CEdge NeigungsEdge in pEdgeArrayTraufe)
			{
			CAusmittlungHelper.SetDachneigung(NeigungsEdge, AbsNeigung);
			CAusmittlungHelper.SetTraufueberstand(NeigungsEdge, m_UeberstandTraufe);
			}

		// Gable edges carry no slope and are marked as walls, with the gable overhang applied.
		foreach(CEdge Wand in pEdgeArrayOrtgang)
			{
			CAusmittlungHelper.SetWand(Wand);
			CAusmittlungHelper.SetTraufueberstand(Wand, m_UeberstandOrtgang);
			}
		}

	internal void SetRadioValue_Traufseitenwahl(int RadioIndex)
		{
		// Index 0 puts the eaves on edges 0 and 2, and any other index puts them on edges 1 and 3.
		m_bTraufeIstOben=RadioIndex==0;
		}

	public override int GetCurrentTraufseitenIndex()
		{
		return m_bTraufeIstOben ? 0 : 1;
		}

	public override List<CTraufseitenWahlAssistentHelper> GetTraufseitenWahl()
		{
		// A throwaway polygon set is used only to measure the outline. A failed outline or one
		// without four edges yields null, so no eaves-side choice is offered.
		CPolygonSet PolygonSet=new CPolygonSet();
		var Grundriss=AddGrundriss(PolygonSet, out var SuccessResult);
		if(!CSuccessResult.Success(SuccessResult)||
		   Grundriss.Edges.Count!=4)
			{
			return null;
			}

		List<CTraufseitenWahlAssistentHelper> TraufseitenWahlAssistentHelper=new List<CTraufseitenWahlAssistentHelper>();
		string[] m_TraufeText=new string[2];
		// Label i shows the length of edge i, which matches option i. Option 0 puts the eaves on
		// edge 0 and option 1 on edge 1, so a 10 by 8 outline offers the 10 m side and the 8 m
		// side.
		for(int i=0;i<m_TraufeText.Length;i++)
			m_TraufeText[i]=string.Format("Traufe ist an der {0} m - Seite", CCommon.FormatLocale_OhneNullenAmEnde(Grundriss.Edges[i].GetLaenge(), 3, true));

		for(int i=0;i<m_TraufeText.Length;i++)
			{
			// Each lambda captures its own copy of the index. Capturing the loop variable i
			// directly would make every option set index 2.
			int IndexTraufe=i;
			TraufseitenWahlAssistentHelper.Add(new CTraufseitenWahlAssistentHelper(m_TraufeText[IndexTraufe], ()=>{SetRadioValue_Traufseitenwahl(IndexTraufe);}, IndexTraufe));
			}
		return TraufseitenWahlAssistentHelper;
		}

	private void GetTraufen(List<CEdge> Edges)
		{
		// The edges are appended to the caller's list, and nothing is added before initialisation.
		if(pEdgeArrayTraufe!=null)
			Edges.AddRange(pEdgeArrayTraufe);
		}

	private void GetOrtgaenge(List<CEdge> Edges)
		{
		if(pEdgeArrayOrtgang!=null)
			Edges.AddRange(pEdgeArrayOrtgang);
		}

	public override List<CValueEingabeAssistentHelper> GetValueWahl()
		{
		List<CValueEingabeAssistentHelper> ValueEingabeAssistentHelper=new List<CValueEingabeAssistentHelper>();
		// Only the plain Satteldach gets overhang entries. A Trogdach receives an empty list.
		if(SatteldachTyp==T_SatteldachTyp.Satteldach)
			{
			// Traufeinfos
			ValueEingabeAssistentHelper.Add(new CUeberstandTraufeEingabeAssistentHelper(
				(List<CEdge> edges)=>{GetTraufen(edges);},
				(v)=>{m_UeberstandTraufe=v;},
				()=>{return m_UeberstandTraufe;}));

			// Ortganginfos
			ValueEingabeAssistentHelper.Add(new CUeberstandOrtgangEingabeAssistentHelper(
				(List<CEdge> edges)=>{GetOrtgaenge(edges);},
				(v)=>{m_UeberstandOrtgang=v;},
				()=>{return m_UeberstandOrtgang;}));
			}
		return ValueEingabeAssistentHelper;
		}
	}
}
