/*
 * Shared static helpers for the Fachregel2009 wind-suction calculation types. They derive the
 * edge-strip width e as the smaller of twice the effective height and b, and round e or e/8 either
 * directly or against the tile's batten spacing or cover width. They also pick a substitute roof
 * pitch for the eave at a mansard kink and lay a strip "D" along penetration edges. They choose
 * the lower of the gable and mono-pitch CPE values according to which norm roof types the whole
 * document uses. Private helpers walk every object's edge arrays to collect the distinct norm roof
 * types.
 */
using System;
using System.Collections.Generic;


using ObbeNex;
using ObbeNex.Base;
using FenbeVan;
using FenbeVan.BasePolygon;




namespace DalbeBex.Berechnung.Fachregel2009
{
   public abstract class CWindsogBerechnungsTyp_Base_Fachregel2009
      : CBaseWindsogBerechnungsTyp
   {
      public CWindsogBerechnungsTyp_Base_Fachregel2009(string BerechnungsTypMenuName, string Name, string Stringtable_Name)
         : base(BerechnungsTypMenuName, Name, Stringtable_Name)
      {
      }




      public static double GetTrauflaenge(CKantenBerechnung pKantenBerechnung)
      {
         return GetTraufLaengeB(pKantenBerechnung);
      }

      public static double GetOtherLaenge(CKantenBerechnung pKantenBerechnung)
      {
         return GetOtherLaengeB(pKantenBerechnung);
      }

      /// <summary>
      /// e is the smaller of twice the effective height of this edge and b, unrounded. For example,
      /// an effective height of 6 and b = 10 give min(12, 10) = 10, while a height of 4 gives 8.
      /// </summary>
      public static double GetE_Direkt_Ungerundet(CWindsogBerechnung WindsogBerechnung, double b, CKantenBerechnung pKantenBerechnung)
      {
         return Math.Min(2 * WindsogBerechnung.GetWirksameHoehe(pKantenBerechnung), b);
      }

      /// <summary>
      /// This is e divided by 8, so e = 10 gives 1.25; the rounded variants below all start from
      /// this unrounded value.
      /// </summary>
      public static double GetE8_Direkt_Ungerundet(CWindsogBerechnung WindsogBerechnung, double b, CKantenBerechnung pKantenBerechnung)
      {
         return GetE_Direkt_Ungerundet(WindsogBerechnung, b, pKantenBerechnung) / 8;
      }

      public static double GetE_Direkt(CWindsogBerechnung WindsogBerechnung, double b, CKantenBerechnung pKantenBerechnung)
      {
         double result = GetE_Direkt_Ungerundet(WindsogBerechnung, b, pKantenBerechnung);
         // The rounding happens in place through the ref argument with precision 2, after the min
         // has been taken, so the rounding never affects which of the two inputs wins.
         CRunden.SicherAufrunden(ref result, 2);

         return result;
      }

      public static double GetE8_Direkt(CWindsogBerechnung WindsogBerechnung, double b, CKantenBerechnung pKantenBerechnung)
      {
         double result = GetE8_Direkt_Ungerundet(WindsogBerechnung, b, pKantenBerechnung);
         CRunden.SicherAufrunden(ref result, 2);

         return result;
      }

      public static double GetE8_BeachteZiegelmass_WieFuerTraufe(CWindsogBerechnung WindsogBerechnung, double b, CKantenBerechnung pKantenBerechnung)
      {
         double result;

         // The unrounded e/8 and the tile's m_LattweiteVon go to AufrundenAufGanzeVielfache, and
         // that result then gets the same two-digit SicherAufrunden step as GetE8_Direkt.
         result = CRunden.AufrundenAufGanzeVielfache(GetE8_Direkt_Ungerundet(WindsogBerechnung, b, pKantenBerechnung), WindsogBerechnung.m_ZiegelKlammer.m_LattweiteVon);
         CRunden.SicherAufrunden(ref result, 2);

         return result;
      }

      public static double GetE8_BeachteZiegelmass_WieFuerOrtgang(CWindsogBerechnung WindsogBerechnung, double b, CKantenBerechnung pKantenBerechnung)
      {
         double result;

         // This is identical to the Traufe variant, except that m_DeckbreiteVon is passed to
         // AufrundenAufGanzeVielfache instead of m_LattweiteVon.
         result = CRunden.AufrundenAufGanzeVielfache(GetE8_Direkt_Ungerundet(WindsogBerechnung, b, pKantenBerechnung), WindsogBerechnung.m_ZiegelKlammer.m_DeckbreiteVon);
         CRunden.SicherAufrunden(ref result, 2);

         return result;
      }

      /// <summary>
      /// The method returns true, with the neighbour's DachNeigung, only when three things hold:
      /// the edge is the eave of a mansard kink, exactly one neighbouring surface is found, and
      /// that neighbour is not lower than the own surface. Every false path leaves Dachneigung at
      /// 89.99, which is set first because the out parameter must be assigned on every return.
      /// </summary>
      public static bool GetDachneigung_WennTraufeDesMansardKnickes_DerHoeherenDachflaeche(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich, out double Dachneigung)
      {
         Dachneigung = 89.99;


         if (pBereich.pKantenBerechnung.IstTraufeDesMansardKnickes() == false)
         {
            return false;
         }


         CBerechnungsObjectArray Array = new CBerechnungsObjectArray();
         CNachbarFlaechen.GetNachbarFlaechen(WindsogBerechnung.pWindsogSteildachDoc, pBereich.pKantenBerechnung, Array);

         // Zero or several neighbours give no single surface to take the pitch from, so the own
         // pitch is kept.
         if (Array.Count != 1)
         {
            return false;
         }

         CBerechnungsObject pBerechnungsObject = Array[0];
         double o = pBereich.pKantenBerechnung.pBerechnungsObject.GetHoehe();

         // Equal heights pass this check, so a neighbour at the same height still supplies its
         // pitch.
         if (pBerechnungsObject.GetHoehe() < o)
         {
            // die Nachbarfläche ist niedriger als auch meine eigentliche Fläche
            return false;
         }


         Dachneigung = pBerechnungsObject.DachNeigung;


         return true;
      }

#region WindsogBerechnungsTyp_Fachregel2009_Durchdringungsbereich_anlegen

      /// <summary>
      /// A strip "D" is created only when the edge object exists, carries both Durchdringung_Wert_a
      /// and _b, and is not a LOGGIAKANTE_UNTEN. The larger of the two values must also be at least
      /// 0.5; any failed check returns without creating a strip.
      /// </summary>
      public static void WindsogBerechnungsTyp_Fachregel2009_Durchdringung_AnlegenBereiche(CBaseWindsogBerechnungsTyp BaseWindsogBerechnungsTyp,  CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
      {
         if (pKantenBerechnung == null || pKantenBerechnung.pEdgeBerechnungsObject == null)
         {
            return;
         }


         double d1, d2;


         if (pKantenBerechnung.pEdgeBerechnungsObject.IstEigenschaft("Durchdringung_Wert_a", out d1) == false)
         {
            return;
         }


         if (pKantenBerechnung.pEdgeBerechnungsObject.IstEigenschaft("Durchdringung_Wert_b", out d2) == false)
         {
            return;
         }




         if (pKantenBerechnung.pEdgeBerechnungsObject.IstEigenschaft("LOGGIAKANTE_UNTEN") == true)
         {
            return;
         }


         // For example, a = 0.4 and b = 0.3 give max 0.4 < 0.5, so no strip is made; a = 0.5
         // already passes.
         if (Math.Max(d1, d2) < 0.5)
         {
            // zu klein
            return;
         }

         // 'd' soll von 1m bis 2m gehen
         double d = Math.Max(d1, d2) / 2.0;
         // Halving and then clamping keeps d between 1 and 2. For example, max 3 gives 1.5, max
         // 0.6 gives 0.3 and is raised to 1, and max 5 gives 2.5 and is cut to 2.
         if (d < 1)
         {
            d = 1;
         }
         if (d > 2)
         {
            d = 2;
         }


         double dVon = d;
         double dBis = d;

         // Vertices[0] controls dVon and Vertices[1] controls dBis. A vertex flagged
         // LoggiaOhneRandbreitenverlaengerung sets its own end to 0, while the other end keeps d.
         CVertex Vertex1 = pKantenBerechnung.pEdgeBerechnungsObject.Vertices[0];
         CVertex Vertex2 = pKantenBerechnung.pEdgeBerechnungsObject.Vertices[1];


         if (Vertex1.IstEigenschaft("LoggiaOhneRandbreitenverlaengerung"))
         {
            dVon = 0;
         }
         if (Vertex2.IstEigenschaft("LoggiaOhneRandbreitenverlaengerung"))
         {
            dBis = 0;
         }


         BaseWindsogBerechnungsTyp.ModusRechtwinklig_AnlegenBereichStreifen(0, d, "D", pKantenBerechnung, dVon, dBis, false);

      }
#endregion










#region KantenZuordnung Dachtypen ubernehmen


      /// <summary>
      /// Null norm roof types are skipped, and AddIfNotExist keeps the list free of duplicates, so
      /// it holds each type at most once.
      /// </summary>
      private static void AddVerwendetenNormDachTyp(CBaseNormDachtyp pNormDachtyp, List<T_BaseNormDachtyp> Array)
      {
         if (pNormDachtyp == null)
         {
            return;
         }


         CListHelper.AddIfNotExist<T_BaseNormDachtyp>(Array, pNormDachtyp.GetTyp());
      }

      /// <summary>
      /// A null edge array is skipped rather than iterated.
      /// </summary>
      private static void AddVerwendeteNormDachTypen(CKantenBerechnungArray pKantenBerechnungArray, List<T_BaseNormDachtyp> Array)
      {
         if (pKantenBerechnungArray == null)
         {
            return;
         }

         foreach (CKantenBerechnung pKantenBerechnung in pKantenBerechnungArray)
         {
            AddVerwendetenNormDachTyp(pKantenBerechnung.pNormDachtyp, Array);
         }
      }

      private static void GetVerwendetesNormDachTypenArray(CBerechnungsObject pBerechnungsObject, List<T_BaseNormDachtyp> Array)
      {
         foreach (CKantenBerechnungArray pKantenBerechnungArray in pBerechnungsObject.EdgesKantenBerechnungArray)
         {
            AddVerwendeteNormDachTypen(pKantenBerechnungArray, Array);
         }
      }

      /// <summary>
      /// This covers every edge of every object in the document, not only the edge being
      /// calculated, so the result describes the whole calculation.
      /// </summary>
      private static void GetVerwendetesNormDachTypenArray(CWindsogBerechnung WindsogBerechnung, List<T_BaseNormDachtyp> Array)
      {
         foreach (CBerechnungsObject pBerechnungsObject in WindsogBerechnung.pWindsogSteildachDoc.BerechnungsObjectArray)
         {
            GetVerwendetesNormDachTypenArray(pBerechnungsObject, Array);
         }
      }

      private static bool HabeEinNormdach_PultdachInBerechnung(CWindsogBerechnung WindsogBerechnung)
      {
         List<T_BaseNormDachtyp> NormDachTypenArray = new List<T_BaseNormDachtyp>();

         GetVerwendetesNormDachTypenArray(WindsogBerechnung, NormDachTypenArray);

         // The result is true as soon as any edge anywhere in the document uses Pultdach.
         return NormDachTypenArray.IndexOf(T_BaseNormDachtyp.Pultdach) >= 0;
      }

      /// <summary>
      /// This is true if at least one collected type is not Pultdach. In a mixed document, both
      /// this check and the Pultdach check are true.
      /// </summary>
      private static bool HabeEinNormdach_AusserPultdachInBerechnung(CWindsogBerechnung WindsogBerechnung)
      {
         List<T_BaseNormDachtyp> NormDachTypenArray = new List<T_BaseNormDachtyp>();

         GetVerwendetesNormDachTypenArray(WindsogBerechnung, NormDachTypenArray);

         // alles außer Pultdach ist OK
         for (int i = 0; i < NormDachTypenArray.Count; i++)
         {
            if (NormDachTypenArray[i] != T_BaseNormDachtyp.Pultdach)
            {
               return true;
            }
         }


         return false;
      }
#endregion

      /// <summary>
      /// Each table is evaluated only if its roof type occurs in the document; otherwise its value
      /// stays 0. With both types present, -2.1 and -2.7 give -2.7. With only gable roofs, -1.5 is
      /// compared with 0 and gives -1.5. If neither type is used, the result is 0.
      /// </summary>
      public static double BerechneCPE_WieOrtgangPultOderSatteldach(CWindsogBerechnung WindsogBerechnung, double DachNeigung, CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf_Satteldach, CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf_Pultdach)
      {
         CTabellenCPEWertArray.T_InitTabellenCPEWertArray pNormSattelDachCPEFct = null;
         CTabellenCPEWertArray.T_InitTabellenCPEWertArray pNormPultDachCPEFct = null;
         double vSatteldachCPE = 0;
         double vPultdachCPE = 0;


         if (HabeEinNormdach_PultdachInBerechnung(WindsogBerechnung) == true)
         {
            pNormPultDachCPEFct = WerteTabelleAufruf_Pultdach;
         }
         if (HabeEinNormdach_AusserPultdachInBerechnung(WindsogBerechnung) == true)
         {
            pNormSattelDachCPEFct = WerteTabelleAufruf_Satteldach;
         }


         // 1. Satteldach
         if (pNormSattelDachCPEFct != null)
         {
            vSatteldachCPE = WindsogBerechnung.BerechneCPE(DachNeigung, pNormSattelDachCPEFct);
         }

         // 2. Pultdach
         if (pNormPultDachCPEFct != null)
         {
            vPultdachCPE = WindsogBerechnung.BerechneCPE(DachNeigung, pNormPultDachCPEFct);
         }


         // 3. Min davon
         return Math.Min(vSatteldachCPE, vPultdachCPE);
      }

   }





}
