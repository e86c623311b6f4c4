/*
 * Supplies static fillers that reset a CTabellenCPEWertArray and load it with fixed
 * CTabellenCPEWert rows, one filler per table suffix F0, F180, Ftief, Fhoch, G0, G180, G90, H0,
 * H0_Druck, H180, H90 and I90, plus two name constants. The abstract class only forwards its
 * constructor strings to CWindsogBerechnungsTyp_Base_Eurocode2005 and keeps no state, so the
 * fillers can be called in any order and as often as needed. Each row is built from three numbers.
 * In every table the first number rises strictly from 5, and in every row the third is never above
 * the second.
 */
using System;

namespace DalbeBex.Berechnung.Eurocode2005
{
    /// <summary>
    /// Berechnungselemente die für ein gültigen Pultdach implementiert sind.
    /// </summary>
    public abstract class CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach : CWindsogBerechnungsTyp_Base_Eurocode2005
    {
        /// <summary>
        /// The text equals the suffix of InitTabellenCPEWertArray_Fhoch; as a const its value is
        /// copied into calling code at build time, so changing it means rebuilding every caller.
        /// </summary>
        public const string PultdachNameFhoch = "Fhoch";
        /// <summary>
        /// Counterpart of PultdachNameFhoch, matching the suffix of InitTabellenCPEWertArray_Ftief.
        /// </summary>
        public const string PultdachNameFtief = "Ftief";

        #region Konstruktoren

        /// <summary>
        /// Allgemeine Initialisierung
        /// </summary>
        /// <param name="_Haupttyp"></param>
        /// <param name="_Bezeichnung"></param>
        /// <param name="_BerechnungsName"></param>
        public CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach(string _Haupttyp, string _Bezeichnung, string _BerechnungsName)
            : base(_Haupttyp, _Bezeichnung, _BerechnungsName)
        {

        }

        #endregion

        #region Tabellen.CPE

        #region Pultdach-30° - NationalerAnhangDeutschland

        /// <summary>
        /// Pultdach - Dachwinkel -30°: Windsog-Bereich-Tabelle F
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_F0(CTabellenCPEWertArray Array)
        {
            // Clearing first makes the method replace the contents of a reused array; without it a
            // second call would append another copy of all five rows.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.7d, -2.5d));
            Array.Add(new CTabellenCPEWert(10d, -1.3d, -2.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.9d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -1.5d));
            // With this zero row the table stops at 45; all five rows are identical to
            // InitTabellenCPEWertArray_F0_Satteldach but kept as a separate copy, so an edit here
            // does not reach the Satteldach table.
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }

        /// <summary>
        /// Pultdach - Dachwinkel -30°: Windsog-Bereich-Tabelle F
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_F180(CTabellenCPEWertArray Array)
        {
            // Unlike F0 this table has seven rows running on to 75 with no zero row, so its values
            // stay negative at 45 and above.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -2.3d, -2.5d));
            Array.Add(new CTabellenCPEWert(10d, -2.4d, -2.6d));
            Array.Add(new CTabellenCPEWert(15d, -2.5d, -2.8d));
            Array.Add(new CTabellenCPEWert(30d, -1.1d, -2.3d));
            Array.Add(new CTabellenCPEWert(45d, -0.6d, -1.3d));
            Array.Add(new CTabellenCPEWert(60d, -0.5d, -1d));
            Array.Add(new CTabellenCPEWert(75d, -0.5d, -1d));
        }

