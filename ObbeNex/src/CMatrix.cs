/*
 * Dense matrix of doubles stored column by column in one flat array, with identity, translation
 * and axis-rotation setters meant for 4x4 use and a plain matrix product. SetElement and
 * GetElement map (row, column) to index column * Zeilen + row, and every setter and Mul go through
 * them. The rotation setters take a precomputed cosine and sine rather than an angle, and each
 * first resets the whole matrix to identity.
 */
using System;

namespace ObbeNex
{
    /// <summary>
    /// http://wiki.delphigl.com/index.php/Tutorial_Matrizen ist gut verständlich
    /// </summary>
    public class CMatrix
    {
        /// <summary>
        /// Sie wird bei uns als einspaltige Matrix gespeichert, von GL aber zeilenweise rumgereicht
        /// </summary>
        double[] Array;
        /// <summary>
        /// Zeilen is the row count used as the column stride in the flat index; Spalten is the
        /// column count.
        /// </summary>
        int Zeilen;
        int Spalten;

        public CMatrix(int _Zeilen, int _Spalten)
        {
            Zeilen = _Zeilen;
            Spalten = _Spalten;

            Array = new double[Zeilen * Spalten];
            for (var x = 0; x < Zeilen * Spalten; x++)
            {
                Array[x] = 0;
            }
        }

        public CMatrix(CMatrix Other)
        {
            CopyFrom(Other);
        }

        /// <summary>
        /// Allocates a new array of the other's size, so later changes to Other do not reach this
        /// matrix.
        /// </summary>
        public void CopyFrom(CMatrix Other)
        {
            Zeilen = Other.Zeilen;
            Spalten = Other.Spalten;
            Array = new double[Zeilen * Spalten];

            for (var x = 0; x < Zeilen * Spalten; x++)
            {
                Array[x] = Other.Array[x];
            }
        }

        /// <summary>
        /// Ones on the main diagonal, zeros elsewhere; in a non-square matrix the ones stop at the
        /// shorter side.
        /// </summary>
        public void SetE()
        {
            for (var Zeile = 0; Zeile < Zeilen; Zeile++)
            {
                for (var Spalte = 0; Spalte < Spalten; Spalte++)
                {
                    if (Zeile == Spalte)
                    {
                        SetElement(Zeile, Spalte, 1);
                    }
                    else
                    {
                        SetElement(Zeile, Spalte, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Needs at least 4 rows and 3 columns; in a 4x4 matrix x, y and z land at array indices 3,
        /// 7 and 11.
        /// </summary>
        public void SetTranslation(double x, double y, double z)
        {
            SetE();
            SetElement(3, 0, x);
            SetElement(3, 1, y);
            SetElement(3, 2, z);
        }

        /// <summary>
        /// Identity with the rows 1 and 2 block replaced by cosa, sina over -sina, cosa; for a
        /// quarter turn pass 0 and 1.
        /// </summary>
        public void SetRotationX(double cosa, double sina)
        {
            SetE();
            SetElement(1, 1, cosa);
            SetElement(1, 2, sina);
            SetElement(2, 1, -sina);
            SetElement(2, 2, cosa);
        }

        public void SetRotationY(double cosa, double sina)
        {
            SetE();
            SetElement(0, 0, cosa);
            SetElement(0, 2, -sina);
            SetElement(2, 0, sina);
            SetElement(2, 2, cosa);
        }

        public void SetRotationZ(double cosa, double sina)
        {
            SetE();
            SetElement(0, 0, cosa);
            SetElement(0, 1, sina);
            SetElement(1, 0, -sina);
            SetElement(1, 1, cosa);
        }

       /// <summary>
       /// Example for a 4x4 matrix: element (1, 2) is stored at Array[2 * 4 + 1] = Array[9].
       /// </summary>
       public void SetElement(int Zeile, int Spalte, double val)
        {
            Array[Spalte * Zeilen + Zeile] = val;
        }

       public double GetElement(int Zeile, int Spalte)
        {
            return Array[Spalte * Zeilen + Zeile];
        }

        /// <summary>
        /// Result is Zeilen x Other.Spalten; entry (z, sp) is the sum over i of this(z, i) *
        /// Other(i, sp), with i running over Other's rows. Neither operand is changed.
        /// </summary>
        public CMatrix Mul(CMatrix Other)
        {
            CMatrix erg = new CMatrix(Zeilen, Other.Spalten);

            for (int z = 0; z < erg.Zeilen; z++)
            {
                for (int sp = 0; sp < erg.Spalten; sp++)
                {
                    double val = 0;

                    for (int i = 0; i < Other.Zeilen; i++)
                    {
                        val += GetElement(z, i) * Other.GetElement(i, sp);
                    }
                    erg.SetElement(z, sp, val);
                }
            }
            return erg;
        }
    }
}
