/*
 * Models a hip roof in which every outline edge is an eaves edge with slope 1 and the eaves
 * overhang. InitGrundrissPolygon keeps the polygon's edge list so that the overhang wizard entry
 * can list the edges through GetTraufen. The virtual InitTraufen lets subclasses vary the slope
 * per edge.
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
public class CSteildach_Walmdach: CBaseSteildachFlaechenTypMitAusmittlung
	{
	// Membervariablen
	protected double m_UeberstandTraufe;
	/// <summary>
	/// This stays null until InitGrundrissPolygon runs, and GetTraufen adds nothing before then.
	/// </summary>
	private List<CEdge> pEdgeArrayTraufe=null;

	public CSteildach_Walmdach(): base("Walmdach", "steildach_walmdach.png")
		{
		SetGrundrissPunkte_Rechteck();
		}

	protected virtual void InitTraufen(List<CEdge> Traufen)
		{
		double AbsNeigung1=GetDachneigung1OderDefault();

		// Traufe:
		foreach(CEdge NeigungsEdge in Traufen)
			{
			CAusmittlungHelper.SetDachneigung(NeigungsEdge, AbsNeigung1);
			CAusmittlungHelper.SetTraufueberstand(NeigungsEdge, m_UeberstandTraufe);
			}
		}

	protected override void InitGrundrissPolygon(CPolygon pPolygon)
		{
		// The polygon's own list is stored, not a copy.
		pEdgeArrayTraufe=pPolygon.Edges;
		InitTraufen(pPolygon.Edges);
		}

	private void GetTraufen(List<CEdge> Edges)
		{
		if(pEdgeArrayTraufe!=null)
			Edges.AddRange(pEdgeArrayTraufe);
		}

	public override List<CValueEingabeAssistentHelper> GetValueWahl()
		{
		return new List<CValueEingabeAssistentHelper>()
			{
			// Traufeinfos
			new CUeberstandTraufeEingabeAssistentHelper(
				(List<CEdge> edges)=>{GetTraufen(edges);},
				(v)=>{m_UeberstandTraufe=v;},
				()=>{return m_UeberstandTraufe;})
			};
		}
	}
}
