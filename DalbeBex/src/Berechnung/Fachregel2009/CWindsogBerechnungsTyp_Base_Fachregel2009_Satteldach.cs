/*
 * Gable (Satteldach) and trough (Trogdach) tables come in pairs for the Traufe, First, Innen0,
 * Ortgang and Innen90 zones, and each pair is filled by clearing and adding angle and value rows.
 * The two tables of a pair can differ in length. BerechneCPE_Satteldach_Fachregel2009 picks the
 * CPE route by comparing the passed delegate with these table methods. Eave tables may take the
 * pitch of a higher neighbour at a mansard kink, First tables use the worst case by pitch, and all
 * other tables use the area's own data.
 */
using System;

using ObbeNex;
using FenbeVan;


namespace DalbeBex.Berechnung.Fachregel2009
{
   public abstract class CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach
      : CWindsogBerechnungsTyp_Base_Fachregel2009
   {
      public CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach(string _Haupttyp, string _Bezeichnung, string _BerechnungsName)
         : base(_Haupttyp, _Bezeichnung, _BerechnungsName)
      {
      }





      // Satteldächer
      public static void InitTabellenCPEWertArray_Satteldach_Fachregel2009_Traufe(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -1.7));
         Array.Add(new CTabellenCPE1Wert(15, -1.5));
         Array.Add(new CTabellenCPE1Wert(30, -1.5));
         Array.Add(new CTabellenCPE1Wert(45, 0));
      }

      // Trogdächer
      public static void InitTabellenCPEWertArray_Trogdach_Fachregel2009_Traufe(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -2.0));
         Array.Add(new CTabellenCPE1Wert(15, -2.0));
         Array.Add(new CTabellenCPE1Wert(30, -1.5));
         Array.Add(new CTabellenCPE1Wert(45, -0.6));
      }

      // Satteldächer
      // NICHT beim Trogdach
      public static void InitTabellenCPEWertArray_Satteldach_Fachregel2009_First(CTabellenCPEWertArray Array)
      {
         // The Satteldach First table stops at 30, while the Trogdach First table continues to 45.
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -0.8));
         Array.Add(new CTabellenCPE1Wert(15, -1.5));
         Array.Add(new CTabellenCPE1Wert(30, -0.5));
      }

      // Trogdächer
      public static void InitTabellenCPEWertArray_Trogdach_Fachregel2009_First(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -0.9));
         Array.Add(new CTabellenCPE1Wert(15, -1.2));
         Array.Add(new CTabellenCPE1Wert(30, -1.4));
         Array.Add(new CTabellenCPE1Wert(45, -1.5));
      }

      // Satteldächer
      public static void InitTabellenCPEWertArray_Satteldach_Fachregel2009_Innen0(CTabellenCPEWertArray Array)
      {
         // The Satteldach Innen0, Ortgang and Innen90 tables hold only rows for 10 and 15.
         Array.Clear();


         Array.Add(new CTabellenCPE1Wert(10, -0.5));
         Array.Add(new CTabellenCPE1Wert(15, -0.4));
      }

      // Trogdächer
      public static void InitTabellenCPEWertArray_Trogdach_Fachregel2009_Innen0(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -1.2));
         Array.Add(new CTabellenCPE1Wert(15, -1.2));
         Array.Add(new CTabellenCPE1Wert(30, -0.8));
      }

      // Satteldächer
      public static void InitTabellenCPEWertArray_Satteldach_Fachregel2009_Ortgang(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -2.1));
         Array.Add(new CTabellenCPE1Wert(15, -2.0));
      }

      // Trogdächer
      public static void InitTabellenCPEWertArray_Trogdach_Fachregel2009_Ortgang(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -2.5));
         Array.Add(new CTabellenCPE1Wert(15, -2.5));
         Array.Add(new CTabellenCPE1Wert(30, -2.1));
         Array.Add(new CTabellenCPE1Wert(45, -2.0));
      }

      // Satteldächer
      // auch die Faltdächer
      public static void InitTabellenCPEWertArray_Satteldach_Fachregel2009_Innen90(CTabellenCPEWertArray Array)
      {
         Array.Clear();


         Array.Add(new CTabellenCPE1Wert(10, -0.6));
         Array.Add(new CTabellenCPE1Wert(15, -0.5));
      }

      // Trogdächer
      // auch die Faltdächer
      public static void InitTabellenCPEWertArray_Trogdach_Fachregel2009_Innen90(CTabellenCPEWertArray Array)
      {
         // This Trogdach table holds a single row at 10.
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -1.2));
      }


#region BerechneCPE
      /// <summary>
      /// The routing works only if Fct is one of the named methods here, because each check
      /// compares the delegate with a method-group conversion of the same static method. A table
      /// passed from elsewhere always takes the general route.
      /// </summary>
      protected static double BerechneCPE_Satteldach_Fachregel2009(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich, CTabellenCPEWertArray.T_InitTabellenCPEWertArray Fct)
      {
         double DachneigungFuerCPEBerechnung;


         if (Fct == InitTabellenCPEWertArray_Satteldach_Fachregel2009_Traufe || Fct == InitTabellenCPEWertArray_Trogdach_Fachregel2009_Traufe)
         {
            // If the mansard lookup returns false, the eave table falls through. It does not match
            // the First check, so it ends in the general BerechneCPE call with the area itself.
            if (GetDachneigung_WennTraufeDesMansardKnickes_DerHoeherenDachflaeche(WindsogBerechnung, pBereich, out DachneigungFuerCPEBerechnung) == true)
            {
               return WindsogBerechnung.BerechneCPE(DachneigungFuerCPEBerechnung, Fct);
            }
         }


         // The First tables skip the mansard lookup and go to the worst-case calculation by pitch.
         if (Fct == InitTabellenCPEWertArray_Satteldach_Fachregel2009_First || Fct == InitTabellenCPEWertArray_Trogdach_Fachregel2009_First)
         {
            // jede volle Dachfläche
            return CBaseWindsogBerechnungsTyp.BerechneCPE_SchlechtesterFallAnhandDachneigung(WindsogBerechnung, pBereich, Fct);
         }


         // alle anderen Bereiche
         return WindsogBerechnung.BerechneCPE(pBereich, Fct);
      }
#endregion
   }
}
