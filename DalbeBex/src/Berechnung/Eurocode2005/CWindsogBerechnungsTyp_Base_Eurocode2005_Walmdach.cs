/*
 * Provides static fillers for the Walmdach tables F through N, each clearing a
 * CTabellenCPEWertArray and adding fixed CTabellenCPEWert rows whose first number rises strictly
 * from 5. A dispatcher picks the CPE calculation route from the filler it is handed. The fillers
 * have the shape of CTabellenCPEWertArray.T_InitTabellenCPEWertArray, the delegate type that
 * BerechneCPE_Walmdach_DIN receives as Fct. The class holds no state of its own and its
 * constructor only forwards its three strings to the base.
 */
using System;

namespace DalbeBex.Berechnung.Eurocode2005
{
    /// <summary>
    /// Berechnungselemente die für ein gültigen Walmdach implementiert sind.
    /// </summary>
    public abstract class CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach : CWindsogBerechnungsTyp_Base_Eurocode2005
    {
        #region Konstruktoren

        /// <summary>
        /// Allgemeine Initialisierung
        /// </summary>
        /// <param name="_Haupttyp"></param>
        /// <param name="_Bezeichnung"></param>
        /// <param name="_BerechnungsName"></param>
        public CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach(string _Haupttyp, string _Bezeichnung, string _BerechnungsName)
            : base(_Haupttyp, _Bezeichnung, _BerechnungsName)
        {

        }

        #endregion


        #region CPE-Wert-Init-Statische-Methoden-F

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle F
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_F_Walmdach(CTabellenCPEWertArray Array)
        {
            // Clearing first lets a caller refill the same array; without it a repeated call would
            // append a duplicate set of rows.
            Array.Clear();
            // These rows are InitTabellenCPEWertArray_F0_Satteldach without its row at 10, so this
            // table steps 5, 15, 30, 45 and ends with a zero row.
            Array.Add(new CTabellenCPEWert(5d, -1.7d, -2.5d));
            Array.Add(new CTabellenCPEWert(15d, -0.9d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -1.5d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-G

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle G
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_G_Walmdach(CTabellenCPEWertArray Array)
        {
            // The same holds for G: it is InitTabellenCPEWertArray_G0_Satteldach minus the row at
            // 10, ending at 45 with both values 0.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(15d, -0.8d, -1.5d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -1.5d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-H

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle H
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_H_Walmdach(CTabellenCPEWertArray Array)
        {
            // H likewise equals InitTabellenCPEWertArray_H0_Satteldach without the row at 10; from
            // 15 on the two values in each row are equal.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.3d, -0.3d));
            Array.Add(new CTabellenCPEWert(30d, -0.2d, -0.2d));
            Array.Add(new CTabellenCPEWert(45d, 0d, 0d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-I

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle I
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_I_Walmdach(CTabellenCPEWertArray Array)
        {
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.3d, -0.3d));
            Array.Add(new CTabellenCPEWert(15d, -0.5d, -0.5d));
            Array.Add(new CTabellenCPEWert(30d, -0.4d, -0.4d));
            Array.Add(new CTabellenCPEWert(45d, -0.3d, -0.3d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-J

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle J
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_J_Walmdach(CTabellenCPEWertArray Array)
        {
            // J is one of the three tables that BerechneCPE_Walmdach_DIN sends to the worst-case
            // route; its most negative values sit at 15.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(15d, -1d, -1.5d));
            Array.Add(new CTabellenCPEWert(30d, -0.7d, -1.2d));
            Array.Add(new CTabellenCPEWert(45d, -0.6d, -0.6d));
        }

        #endregion


        #region CPE-Wert-Init-Statische-Methoden-K


        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle K
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_K_Walmdach(CTabellenCPEWertArray Array)
        {
            // K also takes the worst-case route; its only split pair is at 15 (-1.2 and -2), and
            // every other row has equal values.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -0.6d));
            Array.Add(new CTabellenCPEWert(15d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -0.5d, -0.5d));
            Array.Add(new CTabellenCPEWert(45d, -0.3d, -0.3d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-L

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle L
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_L_Walmdach(CTabellenCPEWertArray Array)
        {
            // L is the third worst-case table and the only one here whose third value stays at -2
            // across all five rows, from 5 to 60.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -1.2d, -2d));
            Array.Add(new CTabellenCPEWert(15d, -1.4d, -2d));
            Array.Add(new CTabellenCPEWert(30d, -1.4d, -2d));
            Array.Add(new CTabellenCPEWert(45d, -1.3d, -2d));
            Array.Add(new CTabellenCPEWert(60d, -1.2d, -2d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-M

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle M
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_M_Walmdach(CTabellenCPEWertArray Array)
        {
            // M runs on to 60 like L but is not among the worst-case tables; its values fall to
            // -0.4 for both at 60.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(15d, -0.6d, -1.2d));
            Array.Add(new CTabellenCPEWert(30d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(45d, -0.8d, -1.2d));
            Array.Add(new CTabellenCPEWert(60d, -0.4d, -0.4d));
        }

        #endregion

        #region CPE-Wert-Init-Statische-Methoden-N

        /// <summary>
        /// Walmdach: Windsog-Bereich-Tabelle N
        /// </summary>
        /// <param name="Array"></param>
        public static void InitTabellenCPEWertArray_N_Walmdach(CTabellenCPEWertArray Array)
        {
            // N has only three rows, ending at 30, with equal values in each row.
            Array.Clear();
            Array.Add(new CTabellenCPEWert(5d, -0.4d, -0.4d));
            Array.Add(new CTabellenCPEWert(15d, -0.3d, -0.3d));
            Array.Add(new CTabellenCPEWert(30d, -0.2d, -0.2d));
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
        protected static double BerechneCPE_Walmdach_DIN(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich, CTabellenCPEWertArray.T_InitTabellenCPEWertArray Fct)
        {
            // The checks use delegate equality, so they match only when Fct was built from one of
            // these exact static methods; a wrapper, or another method that loads the same rows,
            // takes the normal route. A null Fct matches none of the three and is passed on
            // unchanged.
            if (Fct == CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach.InitTabellenCPEWertArray_L_Walmdach
            || Fct == CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach.InitTabellenCPEWertArray_J_Walmdach
            || Fct == CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach.InitTabellenCPEWertArray_K_Walmdach)
            {
                // Tables L, J and K go to BerechneCPE_SchlechtesterFallAnhandDachneigung, the same
                // split that BerechneCPE_Satteldach makes for its two J0 tables.
                return CBaseWindsogBerechnungsTyp.BerechneCPE_SchlechtesterFallAnhandDachneigung(WindsogBerechnung, pBereich, Fct);
            }

            // All other fillers, meaning F, G, H, I, M and N as well as any filler from another
            // class, use the standard calculation of the given WindsogBerechnung.
            return WindsogBerechnung.BerechneCPE(pBereich, Fct);
        }
    }
}
