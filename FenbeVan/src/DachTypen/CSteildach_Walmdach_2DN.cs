using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;
using System.Collections.Generic;

namespace FenbeVan.DachTypen
{
public class CSteildach_Walmdach_2DN: CSteildach_Walmdach
	{
	public CSteildach_Walmdach_2DN()
		{
		m_Name+=" 2 DN";
		m_PictID="steildach_walmdach_2_untersch_dachneigungen.png";
		}

	/// <summary>
	/// Assigns alternating slopes around a hip roof: even-index edges get slope 1 and odd-index
	/// edges get slope 2. The two slopes feed two separate inputs.
	/// </summary>
	protected override void InitTraufen(List<CEdge> Traufen)
		{
		double AbsNeigung1=GetDachneigung1OderDefault();
		// The first slope is passed as the default for the second, so an empty second input leaves
		// all faces equal.
		double AbsNeigung2=GetDachneigung2OderDefault(AbsNeigung1);

		// Traufe:
		for(int i=0; i<Traufen.Count; i++)
			{
			CEdge NeigungsEdge=Traufen[i];
			// On a rectangle, edges 0 and 2 face each other and get slope 1, while edges 1 and 3
			// get slope 2.
			bool bFrontflaeche=i%2==0;
			CAusmittlungHelper.SetDachneigung(NeigungsEdge, bFrontflaeche ? AbsNeigung1 : AbsNeigung2);
			CAusmittlungHelper.SetTraufueberstand(NeigungsEdge, m_UeberstandTraufe);
			}
		}

	protected override void InitDachneigungPolygone(CPolygonSet PolygonSet)
		{
		List<CPolygon> Dachflaechen=GetDachflaechen(PolygonSet);
		if(Dachflaechen.Count==4)
			{
			// Faces 0 and 2 follow input 0 and faces 1 and 3 follow input 1, matching the even/odd
			// edge split. Any other count only asserts.
			AddDachneigungPolygon(0, Dachflaechen[0]);
			AddDachneigungPolygon(0, Dachflaechen[2]);
			AddDachneigungPolygon(1, Dachflaechen[1]);
			AddDachneigungPolygon(1, Dachflaechen[3]);
			}
		else
			CObject.ASSERT(false);
		}

	public override int GetCountDachneigungEingaben()
		{
		return 2;
		}
	}
}
