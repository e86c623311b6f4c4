using System;

namespace ObbeNex
{
    /// <summary>
    /// Rounding helpers. Several apply small tolerances so that floating-point noise does not push
    /// a value to the next step.
    /// </summary>
    public class CRunden
    {
        public static void RundeAufNachkommastellen(ref Double val, int AnzahlNK = 3)
        {
            val = Math.Round(val, AnzahlNK);
        }

        /// <summary>
        /// abrunden auf NK Stellen ist einfach, das Int-Casting schneidet ja solche Stellen einfach weg.
        /// Aufrunden erhöht aber dann diese Stelle für den Rest weg.
        /// D.h. das Ergebnis liegt abge 10E(-NK) genau über der auf NK abegrundeten Zahl
        /// Das was wir als "Division und Rest" suchen wäre 
        /// * Division auf NK abergundete Zahl
        /// * Rest ist die vor dem Int-Cast liegende Zahl - der gerundeten
        /// </summary>
        /// <param name="Zahl"></param>
        /// <param name="AnzahlNachkommastellen"></param>
        public static void SicherAufrunden(ref Double Zahl, int AnzahlNachkommastellen)
        {
            // Ignores an excess at or below 10^-(NK+2). Example NK=2: 1.2300001 floors to 1.23,
            // the excess is under 0.0001, so it stays 1.23; 1.231 becomes 1.24.
            const int AnzahlParasitaererHerRundung = 2;
            Double Faktor = Math.Pow(10, AnzahlNachkommastellen);
            Double EinsBis = 1 / Math.Pow(10, AnzahlNachkommastellen);
            Double ParasitaererMehrWert = 1 / Math.Pow(10, AnzahlNachkommastellen + AnzahlParasitaererHerRundung);
            Double OriZahl = Math.Abs(Zahl);
            // Works on the magnitude and restores the sign, so negative values round away from
            // zero.
            int Vorzeichen = Math.Sign(Zahl);

            Zahl = Math.Abs(Zahl);
            Zahl = Math.Floor(Zahl * Faktor) / Faktor;
            if (OriZahl > Zahl + ParasitaererMehrWert)
            {
                Zahl = Zahl + EinsBis;
            }
            Zahl = Zahl * Vorzeichen;

            // The final Math.Round removes binary noise added by the floor/divide and the +
            // EinsBis step.
            RundeAufNachkommastellen(ref Zahl, AnzahlNachkommastellen);
        }

        /// <summary>
        /// A fractional part up to 0.001 is treated as noise: 2.0005 gives 2, 2.002 gives 3. The
        /// int cast truncates toward zero, so negative inputs are only truncated.
        /// </summary>
        public static int Aufrunden(double Zahl)
        {
            var ZahlInt = (int) Zahl;
            if (Zahl - ZahlInt > 0.001)
            {
                ZahlInt++;
            }
            return ZahlInt;
        }

        /// <summary>
        /// Values within 0.0001 of an integer snap to it: 2.99995 gives 3 and -2.99995 gives -3.
        /// Otherwise it floors, so -2.5 gives -3.
        /// </summary>
        public static int Abrunden(double w)
        {
            var zw = (int) w;

            if (Math.Abs(Math.Abs(w) - Math.Abs(zw)) < 0.0001)
            {
                return zw;
            }

            if (Math.Abs(Math.Abs(w) - Math.Abs(zw)) >= 0.9999)
            {
                if (w >= 0)
                {
                    return zw + 1;
                }
                else
                {
                    return zw - 1;
                }
            }

            if (w >= 0.0)
            {
                return zw;
            }
            else
            {
                return (int) w - 1;
            }
        }

        /// <summary>
        /// Wird z.B. für Wärmebedarf (Radsatz) und ZKG-Gefäßebene benutzt.
        /// </summary>
        public static double AufrundenAufGanzeVielfache(double Wert, double Basis, out int Faktor)
        {
            // A zero base would divide by zero, so the value is returned unchanged with Faktor 1.
            if (Basis == 0)
            {
                CObject.ASSERT(false);
                Faktor = 1;
                return Wert;
            }
            // Example Wert 7, Basis 3: Faktor 3, result 9. Because of Aufrunden's 0.001 tolerance,
            // 6.002/3 still gives 6.
            Faktor = CRunden.Aufrunden(Wert / Basis);
            CObject.ASSERT(Faktor * Wert >= Wert);

            return Math.Max(Wert, Faktor * Basis);
        }

