/*
 * Holds the persisted roof-type settings of a wind-suction document and runs the calculation over
 * its roof surfaces. Berechne rebuilds one calculation object per roof or dormer surface: the
 * surface is rotated into the XY plane together with its deduction areas, and each edge gets its
 * roof-type assignments. The CWindsogBerechnung then computes regions per object. Equal regions of
 * all objects are grouped into Zusammenfassung, named B1, B2 …, colored and mapped back into 3D
 * polygons with dimensions. BaueInformation and KannBerechnen read the lists that the last
 * Berechne left behind, so they must run after it. The CWindsogBerechnung instance is cached in a
 * field, and Berechne replaces it on each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Tabelle;
using ObbeNex.XMLHelper;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using FenbeVan.DocView;
using FenbeVan.Dachtypen;
using FenbeVan.Assistenten;
using DalbeBex.Berechnung;
using DalbeBex.Base;
using DalbeBex.Stammdaten;
using DalbeBex.Types;
using Xamarin.Forms;


namespace DalbeBex
{
	/// <summary>
	/// Abstract document base that puts the roof-type flags stored in XML and the whole calculation
	/// pipeline on top of CBaseDocument_TechData; subclasses may override DrehePolygonInXYEbene to
	/// change how surfaces are laid into the plane.
	/// </summary>
	public abstract class CBaseWindsogDocument : CBaseDocument_TechData
	{
		/// <summary>
		/// XML-backed values behind the properties below; UpdateComponentsForLoadOrSave registers
		/// each of them, so they are loaded and saved with the document. Start and width begin at
		/// -1 until a roof type sets them.
		/// </summary>
		private XmlElementDataValueBoolean m_XmlFlachdachModus = new XmlElementDataValueBoolean("FDM", false);
		private XmlElementDataValueBoolean m_XmlIstReihenhausTyp = new XmlElementDataValueBoolean("RHT", false);
		private XmlElementDataValueDouble m_XmlReihenhausStart = new XmlElementDataValueDouble("RHS", -1);
		private XmlElementDataValueDouble m_XmlReihenhausBreite = new XmlElementDataValueDouble("RHB", -1);
		/// <summary>
		/// Roofs in a row; a value of 2 or more switches on the row handling in
		/// BuildBerechnungsObjectArray and adds a blocking reason in KannBerechnen under the 2009
		/// rule.
		/// </summary>
		private XmlElementDataValueInteger m_XmlAnzahlDaecherInReihe = new XmlElementDataValueInteger("ADR");

		/// <summary>
		/// When true, surfaces are not rotated and get slope 0, IstFlachdach reports a flat roof,
		/// and the heading of a part surface loses its name and slope.
		/// </summary>
		public bool m_FlachdachModus
		{
			get { return m_XmlFlachdachModus.Value; }
			set { m_XmlFlachdachModus.Value = value; }
		}

		/// <summary>
		/// Only together with a positive m_ReihenhausBreite does this cut the strips left and right
		/// of the terraced-house section out of every surface.
		/// </summary>
		public bool IstReihenhausTyp
		{
			get { return m_XmlIstReihenhausTyp.Value; }
			set { m_XmlIstReihenhausTyp.Value = value; }
		}

		/// <summary>
		/// Start of the section measured from the left end of the building length edge;
		/// SetSteildachTyp sets it, and BuildAbzugsflaechen reads it.
		/// </summary>
		public double m_ReihenhausStart
		{
			get { return m_XmlReihenhausStart.Value; }
			set { m_XmlReihenhausStart.Value = value; }
		}

		/// <summary>
		/// Width of the section: the length edge minus the left start and the right end, e.g. 12 -
		/// 2 - 3 = 7.
		/// </summary>
		public double m_ReihenhausBreite
		{
			get { return m_XmlReihenhausBreite.Value; }
			set { m_XmlReihenhausBreite.Value = value; }
		}

		public int AnzahlDaecherInReihe
		{
			get { return m_XmlAnzahlDaecherInReihe.Value; }
			set { m_XmlAnzahlDaecherInReihe.Value = value; }
		}

		/// <summary>
		/// Document calculation data, created in the constructor with element name "WSDAT" and
		/// saved with the other XML values.
		/// </summary>
		public CBaseWindsogDaten            m_BaseWindsogDaten;
		/// <summary>
		/// Colored region polygons rotated back into 3D plus their dimensions; Berechne replaces it
		/// at its end, and the constructor sets an empty set so it is not null before the first
		/// run.
		/// </summary>
		public CPolygonSetMitBereichsInfo m_3DBereichePolygonSet;
        /// <summary>
        /// Top view built in Berechne from the current row and section settings and returned by
        /// GetGrundrissPolygonSet; it stays empty until the first Berechne.
        /// </summary>
        public          CPolygonSet               m_ViewGrundrissPolygonSet = new CPolygonSet();

		/// <summary>
		/// One entry per roof or dormer surface; BuildBerechnungsObjectArray clears and refills it
		/// on each Berechne.
		/// </summary>
		public CBerechnungsObjectArray       BerechnungsObjectArray = new CBerechnungsObjectArray();
		public CNormDachtypItemArray       _NormDachtypItemArray = new CNormDachtypItemArray();
		/// <summary>
		/// Merged regions of all surfaces; index i is region B{i+1}, and every table column lists
		/// its rows in this order.
		/// </summary>
		internal CZusammenfassungBereichArray Zusammenfassung = new CZusammenfassungBereichArray();
		/// <summary>
		/// Both tables are cleared and rebuilt by BaueInformation from Zusammenfassung.
		/// </summary>
		public CTabelle Tabelle_Unten = new CTabelle();
		public CTabelle Tabelle_Oben = new CTabelle();
		/// <summary>
		/// Totals written as a side effect while the lower table is built; they keep the values of
		/// the last build.
		/// </summary>
		public int AnzahlBefestigerGesamt_Optimiert = 0;
		public int AnzahlZiegelGesamt = 0;
		public double BefAuflast_Gesamt = 0;
		public double BefAuflast_JeQM = 0;
		/// <summary>
		/// Receives the per-roof copies from PrepareHaeuserInReihe; its polygon count is one of the
		/// checks that decide whether the row data is used.
		/// </summary>
		private CPolygonSet TempPolygonSet_HaeuserInReihe;
		/// <summary>
		/// Cached calculation; reach it through GetWindsogBerechnung, which creates it on demand.
		/// </summary>
		private CWindsogBerechnung m_pWindsogBerechnung;
		/// <summary>
		/// Note text under the lower table, set at the end of BaueTabelleUnten.
		/// </summary>
		public string WSBerechnung_ZusatztextHinweise_TabelleUnten = "";

		/// <summary>
		/// Both members depend on this document, so they are created here rather than in the field
		/// initialisers.
		/// </summary>
		public CBaseWindsogDocument()
		{
			m_BaseWindsogDaten = new CBaseWindsogDaten(this, "WSDAT");
			m_3DBereichePolygonSet = new CPolygonSetMitBereichsInfo(this);
		}

		/// <summary>
		/// The base elements are registered first, then the calculation data and the five flag and
		/// size values; load and save both go through this same list.
		/// </summary>
		override protected void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
			base.UpdateComponentsForLoadOrSave(bSave, Version);
			AddXmlElement ( m_BaseWindsogDaten );
			AddXmlElement(m_XmlFlachdachModus);
			AddXmlElement(m_XmlIstReihenhausTyp);
			AddXmlElement(m_XmlReihenhausStart);
			AddXmlElement(m_XmlReihenhausBreite);
			AddXmlElement(m_XmlAnzahlDaecherInReihe);
		}

		/// <summary>
		/// Appends to Array, without clearing it, every object of Quelle whose original polygon has
		/// pEdge among its edges; two or more hits mean that neighbouring surfaces share the edge.
		/// </summary>
		private static void GetBerechnungsObjecte(CEdge pEdge, CBerechnungsObjectArray Array, CBerechnungsObjectArray Quelle)
		{
			for (var i = 0; i < Quelle.Count; i++)
			{
				CBerechnungsObject pObj = Quelle[i];
				if (pObj.pOriginalPolygon.Edges.IndexOf(pEdge) >= 0)
				{
					Array.Add(pObj);
				}
			}
		}

		/// <summary>
		/// True when the roof type of this edge calculation is one that CBaseNormDachtyp marks as
		/// excluded from the calculation.
		/// </summary>
		private static bool Ist_IgnoriereBerechnung_Berechnungsobjekt(CKantenBerechnung pKantenBerechnung)
		{
			return CBaseNormDachtyp.IstNormDachtypIgnoriereBerechnung(pKantenBerechnung.pNormDachtyp);
		}

		/// <summary>
		/// True as soon as one entry is excluded; an empty array gives false.
		/// </summary>
		private static bool Habe_IgnoriereBerechnung_Berechnungsobjekt(CKantenBerechnungArray Array)
		{
			for (var i = 0; i < Array.Count; i++)
			{
				if (Ist_IgnoriereBerechnung_Berechnungsobjekt(Array[i]))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Two edge calculations count as alike when the roof type, its polygon and its edge are
		/// the same references.
		/// </summary>
		private static bool HabeAehnlicheKantenBerechnung(CKantenBerechnung pKantenBerechnung, CKantenBerechnungArray Array)
		{
			for (var i = 0; i < Array.Count; i++)
			{
				var pKBer = Array[i];
				if (pKBer.pNormDachtyp == pKantenBerechnung.pNormDachtyp && 
					pKBer.pNormDachtypPolygon == pKantenBerechnung.pNormDachtypPolygon && 
					pKBer.pNormDachtypEdge == pKantenBerechnung.pNormDachtypEdge)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Copies in one direction the edge calculations that object 1 holds on the shared original
		/// edge into object 2. An entry is skipped if object 2 already has an excluded entry there,
		/// if the entry itself is excluded, or if object 2 has an alike entry. Example: object 1
		/// has types A and B on the edge, object 2 has A, so only B is added to object 2.
		/// </summary>
		private static void FuegeFehlendeBerechnungenHinzu_H(CEdge pOriginalEdge, CBerechnungsObject pBerechnungsObject1, CBerechnungsObject pBerechnungsObject2)
		{
			CKantenBerechnungArray pArr1 = pBerechnungsObject1.GetKantenBerechnungArrayOriginalEdge(pOriginalEdge);
			CKantenBerechnungArray pArr2 = pBerechnungsObject2.GetKantenBerechnungArrayOriginalEdge(pOriginalEdge);
			
			// Checked once before the loop: a single excluded entry on the target side blocks
			// every copy. Copied entries are never excluded, so the flag stays valid while the
			// loop adds to pArr2.
			var bHabeIgnBer = Habe_IgnoriereBerechnung_Berechnungsobjekt(pArr2);
			for (var i = 0; i < pArr1.Count; i++)
			{
				var pKBer = pArr1[i];

				if (!bHabeIgnBer && !Ist_IgnoriereBerechnung_Berechnungsobjekt(pKBer) && !HabeAehnlicheKantenBerechnung(
						pKBer, pArr2))
				{
					// Hinzufügen, wenn sie noch nicht existiert
					CKantenBerechnung pNew = new CKantenBerechnung();
					// The new entry goes into pArr2 at once, and later
					// HabeAehnlicheKantenBerechnung calls search pArr2, so an entry that occurs
					// twice in pArr1 is copied only once.
					pArr2.Add(pNew);
					pNew.pNormDachtyp = pKBer.pNormDachtyp;
					pNew.pNormDachtypPolygon = pKBer.pNormDachtypPolygon;
					pNew.pNormDachtypEdge = pKBer.pNormDachtypEdge;

					// The copy is bound to object 2 and to object 2's own edge for the original
					// edge, not to object 1's edge.
					pNew.pBerechnungsObject = pBerechnungsObject2;
					pNew.pEdgeBerechnungsObject = pBerechnungsObject2.GetEdgeZuOriginalEdge(pOriginalEdge);
				}
			}
		}

		/// <summary>
		/// Runs the copy both ways, so that both surfaces on the edge end up with the union of
		/// their non-excluded entries; in the second call the entries copied by the first are
		/// already alike and are skipped.
		/// </summary>
		private static void FuegeFehlendeBerechnungenHinzu(CEdge pEdge, CBerechnungsObject pBerechnungsObject1, CBerechnungsObject pBerechnungsObject2)
		{
			FuegeFehlendeBerechnungenHinzu_H(pEdge, pBerechnungsObject1, pBerechnungsObject2);
			FuegeFehlendeBerechnungenHinzu_H(pEdge, pBerechnungsObject2, pBerechnungsObject1);
		}

		/// Ermittelt die möglichen Normdachtypen. Es können für eine Kante mehrere Normdachtypen zuständig sein.
		private void PreinitNormdachtyp()
		{
			// First pass: each object gets one empty list per edge of its rotated polygon, in the
			// order of pPolygon.Edges, and the flat, mono-pitch, hip and gable routines then fill
			// these lists in this fixed order.
			for (var i = 0; i < BerechnungsObjectArray.Count; i++)
			{
				CBerechnungsObject pBerechnungsObject = BerechnungsObjectArray[i];
				pBerechnungsObject.EdgesKantenBerechnungArray.Clear();
				for(int s=0; s < pBerechnungsObject.pPolygon.Edges.Count; s++)
				{
					pBerechnungsObject.EdgesKantenBerechnungArray.Add(new CKantenBerechnungArray());
				}
				CPreinitNormdachtyp.PreinitNormdachtyp_Flachdach(this, m_PolygonSet.Polygone, pBerechnungsObject);
				CPreinitNormdachtyp.PreinitNormdachtyp_Pultdach(this, m_PolygonSet.Polygone, pBerechnungsObject);
				CPreinitNormdachtyp.PreinitNormdachtyp_Walmdach(BerechnungsObjectArray, this, m_PolygonSet.Polygone, pBerechnungsObject);
				CPreinitNormdachtyp.PreinitNormdachtyp_Satteldach(BerechnungsObjectArray, this, m_PolygonSet.Polygone, pBerechnungsObject);

				// Any edge that no routine claimed gets one fallback entry with the default type
				// for unknown lines, bound to this object and edge.
				for (var s = 0; s < pBerechnungsObject.pPolygon.Edges.Count; s++)
				{
					var pEdge = pBerechnungsObject.pPolygon.Edges[s];
					var pArray = pBerechnungsObject.GetKantenBerechnungArray(pEdge);
					if (pArray.Count == 0)
					{
						CKantenBerechnung pKa = new CKantenBerechnung();
						pKa.pBerechnungsObject = pBerechnungsObject;
						pKa.pEdgeBerechnungsObject = pEdge;

						pKa.pNormDachtyp = new CNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie();
						
						pArray.Add(pKa);
						
					}

				}
			}

			// Second pass over the original document edges: where two or more surfaces share an
			// edge, every pair (j < k) is linked. Example: three surfaces on one edge give the
			// pairs (0,1), (0,2) and (1,2).
			for (var i = 0; i < m_PolygonSet.Edges.Count; i++)
			{
				var pOriginalEdge = m_PolygonSet.Edges[i];
				CBerechnungsObjectArray BerechnungsObjectArray_arr = new CBerechnungsObjectArray();
				GetBerechnungsObjecte(pOriginalEdge, BerechnungsObjectArray_arr, BerechnungsObjectArray);
				if (BerechnungsObjectArray_arr.Count > 1)
				{
					for (var j = 0; j < BerechnungsObjectArray_arr.Count; j++)
					{
						BerechnungsObjectArray_arr[j].GetKantenBerechnungArrayOriginalEdge(pOriginalEdge);

						for (var k = j + 1; k < BerechnungsObjectArray_arr.Count; k++)
						{
							// Jedes Polygon mit jedem verknüpfen
							FuegeFehlendeBerechnungenHinzu(
								pOriginalEdge, BerechnungsObjectArray_arr[j], BerechnungsObjectArray_arr[k]
							);
						}
					}
				}
			}
		}

		/// <summary>
		/// Legt je Dachfläche (auch Gaubenfläche) ein Berechnungsobjekt an: eine in die XY-Ebene
		/// gedrehte Kopie mit gleicher Kantenreihenfolge, die mitgedrehten Abzugsflächen, die
		/// Dachneigung, die Ecktypen und die Lage in einer Dachreihe. Beim Reihenhausabschnitt
		/// werden die Flächen links und rechts des Abschnitts abgezogen. Zuletzt werden die
		/// Normdachtypen der Kanten ermittelt.
		/// </summary>
		private void BuildBerechnungsObjectArray()
		{
			// Cleared first, so with no polygon set the array stays empty and PreinitNormdachtyp
			// is not reached.
			BerechnungsObjectArray.Clear();
			if (m_PolygonSet == null)
			{
				return;
			}

			// Only roof surfaces and dormer surfaces become calculation objects, in the order of
			// m_PolygonSet.Polygone.
			List<CPolygon> Dachflaechen = new List<CPolygon>();
			foreach (CPolygon p in m_PolygonSet.Polygone)
			{
				if (CEigenschaftenNamen.IstDachflaeche(p) || p.IstEigenschaft(CEigenschaftenNamen.AUSMITTLUNGNAME_GAUBENFLAECHE))
				{
					Dachflaechen.Add(p);
				}
			}

			// Dachreihe: je Gruppe gleicher Dächer eine Kopie mit Anzahl und Lage in der Reihe.
			// Die Listen gelten nur, wenn PrepareHaeuserInReihe die Flächen ersetzt hat.
			List<int> AnzahlDachflaechenInReihe = new List<int>();
			List<int> RelIndexInReihe = new List<int>();
			TempPolygonSet_HaeuserInReihe = new CPolygonSet();
			if (AnzahlDaecherInReihe >= 2)
			{
				CDachReihen.PrepareHaeuserInReihe(AnzahlDaecherInReihe, Dachflaechen, TempPolygonSet_HaeuserInReihe, AnzahlDachflaechenInReihe, RelIndexInReihe);
			}
			// The row data is used only when each list has exactly one entry per surface;
			// otherwise every object counts as a single roof at relative index 0. With no
			// surfaces, bReihe is false.
			bool bReihe = Dachflaechen.Count > 0 && TempPolygonSet_HaeuserInReihe.Polygone.Count == Dachflaechen.Count &&
				AnzahlDachflaechenInReihe.Count == Dachflaechen.Count && RelIndexInReihe.Count == Dachflaechen.Count;

			double MinX, MinY, MaxX, MaxY;
			// Extent of the whole document, used as the limits of the section strips.
			m_PolygonSet.GetVertexAusdehnung(out MinX, out MinY, out MaxX, out MaxY);

			for (int i = 0; i < Dachflaechen.Count; i++)
			{
				CPolygon pOriginal = Dachflaechen[i];
				CBerechnungsObject pObj = new CBerechnungsObject();
				pObj.pOriginalPolygon = pOriginal;
				// A surface without a name gets its 1-based position, e.g. the third surface
				// becomes "3".
				pObj.Name = string.IsNullOrEmpty(pOriginal.Name) ? $"{i + 1}" : pOriginal.Name;
				pObj.AnzahlDachflaechen = bReihe ? AnzahlDachflaechenInReihe[i] : 1;
				pObj.RelIndexDachInReihe = bReihe ? RelIndexInReihe[i] : 0;

				// pPolygon is the polygon that is rotated and calculated; pOriginalPolygon keeps
				// the document surface for edge lookups and for rotating the results back in
				// ZurueckmappenBereiche.
				pObj.pPolygon = pOriginal.CreateCopy(pObj.PolygonSet);
				List<CPolygon> Abzugsflaechen = new List<CPolygon>();
				m_PolygonSet.GetAbzugsflaechen(pOriginal, Abzugsflaechen);
				foreach (CPolygon pAbzug in Abzugsflaechen)
				{
					pAbzug.CreateCopy(pObj.Abzugsflaechen);
				}

				CPolygonSet Reihenhausabzug = new CPolygonSet();
				// Strips are built only when the section type is set and the width is positive;
				// SetSteildachTyp writes 0 for other roofs, and the -1 default fails this test
				// too.
				if (IstReihenhausTyp && m_ReihenhausBreite > 0)
				{
					CDachReihen.BuildAbzugsflaechen(new CVector2D(MinX, MinY), new CVector2D(MaxX, MaxY), m_ReihenhausStart, m_ReihenhausBreite, pOriginal, Reihenhausabzug);
				}

				// Abzugsflächen und Reihenhausabzug werden mit derselben Drehung in die Ebene gelegt.
				List<CVertex> ZusatzVertexArray = new List<CVertex>();
				ZusatzVertexArray.AddRange(pObj.Abzugsflaechen.Vertices);
				ZusatzVertexArray.AddRange(Reihenhausabzug.Vertices);
				double dNeigung;
				// The extra vertices are passed along so that deduction and strip vertices get the
				// same transformation as the surface.
				if (DrehePolygonInXYEbene(pObj.pPolygon, pOriginal, ZusatzVertexArray, out dNeigung) != T_DrehePolygon_Result.OK)
				{
					// Waagerechte Fläche: keine Drehung nötig.
					dNeigung = pOriginal.GetNeigung();
				}
				// Replaces the measured slope with the nearest slope entered on the ground plan.
				pObj.DachNeigung = GetEingegebeneDachneigung(dNeigung);

				// Section strips do not go into Abzugsflaechen; they are kept as extra clipper
				// deductions without holes, and Berechne adds them to GPCAbzugsflaechen.
				foreach (CPolygon pStreifen in Reihenhausabzug.Polygone)
				{
					pObj.ZusaetzlicheExterneGPCAbzugsflaechen.Add(new CClipperPolygon(pStreifen, T_Create_HoleOption.NoHole));
				}

				// The deduction areas must be in PolygonSet before InitBemassungsBasis reads
				// PolygonSet.Edges; the corner types are set on the polygons once they have been
				// rotated.
				pObj.PolygonSet.Add(pObj.Abzugsflaechen);
				pObj.pPolygon.SetInnenAussenEckPolygon();
				pObj.Abzugsflaechen.SetInnenAussenEckPolygon();
				InitFaerbungWindsogBasisPolygon(pObj.pPolygon);
				InitBemassungsBasis(pObj);

				BerechnungsObjectArray.Add(pObj);
			}

			// Second loop: the slope lookup for a dormer compares it against all non-dormer
			// objects, and those exist only once the first loop is done.
			foreach (CBerechnungsObject pObj in BerechnungsObjectArray)
			{
				if (pObj.pOriginalPolygon.IstEigenschaft(CEigenschaftenNamen.AUSMITTLUNGNAME_GAUBENFLAECHE))
				{
					pObj.DachneigungDerHauptdachflaecheFuerGauben = GetDachneigungHauptdachflaeche(pObj);
				}
			}

			// Edge roof types come last, because the hip and gable routines and the edge linking
			// look at all objects.
			PreinitNormdachtyp();
		}

		/// <summary>
		/// Die eingegebenen Dachneigungen stehen an den Kanten des Grundrisses; jede Dachfläche ist
		/// mit einer von ihnen gebaut. Die aus der Ebene gemessene Neigung weicht davon um
		/// Rechenungenauigkeiten ab (9,999999999999977 statt 10°), daher gilt die eingegebene
		/// Neigung, die ihr am nächsten liegt. Ohne eingegebene Neigung (Flachdach) bleibt die gemessene.
		/// </summary>
		private double GetEingegebeneDachneigung(double GemesseneNeigung)
		{
			// Starts from the measured value, so the measured slope is returned when no
			// roof-surface property exists. Example: measured 9.999999999999977 with entered
			// slopes 10 and 45 gives distances of about 2e-14 and 35, so 10 is returned. The sign
			// of an entered slope is dropped.
			double dNeigung = GemesseneNeigung;
			double MinAbstand = double.MaxValue;
			foreach (CEdge pEdge in m_PolygonSet.Edges)
			{
				foreach (var Eigenschaft in CEigenschaftenNamen.GetDachneigungEigenschaften(pEdge))
				{
					double Abstand = Math.Abs(Math.Abs(Eigenschaft.Neigung) - GemesseneNeigung);
					if (Eigenschaft.bDachflaeche && Abstand < MinAbstand)
					{
						MinAbstand = Abstand;
						dNeigung = Math.Abs(Eigenschaft.Neigung);
					}
				}
			}
			return dNeigung;
		}

		/// <summary>
		/// Die Hauptdachfläche einer Gaube ist die Nicht-Gaubenfläche, in deren Ebene und Grundriss
		/// die meisten Ecken der Gaubenfläche liegen. Ohne Treffer gilt die eigene Neigung.
		/// </summary>
		private double GetDachneigungHauptdachflaeche(CBerechnungsObject pGaube)
		{
			// Starts with the dormer's own slope and 0 hits, so a candidate needs at least one hit
			// to win; because the comparison is strict, the first candidate in array order keeps a
			// tie. A vertex is a hit within 0.01 of the plane and inside the outline at tolerance
			// 0.0001.
			double dNeigung = pGaube.DachNeigung;
			int MaxTreffer = 0;
			foreach (CBerechnungsObject pObj in BerechnungsObjectArray)
			{
				if (pObj.pOriginalPolygon.IstEigenschaft(CEigenschaftenNamen.AUSMITTLUNGNAME_GAUBENFLAECHE))
				{
					continue;
				}

				CPlane Ebene = new CPlane(pObj.pOriginalPolygon);
				int Treffer = 0;
				foreach (CVertex v in pGaube.pOriginalPolygon.GetVertices())
				{
					if (Math.Abs(Ebene.GetAbstand(v)) < 0.01 && pObj.pOriginalPolygon.PointInObject(v.x, v.y, 0.0001, m_PolygonSet))
					{
						Treffer++;
					}
				}
				if (Treffer > MaxTreffer)
				{
					MaxTreffer = Treffer;
					dNeigung = pObj.DachNeigung;
				}
			}
			return dNeigung;
		}

		/// <summary>
		/// Bemaßungsgrundlagen der gedrehten Fläche: alle Kanten (mit Abzugsflächen), als Basis die
		/// Traufkanten (ohne Traufe alle Umrisskanten) mit ihren Ecken und je Basiskante die Seite der
		/// Fläche (1 = links der Kante, -1 = rechts).
		/// </summary>
		private static void InitBemassungsBasis(CBerechnungsObject pObj)
		{
			// PolygonSet already holds the deduction areas, so their edges are dimension edges
			// too.
			pObj.EdgesFuerBemassungen.AddRange(pObj.PolygonSet.Edges);
			foreach (CEdge pEdge in pObj.pPolygon.Edges)
			{
				if (CEigenschaftenNamen.IstTraufe(pEdge))
				{
					pObj.BasisKantenFuerBemassung.Add(pEdge);
				}
			}
			// A surface without eaves edges uses all outline edges as basis.
			if (pObj.BasisKantenFuerBemassung.Count == 0)
			{
				pObj.BasisKantenFuerBemassung.AddRange(pObj.pPolygon.Edges);
			}

			foreach (CEdge pEdge in pObj.BasisKantenFuerBemassung)
			{
				foreach (CVertex v in pEdge.Vertices)
				{
					// A vertex shared by two basis edges is added only once.
					if (pObj.BasisVerticesFuerBemassung.IndexOf(v) < 0)
					{
						pObj.BasisVerticesFuerBemassung.Add(v);
					}
				}
				// Um 0,1 nach links versetzte Kante: liegt sie in der Fläche, liegt die Fläche links.
				CEdge pLinks = new CEdge(CVertex.DrehePunkt2D(pEdge.p1, pEdge.p2, 0.1, Math.PI / 2), CVertex.DrehePunkt2D(pEdge.p2, pEdge.p1, 0.1, -Math.PI / 2));
				// One entry per basis edge, in the same order as BasisKantenFuerBemassung, so both
				// lists can be read by index.
				pObj.RichtungBemassung.Add(pObj.pPolygon.Enthaelt(pLinks) ? 1 : -1);
			}
		}

		/// <summary>
		/// Virtual hook: in flat-roof mode nothing is rotated and the slope is 0; otherwise
		/// CDrehePolygon rotates pPolygon and the extra vertices into the XY plane and reports the
		/// slope.
		/// </summary>
		protected virtual T_DrehePolygon_Result DrehePolygonInXYEbene(CPolygon pPolygon, CPolygon pOriginalPolygon, List<CVertex> ZusatzVertexArray, out double AusmittlungNeigung)
		{
			if (m_FlachdachModus)
			{
				AusmittlungNeigung = 0;
				return T_DrehePolygon_Result.T_DrehePolygon_Result_DPR_OK;
			}
			else
			{
				return CDrehePolygon.DrehePolygonInXYEbene(pPolygon, ZusatzVertexArray, out AusmittlungNeigung);
			}
		}

		/// <summary>
		/// The basis outline gets no hatch and a transparent fill, with black edges of width 2, so
		/// only its outline is drawn.
		/// </summary>
		private void InitFaerbungWindsogBasisPolygon(CPolygon pPolygon)
		{
			pPolygon.Style = T_HatchStyle.NONE;
			pPolygon._ForegroundColor = Color.Transparent;

			foreach (CEdge pEdge in pPolygon.Edges)
			{
				pEdge._ForegroundColor = Color.Black;
				pEdge.Liniendicke = 2;
			}
		}

		/// <summary>
		/// Full run. The order matters: top view, then objects, then per-object regions, then
		/// merging across objects, naming, fasteners, colors, dimensions, and the mapping back into
		/// 3D last.
		/// </summary>
		public void Berechne()
		{
			// A new calculation instance on each run, so no results of an earlier run are carried
			// over through the cache.
			CWindsogBerechnung pWindsogBerechnung = ResetWindsogBerechnung();
			CBerechnungsObjectBereichArray AllBereicheArray = new CBerechnungsObjectBereichArray();


			m_ViewGrundrissPolygonSet = CCreateAufsichtPolygonSet.Create(m_PolygonSet, IstFlachdach(), IstReihenhausTyp, m_ReihenhausStart, m_ReihenhausBreite, AnzahlDaecherInReihe);

			BuildBerechnungsObjectArray();
			Zusammenfassung.Clear();
			foreach (CBerechnungsObject pBerechnungsObject in BerechnungsObjectArray)
			{
				// Per object, the deduction polygons and the section strips become the clipper
				// deductions, and the outline becomes the clipper outline. Then the regions are
				// computed, intersected with each other, merged within the object and tagged with
				// their owner.
				pBerechnungsObject.GPCAbzugsflaechen.Clear();
				foreach (CPolygon pPolygon in pBerechnungsObject.Abzugsflaechen.Polygone)
				{
					pBerechnungsObject.GPCAbzugsflaechen.Add(new CClipperPolygon(pPolygon, T_Create_HoleOption.NOTSPECIFIED));
				}

				foreach(CClipperPolygon pPolygon in pBerechnungsObject.ZusaetzlicheExterneGPCAbzugsflaechen)
				{
					pBerechnungsObject.GPCAbzugsflaechen.Add(pPolygon);
				}

				pBerechnungsObject.UmrissPolygon = new CClipperPolygon(pBerechnungsObject.pPolygon, T_Create_HoleOption.NOTSPECIFIED);

				pWindsogBerechnung.Berechne(pBerechnungsObject, true);
				CSchneideBereich.SchneideBereicheMiteinander(pBerechnungsObject.BereichArray);
				CBereicheZusammenfassen.BereicheZusammenfassen(this, pBerechnungsObject.BereichArray);
				foreach (CBerechnungsObjectBereich pBereich in pBerechnungsObject.BereichArray)
				{
					pBereich.pBerechnungsObjectZugehoerig = pBerechnungsObject;
				}

				AllBereicheArray.AddRange(pBerechnungsObject.BereichArray);
			}

			// jetzt alle zusammenfassen, gleiche Größe plus Flag.
			AllBereicheArray.Sort(CBerechnungsObjectBereich.CompareFct_Bereiche_Last);
			for (var i = 0; i < AllBereicheArray.Count; i++)
			{
				var Za = new CZusammenfassungBereich(AllBereicheArray[i]);
				Zusammenfassung.Add(Za);
				for (var j = AllBereicheArray.Count - 1; j > i; j--)
				{
					if (CBereicheZusammenfassen.KannBereicheZusammenfassen(this, AllBereicheArray[i], AllBereicheArray[j]))
					{
						Za.AddBereich(AllBereicheArray[j]);
						AllBereicheArray.RemoveAt(j);
					}
				}
			}

			// Further reduces the summaries to the region count set for the optimisation.
			CBereicheZusammenfassen.ZusammenfassungBereiche(Zusammenfassung, pWindsogBerechnung.m_AnzahlBereicheNachOptimierung);

			// Each summary's lead region is named B1, B2 … and gets the total area of its group,
			// rounded by CRunden to 3 decimals, before the fasteners per m² are computed from it.
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var Za = Zusammenfassung[i];
				var Be = Za.Bereich;
				Be.Name = $"B{i + 1}";
				Be.Flaeche = Za.Gesamtflaeche;
                CRunden.AufrundenAufNachkommastellenBzglAbsolutBetrag(ref Be.Flaeche, 3);
				pWindsogBerechnung.BerechneBefestigerJeQM(Be);
			}

			// Colors are handed out from the last summary backwards, cycling through the palette.
			// With 5 summaries and 3 colors, B5, B4 and B3 get colors 0, 1 and 2, B2 gets 0 and B1
			// gets 1. Every merged region gets its summary's color.
			var FaerbungArray = CStammdatenDarstellungVerlegebereiche.GetBereichfaerbungArray(pWindsogBerechnung.m_BefestigungsArt);

			var FarbIndex = 0;
			for (var i = Zusammenfassung.Count - 1; i >= 0; i--)
			{
				var Za = Zusammenfassung[i];
				var Faerbung = FaerbungArray[FarbIndex % FaerbungArray.Count];
				Za.Bereich.Bereichfaerbung = Faerbung;
				for (var j=0; j < Za.AlleBereiche.Count; j++)
				{
					Za.AlleBereiche[j].Bereichfaerbung = Faerbung;
				}

				FarbIndex++;
			}

			// Dimensions and colors must exist before ZurueckmappenBereiche, which reads both.
			for (var i = 0; i < BerechnungsObjectArray.Count; i++)
			{
				CBerechnungsObject pBerechnungsObject = BerechnungsObjectArray[i];
				pBerechnungsObject.BaueBemassung();
			}

			m_3DBereichePolygonSet = ZurueckmappenBereiche();
		}

		/// <summary>
		/// For each object, the region clip polygons become polygons in a new set; each is mapped
		/// to its region and styled in its color. The needed dimensions are added as new edges, and
		/// all vertices are rotated back with the original surface. Dimensions with an end outside
		/// every polygon are then dropped together with their edge and vertices.
		/// </summary>
		private CPolygonSetMitBereichsInfo ZurueckmappenBereiche()
		{
			CPolygonSetMitBereichsInfo pRes = new CPolygonSetMitBereichsInfo(this);

			foreach (CBerechnungsObject BerechnungsObject in BerechnungsObjectArray)
			{
				CPolygonSet pPolySet = new CPolygonSet();
				for (int j = 0; j < BerechnungsObject.BereichArray.Count; j++)
				{
					CBerechnungsObjectBereich pBer = BerechnungsObject.BereichArray[j];
					List<CPolygon> PolyggArr = new List<CPolygon>();

					// AddTo puts the created polygons into pPolySet and lists them in PolyggArr,
					// so that only these get the region mapping.
					pBer.GPCPolygon.AddTo(pPolySet, PolyggArr);
					foreach (CPolygon pNewPoly in PolyggArr)
					{
						pRes.m_PageZusatzInfo.MapPolygonBereich[pNewPoly] = pBer;
						pNewPoly.Style = pBer.Bereichfaerbung.HatchStyle_Dokument;
						pNewPoly._ForegroundColor = pBer.Bereichfaerbung.ColorBereich_Dokument;
					}
				}


				// Bemassung umwandeln
				foreach (CWindsogSteildachBemassung pBem in BerechnungsObject.BemassungArray_NurNoetige)
				{
					// Dimensions along the building edge are left out of the 3D view.
					if (pBem.Art == T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie_GebaeudeKante)
					{
						continue;
					}

					var pNew_V1 = new CVertex(pBem.v1);
					var pNew_V2 = new CVertex(pBem.v2);
					var pNew_Edge = new CEdge(pNew_V1, pNew_V2);


					var pNew_Bem = new CBemassung(pNew_Edge);
					// The vertices go into pPolySet.Vertices so that the rotation back below moves
					// them together with the region polygons.
					pPolySet.Vertices.Add(pNew_V1);
					pPolySet.Vertices.Add(pNew_V2);
					pPolySet.Edges.Add(pNew_Edge);
					pPolySet.Bemassung.Add(pNew_Bem);

					
					if (pBem.Art == T_WindsogSteildachBemassung_Art.MassVonEckeKreis)
					{
						// Dimensions from a corner circle are drawn one font height away from
						// their edge.
						pNew_Bem.AbstandInFontHoehe = 1;
					}

					// Farbe
					CBerechnungsObjectBereich pBereich = BerechnungsObject.BereichArray.GetBereichZuBemassung(pBem);
					// A dimension without its own region keeps its default color. Luminosity is
					// the 0–1 lightness of a Xamarin.Forms color, and only edge-width dimensions
					// switch to light gray.
					if (pBereich != null)
					{
						pNew_Bem._ForegroundColor = Color.Black;

						// Bei dunkler Bereichsfarbe helle Schriftfarbe verwenden.
						if (pBem.Art == T_WindsogSteildachBemassung_Art.MassRandbreite)
						{
							if (pBereich.Bereichfaerbung.ColorBereich_Dokument.Luminosity < 0.55)
							{
								pNew_Bem._ForegroundColor = Color.LightGray;
							}
						}

					}

				}

				CDrehePolygon.DreheVerticesZurueckAusXYEbene(BerechnungsObject.pOriginalPolygon, pPolySet.Vertices);

				// Runs backwards so that RemoveAt(j) leaves the indices still to be checked
				// unchanged.
				for (int j = pPolySet.Bemassung.Count - 1; j >= 0; j--)
				{
					CBemassung polygonSetBemassung = pPolySet.Bemassung[j];
					if (!pPolySet.EinPolygonEnthaelt(polygonSetBemassung.m_Edge.p1) ||
						!pPolySet.EinPolygonEnthaelt(polygonSetBemassung.m_Edge.p2))
					{
						foreach (CVertex v in polygonSetBemassung.m_Edge.Vertices)
						{
							pPolySet.Vertices.Remove(v);
						}

						pPolySet.Edges.Remove(polygonSetBemassung.m_Edge);

						pPolySet.Bemassung.RemoveAt(j);
					}
				}
				pRes.Add(pPolySet);
			}
			return pRes;
		}

		/// <summary>
		/// Pitched roof: the flat mode is switched off, and the section and row values are taken
		/// from the roof type, or reset to 0 when the type has none. Example: length edge 12, start
		/// 2 from the left, end 3 from the right gives start 2 and width 7.
		/// </summary>
		protected void SetSteildachTyp(CBaseSteildachFlaechenTyp Dach)
		{
			m_FlachdachModus = false;
			IstReihenhausTyp = Dach.m_bMitReihenhausAbschnitt;
			CBaseSteildachFlaechenTypMitAusmittlung pDach = null;
			// Only the subtype with eaves-line determination supplies the ground plan for the
			// length edge; without it, start and width stay 0 even when the section flag is set.
			if (Dach is CBaseSteildachFlaechenTypMitAusmittlung)
				pDach = (CBaseSteildachFlaechenTypMitAusmittlung) Dach;
	
			if (IstReihenhausTyp && pDach != null)
			{
				CEdge pEdge = CAssistentSchritt_ReihenhausabschnittAbstandBase.GetEdgeGesamtLaengeGebaeude(pDach.GundrissMitUeberstand);

				m_ReihenhausStart = Dach.m_ReihenhausAbschnittStartLinks;
				m_ReihenhausBreite = pEdge.GetLaenge() - Dach.m_ReihenhausAbschnittStartLinks - Dach.m_ReihenhausAbschnittEndeRechts;
			}
			else
			{
				m_ReihenhausStart = 0;
				m_ReihenhausBreite = 0;
			}
		
			// 0 when the roof is not a row, so the row handling in BuildBerechnungsObjectArray is
			// off.
			if (Dach.m_bIstDachreihe)
			{
				AnzahlDaecherInReihe = Dach.m_AnzahlDaecherInReihe;
			}
			else
			{
				AnzahlDaecherInReihe = 0;
			}
		}
	
		/// <summary>
		/// Only the flag is set; section and row values keep what was there before.
		/// </summary>
		protected void SetFlachdachTyp(CBaseFlachdachFlaechenTyp Dach)
		{
			m_FlachdachModus = true;
		}

		/// <summary>
		/// The base is applied first; if it fails, the result is returned and no flags change. Roof
		/// types that are neither pitched nor flat leave the flags as they are.
		/// </summary>
		override public CSuccessResult SetDachTyp(CBaseFlaechenTyp Dach)
		{
			CSuccessResult pSucc = base.SetDachTyp(Dach);
			if (!CSuccessResult.Success(pSucc))
			{
			   return pSucc;
			}

			if (Dach is CBaseSteildachFlaechenTyp)
			{
				SetSteildachTyp((CBaseSteildachFlaechenTyp) Dach);
			}
			else if (Dach is CBaseFlachdachFlaechenTyp)
			{
				SetFlachdachTyp((CBaseFlachdachFlaechenTyp) Dach);
			}

			return pSucc;
		}

		override public bool IstFlachdach()
		{
			return m_FlachdachModus;
		}

		override public CPolygonSet GetGrundrissPolygonSet()
		{
			return m_ViewGrundrissPolygonSet;
		}

		public CWindsogBerechnung CreateWindsogBerechnung()
		{
			return new CWindsogBerechnung(this);
		}

		/// <summary>
		/// Created lazily on first use; ResetWindsogBerechnung drops the cached instance and
		/// creates a new one.
		/// </summary>
		public CWindsogBerechnung GetWindsogBerechnung()
		{
			if (m_pWindsogBerechnung == null)
				m_pWindsogBerechnung = CreateWindsogBerechnung();
			return m_pWindsogBerechnung;
		}

		public CWindsogBerechnung ResetWindsogBerechnung()
		{
			m_pWindsogBerechnung = null;
			return GetWindsogBerechnung();
		}

		/// <summary>
		/// Reads Zusammenfassung, so it must follow Berechne; the line colors are updated after
		/// both tables are filled.
		/// </summary>
		public void BaueInformation()
		{
			BaueTabelleOben();
			BaueTabelleUnten();
			Tabelle_Oben.UdateLineColor();
			Tabelle_Unten.UdateLineColor();
		}

		/// <summary>
		/// Names column; only the lower table gets "Ges." as a last row, which lines up with the
		/// total rows of its other columns.
		/// </summary>
		private void AddTabellespalte_Name(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("", "", T_TableTextAusrichtung.Right);
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				string S = pBer.Name;
				pCol.AddColText(S);
			}
			if (Tabelle == Tabelle_Unten)
			{
				pCol.AddColText("Ges.");
			}
		}

		/// <summary>
		/// Legend column: empty text, "123" only reserves width, and the cell background shows the
		/// region's color and hatch.
		/// </summary>
		private void AddTabellespalte_Grafik(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("", "", T_TableTextAusrichtung.Right);
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				CTabelleItem pItem = pCol.AddColText("");
				pItem.m_TempTextFuerBreite = "123";
				pItem.m_FGColor = Color.Transparent;
				pItem.m_BGColor = pBer.Bereichfaerbung.ColorBereich_Dokument;
				pItem.m_BGHatchStyle = pBer.Bereichfaerbung.HatchStyle_Dokument;
			}
		}

		/// <summary>
		/// Each row shows the rounded Flaeche of the lead region, while the total row sums the
		/// unrounded Gesamtflaeche of each summary.
		/// </summary>
		private void AddTabellespalte_Flaeche(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Fläche", "[m²]", T_TableTextAusrichtung.Right);
			var dGesamtWindsog = (double) 0;
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.Flaeche, 2, true));
				dGesamtWindsog += Zusammenfassung[i].Gesamtflaeche;
			}

			pCol.AddColText(CCommon.FormatLocale(dGesamtWindsog, 2, true));
		}

		private void AddTabellespalte_Windsog(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Windsog", "[kN/m²]", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.LastUndBeiwerte.LastWindsog, 3, true));
			}
		}

		private void AddTabellespalte_Auflast(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();

			// Under the 2009 rule the header and the values show the resistance of the covering
			// instead of the entered load.
			CTabellenSpalte pCol = new CTabellenSpalte(pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009 ? "Aufl./Widerst." : "Auflast", "[kN/m²]", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				// Under the 2009 rule: the covering resistance when a clip layout is found for the
				// region, otherwise 0.
				var dAuflast = pBer.LastUndBeiwerte.Auflast;
				if (pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
				{
					CZiegelKlammerVerlegung pItem;
					if (pWindsogBerechnung.GetZiegelKlammerVerlegung(pBer, out pItem))
					{
						dAuflast = pWindsogBerechnung.GetWiderstandDeckung(pBer, pItem);
					}
					else
					{
						dAuflast = 0;
					}
				}
				pCol.AddColText(CCommon.FormatLocale(dAuflast, 3, true));
			}
		}

		private void AddTabellespalte_Last(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("res. Last", "[kN/m²]", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.LastUndBeiwerte.Last, 3, true));
			}
		}

		private void AddTabellespalte_BefJeQM_Soll(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Bef", "[1/m²]", T_TableTextAusrichtung.Right);
			var dFlaeche = (double) 0;
			var iAnzahl = 0;
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.BefestigerJeQM_Soll, 2, true));
				dFlaeche += Zusammenfassung[i].Gesamtflaeche;
				iAnzahl += pBer.BefestigerAnzahl_Soll;
			}
			if (dFlaeche > 0)
			{
				pCol.AddColText(CCommon.FormatLocale(iAnzahl/dFlaeche, 2, true));
			}
		}

		private void AddTabellespalte_BefAnzahl_Soll(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Bef", "[Stk]", T_TableTextAusrichtung.Right);
			var iGesamt = 0;
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText($"{pBer.BefestigerAnzahl_Soll}");
				iGesamt += pBer.BefestigerAnzahl_Soll;
			}
			pCol.AddColText($"{iGesamt}");
		}

		/// <summary>
		/// The total row is the total of optimised fasteners divided by the total area, e.g. 30
		/// fasteners over 12 m² give 2.50; with no area, no total row is added.
		/// </summary>
		private void AddTabellespalte_BefJeQM_Optimierung(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Bef", "[1/m²]", T_TableTextAusrichtung.Right);
			var dFlaeche = (double) 0;
			var iAnzahl = 0;
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.BefestigerJeQM_Optimierung, 2, true));
				dFlaeche += Zusammenfassung[i].Gesamtflaeche;
				iAnzahl += pBer.BefestigerAnzahl_Optimierung;
			}

			if (dFlaeche > 0)
			{
				pCol.AddColText(CCommon.FormatLocale(iAnzahl / dFlaeche, 2, true));
			}
		}

		/// <summary>
		/// Shows ceq with up to 6 decimals, trailing zeros removed.
		/// </summary>
		private void AddTabellespalte_FaktorFachregel2009(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("ceq", "", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale_OhneNullenAmEnde(pBer.ceq, 6, true));
			}
		}

		private void AddTabellespalte_Staudruck(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Staudruck", "[kN/m²]", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.Staudruck, 3, true));
			}
		}

		private void AddTabellespalte_CPE(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("cpe", "", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.LastUndBeiwerte.cpe, 3, true));
			}
		}

		private void AddTabellespalte_CPI(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("cpi", "", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.LastUndBeiwerte.cpi, 3, true));
			}
		}

		private void AddTabellespalte_SF(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("SF", "", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText(CCommon.FormatLocale(pBer.SF, 2, true));
			}
		}

		/// <summary>
		/// Loads below 0.0005 count as none, since they would show as zero at the 3 decimals used
		/// in the load column.
		/// </summary>
		private bool HabeEinenBereichMitAuflast()
		{
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				if (Math.Abs(pBer.LastUndBeiwerte.Auflast) > 0.0005)
				{
					return true;
				}
			}

			return false;
		}

		private string GetHinweistextBefArt(CWindsogBerechnung WindsogBerechnung)
		{
			switch (WindsogBerechnung.m_BefestigungsArt)
			{
				case T_WindsogSteildachBefestigungsArt.Ziegel:
				{
					var s = $"{WindsogBerechnung.m_ZiegelKlammer.GetName(true, true, false)}: {CCommon.FormatLocale(WindsogBerechnung.m_ZiegelKlammer.GetAnzahlZiegelJeQM(true), 2, true)} Stk/m² * {CCommon.FormatLocale(WindsogBerechnung.m_ZiegelKlammer.m_Gewicht, 2, true)} kg/Stk = {CCommon.FormatLocale(WindsogBerechnung.m_ZiegelKlammer.GetGewichtZiegel(), 2, true)} kg/m²";
					if (WindsogBerechnung.m_ZiegelKlammer.m_DoppeltBerechnen)
					{
						s += "\rDie Ziegel werden doppelt verlegt.";
					}
					return s;
				}
				case T_WindsogSteildachBefestigungsArt.BahnBef:
				case T_WindsogSteildachBefestigungsArt.Auflast:
				case T_WindsogSteildachBefestigungsArt.Verklebung:
					return "";
				case T_WindsogSteildachBefestigungsArt.Schiefer:
					return $"Kleinformatigem Deckmaterial, das nach handwerklichen Regeln direkt befestigt wird, z.B. Schiefer oder Faserzementplatten, gilt lt. ZVDH Fachregel Windsog Punkt 4.1 als ausreichend sicher gegen Windsog.\rDas Befestigungsschema wird für eine Lastaufnahme von {CCommon.FormatLocale(WindsogBerechnung.GetBemessungslast(), 2, true)} kN je Stift angegeben.";
				case T_WindsogSteildachBefestigungsArt.Metalldeckung:
				{
					return $"Eindeckung mit {WindsogBerechnung.m_Metalldeckung.m_Material} {CCommon.FormatLocale(WindsogBerechnung.m_Metalldeckung.m_Dicke, 1, true)} mm = {CCommon.FormatLocale(WindsogBerechnung.m_Metalldeckung.m_Gewicht, 2, true)} kg/m²";
				}
				default:
					return "";
			}
		}

		private string GetAuflastTextMitDachneigung(CBerechnungsObjectBereich pBereich, string BezeichnungAuflast)
		{
			var dDachneigung = CWindsogBerechnung.GetDachneigungAberBeiGaubeDieDerHauptflaeche(pBereich.pKantenBerechnung.pBerechnungsObject);
			return $"{BezeichnungAuflast} DN({CCommon.FormatLocale_OhneNullenAmEnde(dDachneigung, 2, true)}°)";
		}

		private void AddAuflastenTextzeile(List<string> Auflasten, CBerechnungsObjectBereich pBereich, string BezeichnungAuflast, string AuflastText, double Auflast)
		{
			var s1 = GetAuflastTextMitDachneigung(pBereich, BezeichnungAuflast);

			var s = $"{s1}: {AuflastText} = {CCommon.FormatLocale(Auflast, 3, true)} kN/m²";
			CListHelper.SortAddIfNotExist(Auflasten, s, true /*bUseIg_Text*/, false /*AddAlways*/, out _);
		}

		private void GetAuflastenText(List<string> Auflasten)
		{
			List<string> Auflasten_hinten = new List<string>();

			var pWindsogBerechnung = GetWindsogBerechnung();

			var s = GetHinweistextBefArt(pWindsogBerechnung);

			if (!string.IsNullOrEmpty(s))
			{
				CListHelper.AddIfNotExist(Auflasten_hinten, s);
			}

			// Eigenlast hinzufügen, falls Nebenbedingung verletzt
			if (pWindsogBerechnung.IstNebenbedinungVerletzt_Fachregel2010OhnePruefzeugnis(pWindsogBerechnung.m_ZiegelKlammer))
			{
				string s1;

				s1 = $"Eigenlast: {pWindsogBerechnung.GetEigenlastZiegelAlsFormel(true)} = {CCommon.FormatLocale(pWindsogBerechnung.GetEigenlastZiegel(), 3, true)} kN/m²";
				Auflasten_hinten.Add(s1);
			}

			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;

				var s1 = "Auflast";
				var s2 = pWindsogBerechnung.GetAuflastAlsFormel(pBer, true);
				var dAuflastNeu = pWindsogBerechnung.GetAuflast(pBer);
				if (!string.IsNullOrEmpty(s2))
				{
					AddAuflastenTextzeile(Auflasten, pBer, s1, s2, dAuflastNeu);
				}

				if (pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
				{
					CZiegelKlammerVerlegung pItem;
					if (pWindsogBerechnung.GetZiegelKlammerVerlegung(pBer, out pItem))
					{
						var i1 = (int)( pItem.Teiler + 0.5);
						if (i1 != 0)
						{
							s1 = $"Widerstand 1:{i1}";
							s2 = pWindsogBerechnung.GetWiderstandTeilwBefestigteDachziegelAlsFormel(pBer, i1, true);

							dAuflastNeu = pWindsogBerechnung.GetWiderstandDeckung(pBer, pItem);
							if ((s2 != null) && (s2.Length > 0))
								AddAuflastenTextzeile(Auflasten, pBer, s1, s2, dAuflastNeu);

						}
					}
				}
			}

			for (var i=0; i < Auflasten_hinten.Count; i++)
			{
				Auflasten.Insert(i, Auflasten_hinten[i]);
			}
		}

		private bool IstNebenbedinungVerletzt_Fachregel2010OhnePruefzeugnis(CWindsogSteildachZiegel pItem)
		{
			return GetWindsogBerechnung().IstNebenbedinungVerletzt_Fachregel2010OhnePruefzeugnis(pItem);
		}

		/// <summary>
		/// Column order of the upper table: cpi only for open buildings, ceq only under the 2009
		/// rule. The 2009 rule ends with wind suction and resistance; otherwise the load column
		/// appears only if a region has load, followed by the resulting load.
		/// </summary>
		private void BaueTabelleOben()
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			Tabelle_Oben.Clear();
			AddTabellespalte_Name(Tabelle_Oben);
			AddTabellespalte_Grafik(Tabelle_Oben);

			AddTabellespalte_Staudruck(Tabelle_Oben);
			AddTabellespalte_CPE(Tabelle_Oben);
			if (pWindsogBerechnung.m_OffenArt == T_WindsogSteildachGebaeudeOffenTyp.Offen)
				AddTabellespalte_CPI(Tabelle_Oben);
			if (pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
				AddTabellespalte_FaktorFachregel2009(Tabelle_Oben);
			AddTabellespalte_SF(Tabelle_Oben);
			if (pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
			{
				AddTabellespalte_Windsog(Tabelle_Oben);
				AddTabellespalte_Auflast(Tabelle_Oben);
			}
			else
			{
				if (HabeEinenBereichMitAuflast())
				{
					AddTabellespalte_Auflast(Tabelle_Oben);
				}
				AddTabellespalte_Last(Tabelle_Oben);
			}

			Tabelle_Oben.Normalisiere();
		}

		/// <summary>
		/// Clip spacing for metal roofing derived from each region's target fasteners per m².
		/// </summary>
		private void AddTabellespalte_Metalldeckung_Haftabstand(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			CTabellenSpalte pCol = new CTabellenSpalte("Haftabst.", "[mm]", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				var iAb = pWindsogBerechnung.m_Metalldeckung.GetBefAbstand(pBer.BefestigerJeQM_Soll);
				pCol.AddColText($"{iAb}");
			}
		}

		/// <summary>
		/// A cell is flagged as an error when no clip layout is found; its text still comes from
		/// the returned layout.
		/// </summary>
		private void AddTabellespalte_KlammerVerlegung(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			CTabellenSpalte pCol = new CTabellenSpalte("Befestigung", "", T_TableTextAusrichtung.Left);

			Tabelle.Add(pCol);
			CZiegelKlammerVerlegung ZiegelKlammer;
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				var bFehler = !pWindsogBerechnung.GetZiegelKlammerVerlegung(pBer, out ZiegelKlammer);
				pCol.AddErrorColText(ZiegelKlammer.BezeichnungKurz, bFehler);
			}
		}

		/// <summary>
		/// Effective sheet width for the schema's sheet index; ":n" is appended when the seam
		/// mid-fastening factor is above 1, and "(!)" on a mid-fastening error.
		/// </summary>
		private void AddTabellespalte_Bahnbreite(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			CTabellenSpalte pCol = new CTabellenSpalte("Bahn", "[m]", T_TableTextAusrichtung.Right);

			CWindsogSteildachBahnBefestigerBefestigungsschema BefestSchema = new CWindsogSteildachBahnBefestigerBefestigungsschema();
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pWindsogBerechnung.GetBefestigungsSchema(pBer, BefestSchema);
				var dBreite = pWindsogBerechnung.m_BahnBef.GetBahnbreiteWirksam(BefestSchema.BahnIndex);
				
				var sTxt = CCommon.FormatLocale(dBreite, 2, true);
				var bFehler = BefestSchema.Fehler_FaktorMittenbefestigung;
				if (BefestSchema.FaktorMittenbefestigung_Naht > 1)
				{
					sTxt += $":{BefestSchema.FaktorMittenbefestigung_Naht}";
				}

				if (bFehler)
				{
					sTxt += "(!)";
				}

				pCol.AddErrorColText(sTxt, bFehler);
			}
		}

		/// <summary>
		/// On trapezoidal sheet the spacing is given in top flanges: "jeder" for factor 1, "jeder
		/// 3." for factor 3; otherwise the spacing in mm.
		/// </summary>
		private void AddTabellespalte_BefAbstand(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			CTabellenSpalte pCol;
			CWindsogSteildachBahnBefestigerBefestigungsschema BefestSchema = new CWindsogSteildachBahnBefestigerBefestigungsschema();
			if (pWindsogBerechnung.m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech)
			{
				pCol = new CTabellenSpalte("BefAbstand", "[Obergurt]", T_TableTextAusrichtung.Right);
			}
			else
			{
				pCol = new CTabellenSpalte("BefAbstand", "[mm]", T_TableTextAusrichtung.Right);
			}
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pWindsogBerechnung.GetBefestigungsSchema(pBer, BefestSchema);
				if (pWindsogBerechnung.m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech)
				{
					if (BefestSchema.FaktorObergurt == 1)
					{
						pCol.AddColText("jeder");
					}
					else
					{
						pCol.AddColText($"jeder {BefestSchema.FaktorObergurt}.");
					}
				}
				else
				{
					pCol.AddColText($"{BefestSchema.BefestAbstand}");
				}
			}
		}

		/// <summary>
		/// Line spacing per region, with "(!)" and error flag when the schema reports a spacing
		/// error.
		/// </summary>
		private void AddTabellespalte_LinienAbstand(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			CTabellenSpalte pCol = new CTabellenSpalte("LinienAbst", "[mm]", T_TableTextAusrichtung.Right);
			CWindsogSteildachBahnBefestigerBefestigungsschema BefestSchema = new CWindsogSteildachBahnBefestigerBefestigungsschema();
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pWindsogBerechnung.GetBefestigungsSchema(pBer, BefestSchema);
				var sAbstandLinien = $"{BefestSchema.AbstandLinien}";
				if (BefestSchema.Fehler_AbstandLinien)
				{
					sAbstandLinien += "(!)";
				}
				pCol.AddErrorColText(sAbstandLinien, BefestSchema.Fehler_AbstandLinien);
			}
		}

		/// <summary>
		/// The height column exists only when the load material has a positive unit weight;
		/// GetAuflast_IN_M uses m_Last as the kN/m³ divisor.
		/// </summary>
		private bool HabeTabellespalte_BefAuflast_HOEHE()
		{
			return GetWindsogBerechnung().m_AuflastItem.m_Last > 0;
		}

		/// <summary>
		/// kN per m² of roof to kg per m²: kn·1000/9.81/cos(DN). Example: 0.5 kN at 30° gives
		/// 500/9.81/0.866 ≈ 58.85 kg. The cosine is held at 1e-8 or more so that 90° does not
		/// divide by zero.
		/// </summary>
		private static double Umrechnen_KN_in_KG(double kn, double Dachneigung)
		{
			Dachneigung = Dachneigung*Math.PI / 180.0;
			var fakt = Math.Cos(Dachneigung);
			if (Math.Abs(fakt) < 0.00000001)
			{
				fakt = 0.00000001;
			}
			return kn * 1000 / 9.81 / fakt;
		}

		/// <summary>
		/// Inverse of the conversion above: cos(DN)·kg·9.81/1000, e.g. 58.85 kg at 30° gives about
		/// 0.5 kN.
		/// </summary>
		private static double Umrechnen_KG_in_KN(double kg, double Dachneigung)
		{
			Dachneigung = Dachneigung * Math.PI / 180.0;
			return Math.Cos(Dachneigung) * kg * 9.81 / 1000;
		}

		/// <summary>
		/// Layer height in m = load in kN/m² divided by unit weight in kN/m³, rounded up to 3
		/// decimals, e.g. 0.5 / 20 = 0.025 m.
		/// </summary>
		private static double GetAuflast_IN_M(double kg_JE_M2, double KN_JE_M3, double Dachneigung)
		{
			var dRes = Umrechnen_KG_in_KN(kg_JE_M2, Dachneigung) / KN_JE_M3;

			CRunden.SicherAufrunden(ref dRes, 3);

			return dRes;
		}

		/// <summary>
		/// Required ballast in kg/m² is the wind suction with factor 1.1, converted at the slope of
		/// the surface (of the main surface for a dormer) and rounded up to 2 decimals. Example:
		/// 0.5 kN/m² at 0° gives 0.55 kN, about 56.07 kg. If the resulting layer height is below
		/// the minimum height, the weight of the minimum height is used instead; with 0.05 m and 20
		/// kN/m³ that is 1 kN, about 101.94 kg.
		/// </summary>
		private double GetBefAuflast_JEQM(CBerechnungsObjectBereich pBereich)
		{
			CWindsogBerechnung Berechnung = GetWindsogBerechnung();

			double dSog = Math.Abs(pBereich.LastUndBeiwerte.LastWindsog) * 1.1;

			double dDN = CWindsogBerechnung.GetDachneigungAberBeiGaubeDieDerHauptflaeche(pBereich.pKantenBerechnung.pBerechnungsObject);

			double dRes = Umrechnen_KN_in_KG(dSog, dDN);

			CRunden.SicherAufrunden(ref dRes, 2);
			

			if (HabeTabellespalte_BefAuflast_HOEHE())
			{
				double dAuflastHoehe = GetAuflast_IN_M(dRes, Berechnung.m_AuflastItem.m_Last, dDN);

				if (dAuflastHoehe < Berechnung.m_AuflastItem.m_Mindesthoehe)
				{
					dRes = Umrechnen_KN_in_KG(Berechnung.m_AuflastItem.m_Mindesthoehe * Berechnung.m_AuflastItem.m_Last, dDN);
					CRunden.SicherAufrunden(ref dRes, 2);
				}
			}

			return dRes;
		}

		/// <summary>
		/// The total row is the area-weighted mean height, e.g. 10 m² at 0.03 m and 30 m² at 0.05 m
		/// give (0.3 + 1.5) / 40 = 0.045 m; with no area it is 0. dSummeLaenge holds each row value
		/// first and the total at the end.
		/// </summary>
		private void AddTabellespalte_BefAuflast_HOEHE(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			if (!HabeTabellespalte_BefAuflast_HOEHE())
			{
				return;
			}

			CTabellenSpalte pCol = new CTabellenSpalte("Auflast", "m", T_TableTextAusrichtung.Right);
			double dSummeFlaeche = 0;
			double dSummeLaenge;
			double dMittelLaenge = 0;

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				dSummeFlaeche += pBer.Flaeche;

				double dDN = CWindsogBerechnung.GetDachneigungAberBeiGaubeDieDerHauptflaeche(pBer.pKantenBerechnung.pBerechnungsObject);

				dSummeLaenge = GetAuflast_IN_M(GetBefAuflast_JEQM(pBer), pWindsogBerechnung.m_AuflastItem.m_Last, dDN);

				CRunden.AufrundenAufNachkommastellen(ref dSummeLaenge, 3);

				dMittelLaenge += pBer.Flaeche * dSummeLaenge;
				pCol.AddColText(CCommon.FormatLocale(dSummeLaenge, 3, true));
			}

			if (Math.Abs(dSummeFlaeche) < 0.00001)
			{
				dSummeLaenge = 0;
			}
			else
			{
				dSummeLaenge = dMittelLaenge/ dSummeFlaeche;
			}

			CRunden.AufrundenAufNachkommastellen(ref dSummeLaenge, 3);
			
			pCol.AddColText(CCommon.FormatLocale(dSummeLaenge, 3, true));
		}

		/// <summary>
		/// Each region's ballast in kg is kg/m² times area, rounded up to 1 decimal; the sum is
		/// also stored in BefAuflast_Gesamt.
		/// </summary>
		private void AddTabellespalte_BefAuflast_Gesamt(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Auflast", "kg", T_TableTextAusrichtung.Right);
			double dSumme = 0;

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				double dWert = GetBefAuflast_Gesamt(pBer);
				
				dSumme += dWert;

				pCol.AddColText(CCommon.FormatLocale(dWert, 1, true));
			}
			BefAuflast_Gesamt = dSumme;
			pCol.AddColText(CCommon.FormatLocale(dSumme, 1, true));
		}

		private double GetBefAuflast_Gesamt(CBerechnungsObjectBereich pBereich)
		{
			double dWert = GetBefAuflast_JEQM(pBereich) * pBereich.Flaeche;
			CRunden.SicherAufrunden(ref dWert, 1);
			return dWert;
		}

		/// <summary>
		/// The total row is the total kg divided by the total area, rounded up to 2 decimals and
		/// stored in BefAuflast_JeQM; with no area it is 0.
		/// </summary>
		private void AddTabellespalte_BefAuflast_JEQM(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Auflast", "kg/m²", T_TableTextAusrichtung.Right);
			double dGesamtgew = 0;
			double dGesamtflaeche = 0;

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				dGesamtgew += GetBefAuflast_Gesamt(pBer);
				dGesamtflaeche += pBer.Flaeche;

				pCol.AddColText(CCommon.FormatLocale(GetBefAuflast_JEQM(pBer), 2, true));
			}
			BefAuflast_JeQM = dGesamtflaeche > 0 ? dGesamtgew / dGesamtflaeche : 0;
			CRunden.SicherAufrunden(ref BefAuflast_JeQM, 2);

			pCol.AddColText(CCommon.FormatLocale(BefAuflast_JeQM, 2, true));
		}

		/// <summary>
		/// Always reads sheet index 0, so every row shows the same width.
		/// </summary>
		private void AddTabellespalte_BahnbreiteVerklebung(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			CTabellenSpalte pCol = new CTabellenSpalte("Bahn", "[m]", T_TableTextAusrichtung.Right);

			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				var dBreite = pWindsogBerechnung.m_BahnKleber.GetBahnbreiteWirksam(0);
				pCol.AddColText(CCommon.FormatLocale(dBreite, 2, true));
			}
		}

		/// <summary>
		/// Also resets and fills AnzahlBefestigerGesamt_Optimiert as it goes.
		/// </summary>
		private void AddTabellespalte_BefAnzahl_Optimierung(CTabelle Tabelle)
		{
			CTabellenSpalte pCol = new CTabellenSpalte("Bef", "[Stk]", T_TableTextAusrichtung.Right);
			AnzahlBefestigerGesamt_Optimiert = 0;
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pCol.AddColText($"{pBer.BefestigerAnzahl_Optimierung}");
				AnzahlBefestigerGesamt_Optimiert += pBer.BefestigerAnzahl_Optimierung;

			}

			pCol.AddColText($"{AnzahlBefestigerGesamt_Optimiert}");
		}

		/// <summary>
		/// Tiles per region are the area times the tiles per m² of the selected tile, rounded with
		/// CRunden.Aufrunden; the sum is stored in AnzahlZiegelGesamt.
		/// </summary>
		private void AddTabellespalte_Ziegelanzahl(CTabelle Tabelle)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			CTabellenSpalte pCol = new CTabellenSpalte("Ziegel", "[Stk]", T_TableTextAusrichtung.Right);

			AnzahlZiegelGesamt = 0;
			Tabelle.Add(pCol);
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				pWindsogBerechnung.GetZiegelKlammerVerlegung(pBer, out var _);
				var iAnzahl = CRunden.Aufrunden(pBer.Flaeche*pWindsogBerechnung.m_ZiegelKlammer.GetAnzahlZiegelJeQM(true));
				AnzahlZiegelGesamt += iAnzahl;
				pCol.AddColText($"{iAnzahl}");
			}
			pCol.AddColText($"{AnzahlZiegelGesamt}");
		}

		/// <summary>
		/// Same total as the fastener count column, but without building a column; the note text of
		/// the lower table uses it.
		/// </summary>
		private int Get_AnzahlBefestigerGesamt_Optimiert()
		{
			AnzahlBefestigerGesamt_Optimiert = 0;
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				AnzahlBefestigerGesamt_Optimiert += pBer.BefestigerAnzahl_Optimierung;
			}

			return AnzahlBefestigerGesamt_Optimiert;
		}

		/// <summary>
		/// Name, legend and area columns first; the fastening type then picks the columns that
		/// follow. The note text is built last, and its lines are separated by '\r'.
		/// </summary>
		private void BaueTabelleUnten()
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			Tabelle_Unten.Clear();
			AddTabellespalte_Name(Tabelle_Unten);
			AddTabellespalte_Grafik(Tabelle_Unten);
			AddTabellespalte_Flaeche(Tabelle_Unten);

			switch (pWindsogBerechnung.m_BefestigungsArt)
			{
				case T_WindsogSteildachBefestigungsArt.Metalldeckung:
					AddTabellespalte_Metalldeckung_Haftabstand(Tabelle_Unten);
					break;
				case T_WindsogSteildachBefestigungsArt.Ziegel:
					AddTabellespalte_KlammerVerlegung(Tabelle_Unten);
					break;
				case T_WindsogSteildachBefestigungsArt.BahnBef:
					AddTabellespalte_Bahnbreite(Tabelle_Unten);
					AddTabellespalte_BefAbstand(Tabelle_Unten);
					if (pWindsogBerechnung.m_BahnBef.m_Befestiger.m_Schema != T_WindsogSteildachBefestigungsSchema.Naht)
						AddTabellespalte_LinienAbstand(Tabelle_Unten);
					break;
				case T_WindsogSteildachBefestigungsArt.Schiefer:
					break;
				case T_WindsogSteildachBefestigungsArt.Auflast:
					break;
				case T_WindsogSteildachBefestigungsArt.Verklebung:
					break;
			}

			// Ballast gets height, kg/m² and kg; adhesive gets the sheet width; every other type
			// gets optimised fasteners per m² and their count.
			if (pWindsogBerechnung.m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.Auflast)
			{
				AddTabellespalte_BefAuflast_HOEHE(Tabelle_Unten);
				AddTabellespalte_BefAuflast_JEQM(Tabelle_Unten);
				AddTabellespalte_BefAuflast_Gesamt(Tabelle_Unten);
			}
			else if(pWindsogBerechnung.m_BefestigungsArt== T_WindsogSteildachBefestigungsArt.Verklebung)
			{
				AddTabellespalte_BahnbreiteVerklebung(Tabelle_Unten);
			}
			else
			{
				AddTabellespalte_BefJeQM_Optimierung(Tabelle_Unten);
				AddTabellespalte_BefAnzahl_Optimierung(Tabelle_Unten);
			}

			if (pWindsogBerechnung.m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.Ziegel)
			{
				AddTabellespalte_Ziegelanzahl(Tabelle_Unten);
			}

			Tabelle_Unten.Normalisiere();


			var s = new StringBuilder();
			switch (pWindsogBerechnung.m_BefestigungsArt)
			{
				case T_WindsogSteildachBefestigungsArt.Ziegel:
				{
					List<string> Arry = new List<string>();
					// The fastener line appears only when a region needs fasteners, and the load
					// per piece is left out under the 2009 rule.
					if (Get_AnzahlBefestigerGesamt_Optimiert() > 0)
					{
						if (pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
						{
							Arry.Add($"Befestigung:\t{pWindsogBerechnung.m_ZiegelKlammer.m_KlammerName}");
						}
						else
						{
							Arry.Add($"Befestigung:\t{pWindsogBerechnung.m_ZiegelKlammer.m_KlammerName} ({CCommon.FormatLocale(pWindsogBerechnung.m_ZiegelKlammer.m_KlammerLast, 3, true)} kN/Stk)");
						}
					}
					if (pWindsogBerechnung.m_ZiegelKlammer.m_DoppeltBerechnen)
					{
						Arry.Add("Die Ziegel werden doppelt verlegt.");
					}
					Arry.Add($"Versionsstand:\t{pWindsogBerechnung.m_ZiegelKlammer.m_VersionsStand}");
					if (pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
					{
						Arry.Add($"Prüfzeugnis:\t{pWindsogBerechnung.m_ZiegelKlammer.m_PruefzeugnissNummer}");
					}
					for (var i=0; i < Arry.Count; i++)
					{
						if (i > 0)
						{
							s.Append('\r');
						}

						s.Append(Arry[i]);
					}
					break;
				}
				case T_WindsogSteildachBefestigungsArt.BahnBef:
				{
					s.Append(
						$"{pWindsogBerechnung.m_BahnBef.m_BahnHersteller} {pWindsogBerechnung.m_BahnBef.m_BahnName}\r{CWindsogSteildachEinzelnerBefestigerItem.GetBefSchemaAlsText(pWindsogBerechnung.m_BahnBef.m_Befestiger.m_Schema)} mit {pWindsogBerechnung.m_BahnBef.m_Befestiger.m_BefTyp} {CCommon.FormatLocale(pWindsogBerechnung.m_BahnBef.m_Befestiger.m_Last, 3, true)} kN");
					if (pWindsogBerechnung.m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech)
					{
						s.Append($"\rObergurtabstand: {pWindsogBerechnung.m_ObergurtAbstand} mm");
					}
					break;
				}
				case T_WindsogSteildachBefestigungsArt.Metalldeckung:
				{
					s.Append(
						$"Zuschnittbreite: {pWindsogBerechnung.m_Metalldeckung.m_BreiteZuschnitt} mm\rScharenbreite: {pWindsogBerechnung.m_Metalldeckung.m_BreiteZuschnitt - pWindsogBerechnung.m_Metalldeckung.m_Falzverlust} mm\rBemessungslast: {CCommon.FormatLocale(pWindsogBerechnung.m_Metalldeckung.m_BemLast, 3, true)} kN/Haft");
					break;
				}
				case T_WindsogSteildachBefestigungsArt.Verklebung:
				{
					s.Append(
						$"Verklebung mit {pWindsogBerechnung.m_BahnKleber.m_BahnHersteller} {pWindsogBerechnung.m_BahnKleber.m_BahnName}");
					break;
				}
			}
			WSBerechnung_ZusatztextHinweise_TabelleUnten = s.ToString();
		}

		/// <summary>
		/// A text that is already contained anywhere in Grund, even as part of a longer text, is
		/// not added again; reasons are separated by a blank line.
		/// </summary>
		private void AddGrund(StringBuilder Grund, string Text)
		{
			if (Grund.ToString().Contains(Text))
			{
				return;
			}

			if (Grund.Length > 0)
			{
				Grund.Append("\r\r");
			}

			Grund.Append(Text);
		}

		/// <summary>
		/// True when an edge of any object has no entry or an entry without an assignment; an empty
		/// object list gives false.
		/// </summary>
		private bool HabeKantenOhneBerechnungszuordnung()
		{
			for (var i = 0; i < BerechnungsObjectArray.Count; i++)
			{
				var pBE = BerechnungsObjectArray[i];
				for (var j = 0; j < pBE.EdgesKantenBerechnungArray.Count; j++)
				{
					var pKBer = pBE.EdgesKantenBerechnungArray[j];
					if (pKBer.Count == 0)
						return true;
					foreach (var pKantenBerechnung in pKBer)
					{
						if (pKantenBerechnung.BerechnungszuordnungFehlt())
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Largest effective height of the regions; it starts at 0, so with no regions the result
		/// is 0.
		/// </summary>
		private double GetMaxWirksameHoehe()
		{
			var arHoehen = new List<double>();
			double max_Hoehe = 0;
			GetWirksameHoehen(arHoehen);
			foreach (double i in arHoehen)
			{
				max_Hoehe = Math.Max(max_Hoehe, i);
			}
			return max_Hoehe;
		}

		/// <summary>
		/// Adds each region's effective height to a sorted list, skipping values within 0.01 of one
		/// already there.
		/// </summary>
		public void GetWirksameHoehen(List<double> Hoehen)
		{
			for (var i = 0; i < Zusammenfassung.Count; i++)
			{
				var pZuBer = Zusammenfassung[i];
				var pBer = pZuBer.Bereich;
				CListHelper.SortedAddDoubleIfNotExist(Hoehen, pBer.WirksameHoehe, 0.01);
			}
		}

		/// <summary>
		/// Adds each surface's slope to a sorted list, skipping values within 0.01 of one already
		/// there.
		/// </summary>
		public void GetDachneigungen(List<double> DNArray)
		{
			for (var i = 0; i < BerechnungsObjectArray.Count; i++)
			{
				var pBE = BerechnungsObjectArray[i];
				CListHelper.SortedAddDoubleIfNotExist(DNArray, pBE.DachNeigung, 0.01);
			}
		}

		/// <summary>
		/// Collects every reason why the current state cannot be calculated and returns true only
		/// when none was found. It reads BerechnungsObjectArray and Zusammenfassung as the last
		/// Berechne left them. Since AddGrund skips texts already present, several surfaces below
		/// 10° yield the reason only once.
		/// </summary>
		public bool KannBerechnen(out string ResultGrund)
		{
			var pWindsogBerechnung = GetWindsogBerechnung();
			StringBuilder s = new StringBuilder();

			if (HabeKantenOhneBerechnungszuordnung())
			{
				AddGrund(s,"Es sind Kanten (Traufen, Firste, Ortgänge o.ä.) ohne Berechnungsgrundlage vorhanden. "
				 +"Bitte nehmen Sie eine Dachbereichszuordnung vor.");
			}

			if ((pWindsogBerechnung.m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.Verklebung)
				&& (!pWindsogBerechnung.m_BahnKleber.m_VollflaechigVerklebt)
				&& GetMaxWirksameHoehe() > 25)
			{
				AddGrund(s,"Verklebung ist pauschal nur bis 25 m zulässig.");
			}
			if (AnzahlDaecherInReihe >= 2 && pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
			{
				AddGrund(s,"Sheddächer können nicht nach Fachregel berechnet werden.");
			}
			if (pWindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
			{
				if (pWindsogBerechnung.m_ZiegelKlammer.m_ZiegelTyp == T_ZiegelTyp.Sonstiges)
				{
					AddGrund(s,"Ziegel vom Typ \"sonstiges\" können nach " + CBaseWindsogDaten.GetNameFachregel2009() + " nicht berechnet werden.");
				}
				else
				{
					double dmaxGewicht = 7;
					if (pWindsogBerechnung.m_ZiegelKlammer.m_Gewicht > dmaxGewicht)
					{
						AddGrund(s, $"Dachziegel/Dachsteine können nach {CBaseWindsogDaten.GetNameFachregel2009()} nur bis zu einer max. Eigenlast von {CCommon.FormatLocale(dmaxGewicht, 2, true)} kg berechnet werden.");
					}
				}
				// Tile size is the largest batten spacing times the largest cover width, e.g. 0.35
				// · 0.25 = 0.0875 m², well below the 0.4 limit.
				if (pWindsogBerechnung.m_ZiegelKlammer.m_LattweiteBis * pWindsogBerechnung.m_ZiegelKlammer.m_DeckbreiteBis > 0.4)
				{
					AddGrund(s,"Großformatige Ziegel können nur bis 0.4 m² " + CBaseWindsogDaten.GetNameFachregel2009() + " berechnet werden.");
				}
				if (pWindsogBerechnung.m_HoeheNN >= 1100)
				{
					AddGrund(s,"Es dürfen nur Höhe NN <1100 m nach " + CBaseWindsogDaten.GetNameFachregel2009() + " berechnet werden.");
				}
				if (pWindsogBerechnung.m_BefestigungsArt != T_WindsogSteildachBefestigungsArt.Ziegel)
				{
					AddGrund(s,"Es dürfen nur Ziegel/Dachsteine nach " + CBaseWindsogDaten.GetNameFachregel2009() + " berechnet werden.");
				}
				if (pWindsogBerechnung.m_LasteinzugArt != T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter)
				{
					AddGrund(s,"Für Berechnung nach " + CBaseWindsogDaten.GetNameFachregel2009() + " muss die Lasteinzugsfläche auf \"<= 1m²\" gestellt werden.");
				}
				for (var i = 0; i < BerechnungsObjectArray.Count; i++)
				{
					var pBE = BerechnungsObjectArray[i];

					// Dormer surfaces are exempt from the minimum slope of 10°.
					if (pBE.pOriginalPolygon.IstEigenschaft("Gaubenfläche"))
					{
						continue;
					}

					if (pBE.DachNeigung < 10)
					{
						AddGrund(s,"Es können nur Dächer ab 10 Grad nach " + CBaseWindsogDaten.GetNameFachregel2009() + " berechnet werden.");
					}
					
				}
			}
			
			ResultGrund = s.ToString();
			return string.IsNullOrEmpty(ResultGrund);
		}

		/// <summary>
		/// Same checks, with the reason text discarded.
		/// </summary>
		public bool KannBerechnen()
		{
			var s = "";
			return KannBerechnen(out s);
		}

		/// <summary>
		/// In flat-roof mode only the plain heading is returned; otherwise it names the part
		/// surface and its slope, with trailing zeros removed.
		/// </summary>
		public string GetUeberschriftTeilflaeche(CBerechnungsObject pBerechnungsObject, double Dachneigung)
		{
			if (m_FlachdachModus)
			{
				return $"Windsogberechnung";
			}
			return $"Windsogberechnung Teilfläche {pBerechnungsObject.Name}  (DN={CCommon.FormatLocale_OhneNullenAmEnde(Dachneigung, 2, true)}°)";
		}

		/// <summary>
		/// True when either table holds a cell flagged as an error.
		/// </summary>
		public bool HabeFehlerBeiVerlegung()
		{
			if (Tabelle_Oben.HabeFehler())
			{
				return true;
			}

			if (Tabelle_Unten.HabeFehler())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Polygon set that carries a view info object bound to the document and to itself;
		/// ZurueckmappenBereiche fills its MapPolygonBereich from each polygon to its region.
		/// </summary>
		public class CPolygonSetMitBereichsInfo : CPolygonSet
		{
			public CBaseWindsogView.CGetObjectInfoPagePolygonSet m_PageZusatzInfo;
			
			public CPolygonSetMitBereichsInfo(CBaseWindsogDocument _Doc)
			{
				m_PageZusatzInfo = new CBaseWindsogView.CGetObjectInfoPagePolygonSet(_Doc, this);
			}
		}
	}
}
