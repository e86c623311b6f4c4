/*
 * Provides the row layout of the gable roof. It starts with the eaves on edges 1 and 3, marks the
 * roof as a row, and replaces the inherited rectangle points and guide lines with the row layout.
 * It offers neither an eaves-side choice nor value inputs, returning null for both.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace FenbeVan.DachTypen
{
public class CSteildach_SatteldachReihe: CSteildach_Satteldach
	{
	public CSteildach_SatteldachReihe()
		{
		m_bTraufeIstOben=false;
		m_bIstDachreihe=true;

		m_Name="Satteldach-Reihe";
		m_PictID="steildach_satteldach_reihe.png";

		GrundrissPointArray.Clear();
		SetGrundrissPunkte_TrogSattelReihe();

		GrundrissHilfslinienPointArray.Clear();
		SetGrundrissHilfslinien_TrogSattelReihe();
		}

	public override List<CTraufseitenWahlAssistentHelper> GetTraufseitenWahl()
		{
		return null;
		}

	public override List<CValueEingabeAssistentHelper> GetValueWahl()
		{
		return null;
		}
	}
}
