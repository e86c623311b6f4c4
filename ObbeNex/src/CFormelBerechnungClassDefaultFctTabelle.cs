/*
 * Holds the built-in constants and functions that the formula parser searches before its own
 * names. They form one shared list, created on the first GetTabelle call. Each entry is built from
 * a fixed value, a one-argument function or a two-argument function. The helper methods supply the
 * functions not taken directly from Math.
 */
using System;

namespace ObbeNex
{
    namespace Base
    {
        namespace Formel
        {

            public class CFormelBerechnungClassDefaultFctTabelle : CVarFctTabelle
            {
                private static Random _rnd;

                /// <summary>
                /// Created on first use and then shared by every random call.
                /// </summary>
                private static Random rnd
                {
                    get
                    {
                        if (_rnd == null)
                        {
                            _rnd = new Random();
                        }
                        return _rnd;
                    }
                }

                /// <summary>
                /// Ignores its argument and returns a value in [0, 1). The parser gives
                /// one-argument functions an operand, so it is written like random(0).
                /// </summary>
                private static double randomfct(double z)
                {
                    return rnd.NextDouble();
                }
                /// <summary>
                /// Degrees to radians: radian 180 gives pi.
                /// </summary>
                private static double radian(double grad)
                {
                    return grad * Math.PI / 180.0;
                }

                private static double gradian(double radian)
                {
                    return radian * 180.0 / Math.PI;
                }

                /// <summary>
                /// Converts gon to degrees, with 400 gon per full circle: gon 100 gives 90. The
                /// result is in degrees, not radians.
                /// </summary>
                private static double gon(double _gon)
                {
                    return _gon * 360 / 400;
                }

                private static double Minimum(double W1, double W2)
                {
                    if (W1 < W2)
                    {
                        return W1;
                    }
                    return W2;
                }

                private static double Maximum(double W1, double W2)
                {
                    if (W1 > W2)
                    {
                        return W1;
                    }
                    return W2;
                }


                /// <summary>
                /// Rounds up with a 0.001 tolerance: 2.0005 gives 2 and 2.3 gives 3. -2.3 gives -2,
                /// because the cast truncates toward zero.
                /// </summary>
                private static double _Aufrunden(double Zahl)
                {
                    int ganzteil = (int)Zahl;
                    if (Zahl - ganzteil > 0.001)
                    {
                        ganzteil++;
                    }
                    return ganzteil;
                }

                /// <summary>
                /// Rounds down with a 0.0001 tolerance around whole numbers. 2.00005 gives 2,
                /// 2.99995 gives 3 and 2.7 gives 2. -2.3 gives -3, and -2.99995 gives -3.
                /// </summary>
                private static double _Abrunden(double w)
                {
                    int A = (int)w;
                    if (Math.Abs(Math.Abs(w) - Math.Abs(A)) < 0.0001)
                    {
                        return A;
                    }
                    if (Math.Abs(Math.Abs(w) - Math.Abs(A)) >= 0.9999)
                    {
                        if (w >= 0)
                        {
                            return A + 1;
                        }
                        else
                        {
                            return A - 1;
                        }
                    }
                    if (w >= 0)
                    {
                        return A;
                    }
                    else
                    {
                        return (int)w - 1;
                    }
                }

                /// <summary>
                /// Rounds halves away from zero: 2.5 gives 3, -2.5 gives -3, 2.4 gives 2, and 0
                /// stays 0.
                /// </summary>
                private static double _Runden(double w)
                {
                    return (int)(w + Math.Sign(w) * 0.5);
                }



                private static double _ln(double w)
                {
                    return (Math.Log(w));
                }

                private static CFormelBerechnungClassDefaultFctTabelle Tabelle;

                /// <summary>
                /// Lazily creates the one shared instance; the constructor is private, so this is
                /// the way to obtain it.
                /// </summary>
                public static CFormelBerechnungClassDefaultFctTabelle GetTabelle()
                {
                    if (Tabelle == null)
                    {
                        Tabelle = new CFormelBerechnungClassDefaultFctTabelle();
                    }
                    return Tabelle;
                }

                private CFormelBerechnungClassDefaultFctTabelle()
                {
                    // The parser matches these names case-insensitively. pi and e are constants,
                    // and sin, cos and tan expect radians, so degrees go through ° or radian. min
                    // and max take two arguments, written min(a,b).
                    Add(new CBaseFormelIdentifier("pi", 3.14159265359));
                    Add(new CBaseFormelIdentifier("e", Math.Exp(1.0)));
                    Add(new CBaseFormelIdentifier("random", randomfct));
                    Add(new CBaseFormelIdentifier("tan", Math.Tan));
                    Add(new CBaseFormelIdentifier("cos", Math.Cos));
                    Add(new CBaseFormelIdentifier("sin", Math.Sin));
                    Add(new CBaseFormelIdentifier("radian", radian));
                    Add(new CBaseFormelIdentifier("gradian", gradian));
                    Add(new CBaseFormelIdentifier("gon", gon));
                    Add(new CBaseFormelIdentifier("atan", Math.Atan));
                    Add(new CBaseFormelIdentifier("acos", Math.Acos));
                    Add(new CBaseFormelIdentifier("asin", Math.Asin));
                    Add(new CBaseFormelIdentifier("tanh", Math.Tanh));
                    Add(new CBaseFormelIdentifier("cosh", Math.Cosh));
                    Add(new CBaseFormelIdentifier("sinh", Math.Sinh));
                    // ln is the natural logarithm and log the base-10 one; both come from Math.
                    Add(new CBaseFormelIdentifier("ln", _ln));
                    Add(new CBaseFormelIdentifier("log", Math.Log10));
                    Add(new CBaseFormelIdentifier("abs", Math.Abs));
                    Add(new CBaseFormelIdentifier("sqrt", Math.Sqrt));



                    Add(new CBaseFormelIdentifier("min", Minimum));
                    Add(new CBaseFormelIdentifier("max", Maximum));

                    Add(new CBaseFormelIdentifier("Aufrunden", _Aufrunden));
                    Add(new CBaseFormelIdentifier("Abrunden", _Abrunden));
                    Add(new CBaseFormelIdentifier("Runden", _Runden));
                }
            }

        }
    }
}
