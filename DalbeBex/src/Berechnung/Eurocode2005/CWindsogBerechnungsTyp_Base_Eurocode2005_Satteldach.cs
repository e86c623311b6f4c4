using System;
using FenbeVan.DachTypen;

namespace DalbeBex.Berechnung.Eurocode2005
{
    /// <summary>
    /// Berechnungselemente die für ein gültigen Satteldach implementiert sind.
    /// </summary>
    public abstract class CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach : CWindsogBerechnungsTyp_Base_Eurocode2005
    {
        #region Konstruktoren

        /// <summary>
        /// Allgemeine Initialisierung
        /// </summary>
        /// <param name="_Haupttyp"></param>
        /// <param name="_Bezeichnung"></param>
        /// <param name="_BerechnungsName"></param>
        public CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach(string _Haupttyp, string _Bezeichnung, string _BerechnungsName)
            : base(_Haupttyp, _Bezeichnung, _BerechnungsName)
        {

        }

        #endregion


        #region allgemeine Hilfsmethoden

        /// <summary>
        /// Bereich J muss Berechnet werden.
        /// Das heisst aber auch, dass Bereich G und nicht Bereich H berechnet werden muss.
        /// </summary>
        /// <param name="pBerechnungsObject"></param>
        /// <returns></returns>
        protected static bool BraucheBereichJ(CBerechnungsObject pBerechnungsObject)
        {
            // Dach-Vorne
            if (pBerechnungsObject.RelIndexDachInReihe == CDachReihen.RelIndexDachInReihe_CPE_mit_Bereich_J_mit_FG)
            {
                // True only for relative index 0 or 1. Every other index, including negative ones,
                // falls through to false.
                return true;
            }

            // Dach-Hinten
            if (pBerechnungsObject.RelIndexDachInReihe == CDachReihen.RelIndexDachInReihe_CPE_mit_Bereich_J_ohne_FG)
            {
                return true;
            }

            // Compared with BraucheBereichF0G0: index 0 makes both helpers true, index 1 only this
            // one, index 3 only the other, and index 2 neither.
            return false;
        }