        public static double AufrundenAufGanzeVielfache(double Wert, double Basis)
        {
            int Faktor;
            return AufrundenAufGanzeVielfache(Wert, Basis, out Faktor);
        }

        /// <summary>
        /// Picks the nearest of the three multiples around the truncated quotient. An exact tie
        /// goes to the higher factor: Wert 5, Basis 2 gives 6.
        /// </summary>
        public static double RundeAufGanzeVielfache(double Wert, double Basis, out int Faktor)
        {
            if (Basis == 0)
            {
                CObject.ASSERT(false);
                Faktor = 0;
                return 0;
            }

            var Faktor0 = (int) (Wert / Basis);
            var FaktorMinus1 = Faktor0 - 1;
            var FaktorPlus1 = Faktor0 + 1;

            var abw0 = Math.Abs(Wert - Faktor0 * Basis);
            var abwMinus1 = Math.Abs(Wert - FaktorMinus1 * Basis);
            var abwPlus1 = Math.Abs(Wert - FaktorPlus1 * Basis);

            if (abw0 <= abwMinus1 && abw0 < abwPlus1)
            {
                Faktor = Faktor0;
                return Faktor0 * Basis;
            }

            if (abwMinus1 < abw0 && abwMinus1 < abwPlus1)
            {
                Faktor = FaktorMinus1;
                return FaktorMinus1 * Basis;
            }

            Faktor = FaktorPlus1;
            return FaktorPlus1 * Basis;
        }

        public static double RundeAufGanzeVielfache(double Wert, double Basis)
        {
            int Faktor;
            return RundeAufGanzeVielfache(Wert, Basis, out Faktor);
        }

        /// <summary>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.math.pow?view=netframework-4.7.2#System_Math_Pow_System_Double_System_Double_
        /// Das gibt bei POW(10,anz) genauere Werte als 10^Anz
        /// </summary>
        /// <param name="Zahl"></param>
        /// <param name="Anzahl"></param>
        public static void AufrundenAufNachkommastellenBzglAbsolutBetrag(ref double Zahl, int Anzahl)
        {
            double x = Math.Pow(10, Anzahl);
            int sign = Math.Sign(Zahl);

            // Ceiling on the magnitude: 1.231 with Anzahl 2 gives 1.24 and -1.231 gives -1.24.
            Zahl = sign * Math.Ceiling(Math.Abs(Zahl) * x) / x;
        }

        /// <summary>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.math.pow?view=netframework-4.7.2#System_Math_Pow_System_Double_System_Double_
        /// Das gibt bei POW(10,anz) genauere Werte als 10^Anz
        /// 
        /// Getestete Zahlen von 0.1 bis 0.1+0.000001, x von 0 bis 8
        /// 
        /// Ergebnis des Requirements
        /// ========================
        /// | Ngk rundung | requirement rundung | BEWERTUNG   | Besondere Ziffernfolgen des 
        /// ========================
        /// | 0           | 1                   |             | 0999999
        /// | 1           | 0                   | Gleich      |
        /// | 2           | 3                   | Gleich      |
        /// | 3           |-3                   |-Gleich      |
        /// | 4           | 0                   | Gleich      |
        /// |-------------------------------------
        /// | 5           |15                   | 08 , 26 , 44, 62, 80, 98,
        /// | 6           |77                   | 02,228,454,680,906, 28,254,2
        /// | 7           |322                  |8154, 2580, 8626,
        /// | 8           |1000                 |Stimmen nur bei 0.1000000
        /// ----------------------------------------------------
        /// | 9           |3233                 | Versagt im Zahlenbereich 1000008406 bis 1000008472
        /// | 10          |9777                 | 9766,8472
        /// | 11          |32332                |32322
        /// | 12          |97777                |
        /// </summary>
        /// <param name="Zahl"></param>
        /// <param name="Anzahl"></param>
        public static void AufrundenAufNachkommastellen(ref double Zahl, int Anzahl)
        {
            double x = Math.Pow(10, Anzahl);
            int y = (int) (Zahl * x);
            double z = (Zahl * x) - y;
            // A remainder up to 0.0001 of the last kept digit counts as noise and is dropped,
            // otherwise it rounds up. y is an int, so Zahl * 10^Anzahl above int.MaxValue
            // overflows.
            if (z <= 0.0001) // wenn die Zahl kleiner ist als x Stellen dann keine Rundung 
            {
                Zahl = (y / x);
            }
            else
            {
                Zahl = (Math.Ceiling(Zahl * x) / x);
            }
        }
    }
}
