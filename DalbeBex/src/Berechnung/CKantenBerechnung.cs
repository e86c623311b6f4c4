/*
 * Links one edge of a calculation object to a norm roof type and, where that type needs them, to
 * the type's polygon and edge. GetOriginalEdge maps the working edge to the original polygon by
 * position. When data is missing, it returns a new edge made of two default vertices instead of
 * null. AnlegenBereiche and BerechneCPE look up the calculation type from the norm roof type and
 * hand the work to it, and they do nothing when either is absent. The two query methods report the
 * mansard eave case and missing assignments.
 */
using FenbeVan.BasePolygon;

namespace DalbeBex.Berechnung
{
	public class CKantenBerechnung
	{
		public CBerechnungsObject pBerechnungsObject = null;
		public CEdge pEdgeBerechnungsObject = null;
		public CBaseNormDachtyp pNormDachtyp = null;
		public CPolygon pNormDachtypPolygon = null;
		public CEdge pNormDachtypEdge = null;

		public CKantenBerechnung()
		{
		}

		/// <summary>
		/// A new edge is built on each call, so callers never share or change a common placeholder.
		/// </summary>
		static CEdge GetTempStaticEdge()
		{
			CVertex v1 = new CVertex();
			CVertex v2 = new CVertex();
			return new CEdge(v1, v2);
		}
		public CEdge GetOriginalEdge()
		{
			if (pBerechnungsObject == null
				|| pEdgeBerechnungsObject == null
				|| pBerechnungsObject.pPolygon == null
				|| pBerechnungsObject.pOriginalPolygon == null
				)
			{
				return GetTempStaticEdge();
			}
			var Index = pBerechnungsObject.pPolygon.Edges.IndexOf(pEdgeBerechnungsObject);
			if (Index < 0 || Index >= pBerechnungsObject.pOriginalPolygon.Edges.Count)
			{
				return GetTempStaticEdge();
			}
			return pBerechnungsObject.pOriginalPolygon.Edges[Index];
		}
		public void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, bool BenoetigeGPCPolygon)
		{
			if (pNormDachtyp == null)
			{
				return;
			}
			CBaseWindsogBerechnungsTyp pTyp = pNormDachtyp.GetWindsogBerechnungsTyp(WindsogBerechnung, this);
			if (pTyp == null)
			{
				return;
			}
			// The type's BenoetigeGPCPolygon flag is overridden only for this call and then set
			// back to its saved value.
			bool Save = pTyp.BenoetigeGPCPolygon;
			pTyp.BenoetigeGPCPolygon = BenoetigeGPCPolygon;
			pTyp.AnlegenBereiche(WindsogBerechnung, this);
			pTyp.BenoetigeGPCPolygon = Save;
		}
		public void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			if (pNormDachtyp == null)
			{
				return;
			}
			CBaseWindsogBerechnungsTyp pTyp = pNormDachtyp.GetWindsogBerechnungsTyp(WindsogBerechnung, this);
			if (pTyp == null)
			{
				return;
			}
			pTyp.BerechneCPE(WindsogBerechnung, pBereich);
		}
		/// <summary>
		/// True only when the norm edge carries the property Traufe and the object edge carries
		/// Dachknick or Mansardknick; a missing edge gives false.
		/// </summary>
		public bool IstTraufeDesMansardKnickes()
		{
			if (pEdgeBerechnungsObject == null)
			{
				return false;
			}
			if (pNormDachtypEdge == null)
			{
				return false;
			}
			if (!pNormDachtypEdge.IstEigenschaft("Traufe"))
			{
				return false;
			}
			if (pEdgeBerechnungsObject.IstEigenschaft("Dachknick"))
			{
				return true;
			}
			if (pEdgeBerechnungsObject.IstEigenschaft("Mansardknick"))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// The norm polygon and edge are demanded only when the norm roof type reports that it
		/// needs them.
		/// </summary>
		public bool BerechnungszuordnungFehlt()
		{
			if(pNormDachtyp == null)
			{
				return true;
			}
			if(pBerechnungsObject == null)
			{
				return true;
			}
			if(pBerechnungsObject.pOriginalPolygon == null)
			{
				return true;
			}
			if(pNormDachtyp.BraucheNormDachtyp_PolygonUndEdge())
			{
				if(  pNormDachtypPolygon == null || pNormDachtypEdge == null)
				{
					return true;
				}
			}
			return false;
		}
	}
}
