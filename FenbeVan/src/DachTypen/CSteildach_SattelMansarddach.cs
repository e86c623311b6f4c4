/*
 * Builds a gable roof whose eaves faces bend at a knee, with a steeper lower slope and a flatter
 * upper slope. It reuses the inherited InitOrtgangTraufe to split the four outline edges into
 * eaves and gable edges. Each eaves edge then gets a knee with both slopes and the knee height,
 * while each gable edge becomes a wall. The extra wizard entry writes m_Hoehe, which is read as
 * the knee height on the next outline initialisation. The four resulting faces are mapped onto two
 * slope inputs.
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
	internal class CSteildach_SattelMansarddach: CSteildach_Satteldach_2DN
		{
		// Membervariablen
		protected double m_Hoehe;

		public CSteildach_SattelMansarddach()
			{
			m_Name="Sattel-Mansarddach";
			m_PictID="steildach_sattel_mansarddach.png";
			}

		protected override void InitGrundrissPolygon(CPolygon pPolygon)
			{
			InitOrtgangTraufe(pPolygon);

			double AbsNeigung1=GetDachneigung1OderDefault();
			// Half the first slope is passed as the second slope's default, so a first slope of 60
			// gives 30.
			double AbsNeigung2=GetDachneigung2OderDefault(AbsNeigung1/2.0);
			// This reads pEdgeArrayOrtgang[0], so InitOrtgangTraufe must run first. The knee
			// height is derived from m_Hoehe, the first slope and the length of the first gable
			// edge.
			double Vert_HoeheDachknick1=GetHoeheDachknickOderDefault(m_Hoehe, AbsNeigung1, pEdgeArrayOrtgang[0].GetLaenge());

			foreach(CEdge W in pEdgeArrayTraufe)
				{
				CAusmittlungHelper.SetDachknick(W, AbsNeigung1, AbsNeigung2, Vert_HoeheDachknick1);
				CAusmittlungHelper.SetTraufueberstand(W, m_UeberstandTraufe);
				}

			foreach(CEdge W in pEdgeArrayOrtgang)
				{
				CAusmittlungHelper.SetWand(W);
				CAusmittlungHelper.SetTraufueberstand(W, m_UeberstandOrtgang);
				}
			}

		public override List<CValueEingabeAssistentHelper> GetValueWahl()
			{
			// The inherited list already holds the eaves and gable overhang entries, and the
			// height entry is appended after them.
			List<CValueEingabeAssistentHelper> ValueEingabeAssistentHelper=base.GetValueWahl();
			// Höhenmaß
			ValueEingabeAssistentHelper.Add(new CDachknickEingabeAssistentHelper("vert. Höhe Mansarde", (v)=>{m_Hoehe=v;}, ()=>{return m_Hoehe;}, null));
			return ValueEingabeAssistentHelper;
			}

		protected override void InitDachneigungPolygone(CPolygonSet PolygonSet)
			{
			List<CPolygon> Dachflaechen=GetDachflaechen(PolygonSet);
			// Faces 0 and 1 share slope input 0, and faces 2 and 3 share input 1. Any other face
			// count only triggers the assert and assigns no slopes.
			if(Dachflaechen.Count==4)
				{
				AddDachneigungPolygon(0, Dachflaechen[0]);
				AddDachneigungPolygon(0, Dachflaechen[1]);
				AddDachneigungPolygon(1, Dachflaechen[2]);
				AddDachneigungPolygon(1, Dachflaechen[3]);
				}
			else
				CObject.ASSERT(false);
			}
		}
	}