        /// <summary>
        /// die Bereiche F0 und G0 zur Berechnung benötigt
        /// </summary>
        /// <param name="pBerechnungsObject"></param>
        /// <returns></returns>
        protected static bool BraucheBereichF0G0(CBerechnungsObject pBerechnungsObject)
        {
            // Dach-Vorne
            if (pBerechnungsObject.RelIndexDachInReihe == CDachReihen.RelIndexDachInReihe_CPE_mit_Bereich_J_mit_FG)
            {
                // True only for relative index 0 or 3. This is a different pair from
                // BraucheBereichJ, which checks 0 and 1.
                return true;
            }

            // Dach-Hinten
            if (pBerechnungsObject.RelIndexDachInReihe == CDachReihen.RelIndexDachInReihe_CPE_ohne_Bereich_J_mit_FG)
            {
                return true;
            }
            // Any index other than 0 or 3 gives false, including 1, which BraucheBereichJ accepts.
            return false;
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-F

      
        /// <summary>
        /// Satteldach - Dachwinkel -10° und -30°: Windsog-Bereich-Tabelle F
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_F0_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // These rows are identical to InitTabellenCPEWertArray_F0 in the Pultdach class. The
            // two are separate copies.
            Array.Add(new CTabellenCPEWert(5d, -1.7d, -2.5d));
            Array.Add(new CTabellenCPEWert(10d, -1.3d, -2.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.9d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -1.5d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }


        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle F
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_F0_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // The Trogdach tables use rows at 5, 15, 30 and 45 with no row at 10. The Satteldach
            // tables next to them include a row at 10.
            Array.Add(new CTabellenCPEWert(5d, -2.3d, -2.5d));
            Array.Add(new CTabellenCPEWert(15d, -2.5d, -2.8d));
            Array.Add(new CTabellenCPEWert(30d, -1.1d, -2d));
            Array.Add(new CTabellenCPEWert(45d, -0.6d, -0.6d));
        }

        /// <summary>
        /// Satteldach - Dachwinkel [10 ; 30] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle F
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_F90_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // This table ends at 30, so it covers a shorter range than its Trogdach counterpart,
            // which goes to 45.
            Array.Add(new CTabellenCPEWert(5d, -1.6d, -2.2d));
            Array.Add(new CTabellenCPEWert(10d, -1.4d, -2.1d));
            Array.Add(new CTabellenCPEWert(15d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -1.1d, -1.5d));
        }

        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle F
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_F90_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.8d, -2.5d));
            Array.Add(new CTabellenCPEWert(15d, -1.9d, -2.5d));
            Array.Add(new CTabellenCPEWert(30d, -1.5d, -2.1d));
            Array.Add(new CTabellenCPEWert(45d, -1.4d, -2d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-G

        /// <summary>
        /// Satteldach - Dachwinkel -10° und -30°: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G0_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(10d, -1d, -1.7d));
            Array.Add(new CTabellenCPEWert(15d, -0.8d, -1.5d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -1.5d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }


        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G0_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(15d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -1.5d));
            Array.Add(new CTabellenCPEWert(45d, -0.6d, -0.6d));
        }

        /// <summary>
        /// Satteldach - Dachwinkel [10 ; 30] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G90_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(10d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(15d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -1.4d, -2d));
            Array.Add(new CTabellenCPEWert(45d, -1.4d, -2d));
            Array.Add(new CTabellenCPEWert(60d, -1.2d, -2d));
        }

        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G90_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.2d, -2d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-H

        /// <summary>
        /// Satteldach - Dachwinkel -10° und -30°: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H0_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // These rows are identical to InitTabellenCPEWertArray_H0 in the Pultdach class. The
            // two are separate copies.
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(10d, -0.4d, -0.7d));
            Array.Add(new CTabellenCPEWert(15d, -0.3d, -0.3d));
            Array.Add(new CTabellenCPEWert(30d, -0.2d, -0.2d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }


        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H0_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.9d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -0.8d));
        }

        /// <summary>
        /// Satteldach - Dachwinkel [10 ; 30] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H90_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.7d, -1.2d));
            Array.Add(new CTabellenCPEWert(10d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(45d, -0.9d, -1.2d));
            Array.Add(new CTabellenCPEWert(60d, -0.8d, -1d));
        }


        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H90_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.7d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -1d, -1.3d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-J

        /// <summary>
        /// Satteldach - Dachwinkel -10° und -30°: Windsog-Bereich-Tabelle J
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_J0_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // This table goes through the worst-case path in BerechneCPE_Satteldach. Any of its
            // rows can decide the result, not only the one near the actual pitch.
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(10d, -0.8d, -0.8d));
            Array.Add(new CTabellenCPEWert(15d, -1d, -1.5d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -0.5d));
        }


        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle J
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_J0_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // Like J0_Satteldach, this table is routed to the worst-case calculation, so every row
            // counts.
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(15d, -0.7d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -1.4d));
            Array.Add(new CTabellenCPEWert(45d, -1d, -1.5d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-I

        /// <summary>
        /// Satteldach - Dachwinkel -10° und -30°: Windsog-Bereich-Tabelle I
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_I0_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // Only three rows, ending at 15. The Trogdach counterpart continues to 45.
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(10d, -0.5d, -0.5d));
            Array.Add(new CTabellenCPEWert(15d, -0.4d, -0.4d));
        }

        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle I
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_I0_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(15d, -0.5d, -0.5d));
            Array.Add(new CTabellenCPEWert(30d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(45d, -0.7d, -0.7d));
        }


        /// <summary>
        /// Satteldach - Dachwinkel [10 ; 30] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle I
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_I90_Satteldach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(10d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(15d, -0.5d, -0.5d));
        }


        /// <summary>
        /// Trogdach - Dachwinkel [-45 ; 0] [10m*15m*h] [e=1.0m] [e,5%=2.5m]: Windsog-Bereich-Tabelle I
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_I90_Trogdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -0.9d, -1.2d));
        }

        #endregion


        /// <summary>
        /// die Methode überprüft welche Methode Unterstützt wird und berechnet entsprechend die CPE-Winte
        /// - serienmässige Berechnung des Cpe-Winte
        /// - spezielle Berechnung für den schlechtesten Fall im "dachwinkel"
        /// </summary>
        /// <param name="WindsogBerechnung"></param>
        /// <param name="pBereich"></param>
        /// <param name="Fct"></param>
        /// <returns></returns>
        protected static double BerechneCPE_Satteldach(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich, CTabellenCPEWertArray.T_InitTabellenCPEWertArray Fct)
        {
            // Delegate equality compares the method and its target. Only a delegate built directly
            // from one of the two J tables takes this branch. A lambda that wraps them, or a
            // multicast delegate, goes to the normal calculation instead.
            if (Fct == CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach.InitTabellenCPEWertArray_J0_Satteldach
            || Fct == CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach.InitTabellenCPEWertArray_J0_Trogdach)
            {
                // J zones take the worst value across roof pitches instead of the value at the
                // actual pitch.
                return CBaseWindsogBerechnungsTyp.BerechneCPE_SchlechtesterFallAnhandDachneigung(WindsogBerechnung, pBereich, Fct);
            }

            // Every other table, and a null Fct, is passed on unchanged to the normal pitch-based
            // calculation.
            return WindsogBerechnung.BerechneCPE(pBereich, Fct);
        }

    }
}
