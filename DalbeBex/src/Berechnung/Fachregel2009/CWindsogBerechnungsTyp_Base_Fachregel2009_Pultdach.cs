/*
 * Abstract mono-pitch (Pultdach) layer whose static methods fill a CTabellenCPEWertArray for the
 * different zones. Each method clears the passed array and then adds rows that pair an angle with
 * a CPE value, in ascending angle order. The methods match the T_InitTabellenCPEWertArray
 * signature, so they can be passed as the table delegate to BerechneCPE.
 */
using System;

namespace DalbeBex.Berechnung.Fachregel2009
{
   public abstract class CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach
      : CWindsogBerechnungsTyp_Base_Fachregel2009
   {
      public CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach(string _Haupttyp, string _Bezeichnung, string _BerechnungsName)
         : base(_Haupttyp, _Bezeichnung, _BerechnungsName)
      {
      }

      /// <summary>
      /// These four rows are the same as in
      /// InitTabellenCPEWertArray_Satteldach_Fachregel2009_Traufe in the Satteldach class. The
      /// table ends at 45 with a value of 0.
      /// </summary>
      public static void InitTabellenCPEWertArray_TraufeNiedrig(CTabellenCPEWertArray Array)
      {
         // Clearing first means that refilling an array that is used again replaces its rows
         // instead of appending a second set.
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -1.7));
         Array.Add(new CTabellenCPE1Wert(15, -1.5));
         Array.Add(new CTabellenCPE1Wert(30, -1.5));
         Array.Add(new CTabellenCPE1Wert(45, 0));
      }

      public static void InitTabellenCPEWertArray_Innen0(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -0.7));
         Array.Add(new CTabellenCPE1Wert(15, -0.3));
         Array.Add(new CTabellenCPE1Wert(30, -0.2));
         Array.Add(new CTabellenCPE1Wert(45, 0));
      }

      /// <summary>
      /// Unlike TraufeNiedrig and Innen0, this table runs past 45 up to 65.
      /// </summary>
      public static void InitTabellenCPEWertArray_PultOben(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -2.0));
         Array.Add(new CTabellenCPE1Wert(15, -2.0));
         Array.Add(new CTabellenCPE1Wert(30, -1.5));
         Array.Add(new CTabellenCPE1Wert(45, -0.5));
         Array.Add(new CTabellenCPE1Wert(60, -0.5));
         // Für über 60 Grad gleichen Streifen wie bei 60 Grad
         Array.Add(new CTabellenCPE1Wert(65, -0.5));
      }

      public static void InitTabellenCPEWertArray_Innen180(CTabellenCPEWertArray Array)
      {
         Array.Clear();
         Array.Add(new CTabellenCPE1Wert(10, -1.2));
         Array.Add(new CTabellenCPE1Wert(15, -1.2));
         Array.Add(new CTabellenCPE1Wert(30, -0.8));
         Array.Add(new CTabellenCPE1Wert(45, -0.7));
         Array.Add(new CTabellenCPE1Wert(60, -0.5));
         // Für über 60 Grad gleichen Streifen wie bei 60 Grad
         Array.Add(new CTabellenCPE1Wert(65, -0.5));
      }

      /// <summary>
      /// Its rows are the most negative among these Pultdach tables, ranging from -2.0 to -2.9.
      /// </summary>
      public static void InitTabellenCPEWertArray_Pultdach_Fachregel2009_Ortgang(CTabellenCPEWertArray Array)
      {
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -2.7));
         Array.Add(new CTabellenCPE1Wert(15, -2.9));
         Array.Add(new CTabellenCPE1Wert(30, -2.9));
         Array.Add(new CTabellenCPE1Wert(45, -2.4));
         Array.Add(new CTabellenCPE1Wert(60, -2.0));
         // Für über 60 Grad gleichen Streifen wie bei 60 Grad
         Array.Add(new CTabellenCPE1Wert(65, -2.0));
      }



      // auch die Faltdächer
      public static void InitTabellenCPEWertArray_Innen90(CTabellenCPEWertArray Array)
      {
         // The 65 row repeats the 60 value, as in PultOben, Innen180 and Ortgang.
         Array.Clear();

         Array.Add(new CTabellenCPE1Wert(10, -0.6));
         Array.Add(new CTabellenCPE1Wert(15, -1.2));
         Array.Add(new CTabellenCPE1Wert(30, -1.2));
         Array.Add(new CTabellenCPE1Wert(45, -1.2));
         Array.Add(new CTabellenCPE1Wert(60, -1.2));
         // Für über 60 Grad gleichen Streifen wie bei 60 Grad
         Array.Add(new CTabellenCPE1Wert(65, -1.2));
      }
   }
}