        /// <summary>
        /// Pultdach - Dachwinkel -30°: Windsog-Bereich-Tabelle Ftief
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_Ftief(CTabellenCPEWertArray Array)
        {
            // The third value stays at -2.4 from 5 to 15 and at -2 from 30 on, so across those
            // ranges only the second value changes.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -2.1d, -2.4d));
            Array.Add(new CTabellenCPEWert(10d, -1.8d, -2.4d));
            Array.Add(new CTabellenCPEWert(15d, -1.6d, -2.4d));
            Array.Add(new CTabellenCPEWert(30d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(45d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(60d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(75d, -1.2d, -2d));
        }

        /// <summary>
        /// Pultdach - Dachwinkel -30°: Windsog-Bereich-Tabelle Fhoch
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_Fhoch(CTabellenCPEWertArray Array)
        {
            // At every row both values are equal to or more negative than the matching row of
            // InitTabellenCPEWertArray_Ftief; at 15, for example, Fhoch has -2.4 and -2.9 against
            // -1.6 and -2.4 in Ftief.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -2.1d, -2.6d));
            Array.Add(new CTabellenCPEWert(10d, -2.2d, -2.7d));
            Array.Add(new CTabellenCPEWert(15d, -2.4d, -2.9d));
            Array.Add(new CTabellenCPEWert(30d, -2.1d, -2.9d));
            Array.Add(new CTabellenCPEWert(45d, -1.5d, -2.4d));
            Array.Add(new CTabellenCPEWert(60d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(75d, -1.2d, -2d));
        }

        #endregion

        #region Pultdach-30° - NationalesAnwendungsDokument_ÖsterreichNorm

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G0(CTabellenCPEWertArray Array)
        {
            // All five rows equal InitTabellenCPEWertArray_G0_Satteldach as an independent copy,
            // and like F0 the table ends with a zero row at 45.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(10d, -1d, -1.7d));
            Array.Add(new CTabellenCPEWert(15d, -0.8d, -1.5d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -1.5d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G180(CTabellenCPEWertArray Array)
        {
            // G180 repeats -1.3 and -2 for 5, 10 and 15, then moves toward zero and ends at 45
            // with both values -0.5.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(10d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(15d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -1.5d));
            Array.Add(new CTabellenCPEWert(45d, -0.5d, -0.5d));
        }

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G90(CTabellenCPEWertArray Array)
        {
            // The third value is -2 in every row except at 10 and 15, where it dips to -2.2 and
            // -2.5.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.8d, -2d));
            Array.Add(new CTabellenCPEWert(10d, -1.8d, -2.2d));
            Array.Add(new CTabellenCPEWert(15d, -1.9d, -2.5d));
            Array.Add(new CTabellenCPEWert(30d, -1.5d, -2d));
            Array.Add(new CTabellenCPEWert(45d, -1.4d, -2d));
            Array.Add(new CTabellenCPEWert(60d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(75d, -1.2d, -2d));
        }

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H0(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            // These rows are identical to InitTabellenCPEWertArray_H0_Satteldach. The two are
            // separate copies.
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(10d, -0.4d, -0.7d));
            Array.Add(new CTabellenCPEWert(15d, -0.3d, -0.3d));
            Array.Add(new CTabellenCPEWert(30d, -0.2d, -0.2d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H0_Druck(CTabellenCPEWertArray Array)
        {
            // H0_Druck is the only table here with positive values, and in each row the second and
            // third values are equal, growing from 0.2 at 5 to 0.8 at 75.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, 0.2d, 0.2d));
            Array.Add(new CTabellenCPEWert(10d, 0.2d, 0.2d));
            Array.Add(new CTabellenCPEWert(15d, 0.2d, 0.2d));
            Array.Add(new CTabellenCPEWert(30d, 0.4d, 0.4d));
            Array.Add(new CTabellenCPEWert(45d, 0.6d, 0.6d));
            Array.Add(new CTabellenCPEWert(60d, 0.7d, 0.7d));
            Array.Add(new CTabellenCPEWert(75d, 0.8d, 0.8d));
        }

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H180(CTabellenCPEWertArray Array)
        {
            // H180 keeps -0.8 and -1.2 from 5 to 15; from 30 on the two values in each row are
            // equal.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(10d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -0.8d));
            Array.Add(new CTabellenCPEWert(45d, -0.7d, -0.7d));
            Array.Add(new CTabellenCPEWert(60d, -0.5d, -0.5d));
            Array.Add(new CTabellenCPEWert(75d, -0.5d, -0.5d));
        }

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H90(CTabellenCPEWertArray Array)
        {
            // H90 values grow more negative up to 30 and then stay at -1 and -1.3 through 75.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(10d, -0.7d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -1d, -1.3d));
            Array.Add(new CTabellenCPEWert(45d, -1d, -1.3d));
            Array.Add(new CTabellenCPEWert(60d, -1d, -1.3d));
            Array.Add(new CTabellenCPEWert(75d, -1d, -1.3d));
        }

        /// <summary>
        /// Pultdach: Windsog-Bereich-Tabelle I
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_I90(CTabellenCPEWertArray Array)
        {
            // I90 has equal values of -0.6 at 5 and 10, split values from 15 to 60, and equal
            // values of -0.5 again at 75.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(10d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(15d, -0.7d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(45d, -0.9d, -1.2d));
            Array.Add(new CTabellenCPEWert(60d, -0.7d, -1.2d));
            Array.Add(new CTabellenCPEWert(75d, -0.5d, -0.5d));
        }

        #endregion


        #endregion
        
    }


    
}
