/*
 * Derives the Sheddach from the Pultdach, with relative start index 3 and the row flag set. It
 * replaces the inherited outline points and guide lines with its own layout. It offers neither an
 * eaves-side choice nor value inputs, returning null for both.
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
public class CSteildach_Sheddach: CSteildach_Pultdach
	{
	public CSteildach_Sheddach()
		{
		m_RelStartpunktIndex=3;
		m_bIstDachreihe=true;

		m_Name="Sheddach";
		m_PictID="steildach_sheddach.png";

		GrundrissPointArray.Clear();
		SetGrundrissPunkte_Shed();

		GrundrissHilfslinienPointArray.Clear();
		SetGrundrissHilfslinien_Shed();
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
