/*
 * Maps a dash style and a pen width to a list of alternating dash and gap lengths for drawing
 * lines. The lengths scale with the pen: a dash is 6, a dot 1 and a gap 3 times the width. The
 * _GAP styles double every gap.
 */
using ObbeNex.Base;
using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    public class CDashLine
    {
        #region Konstanten

        /// <summary>
        /// Values run from 0 to 10. First and Durchgezogen are aliases of DL_SOLID. Last and
        /// DL_SAEGEZAHN share the value of DL_DASHDOTDOTDOT_GAP and so get its pattern.
        /// </summary>
        public enum T_DashTyp
        {
            DL_SOLID = 0,
            DL_DASH = DL_SOLID + 1,
            DL_DOT = DL_DASH + 1,
            DL_DASHDOT = DL_DOT + 1,
            DL_DASHDOTDOT = DL_DASHDOT + 1,
            DL_DASHDOTDOTDOT = DL_DASHDOTDOT + 1,

            DL_DASH_GAP = DL_DASHDOTDOTDOT + 1,
            DL_DOT_GAP = DL_DASH_GAP + 1,
            DL_DASHDOT_GAP = DL_DOT_GAP + 1,
            DL_DASHDOTDOT_GAP = DL_DASHDOT_GAP + 1,
            DL_DASHDOTDOTDOT_GAP = DL_DASHDOTDOT_GAP + 1,

            First = DL_SOLID,
            Last = DL_DASHDOTDOTDOT_GAP,
            Durchgezogen = DL_SOLID,
            DL_SAEGEZAHN = Last,
        }

        #endregion Konstanten

        #region Initialisierung

        public static List<float> GetPattern(float penSize, T_DashTyp style)
        {
            // A zero or negative pen width falls back to 1 so that all lengths stay positive.
            float scale = (penSize <= 0) ? 1 : penSize;

            float ph = scale * 3;
            float pd = scale * 6;

            if ((style == T_DashTyp.DL_DASH_GAP) ||
                (style == T_DashTyp.DL_DOT_GAP) ||
                (style == T_DashTyp.DL_DASHDOT_GAP) ||
                (style == T_DashTyp.DL_DASHDOTDOT_GAP) ||
                (style == T_DashTyp.DL_DASHDOTDOTDOT_GAP)
               )
            {
                ph *= 2;
            }

            List<float> pattern = new List<float>();
            // Example: penSize 2 with DL_DASHDOT_GAP gives scale 2, dash 12 and gap 6 doubled to
            // 12, so the pattern is [12, 12, 2, 12]. DL_SOLID returns an empty list.
            switch (style)
            {
                case T_DashTyp.DL_SOLID:
                    break;
                case T_DashTyp.DL_DASH:
                case T_DashTyp.DL_DASH_GAP:
                    pattern.Add(pd);
                    pattern.Add(ph);
                    break;
                case T_DashTyp.DL_DOT:
                case T_DashTyp.DL_DOT_GAP:
                    pattern.Add(scale);
                    pattern.Add(ph);
                    break;
                case T_DashTyp.DL_DASHDOT:
                case T_DashTyp.DL_DASHDOT_GAP:
                    pattern.Add(pd);
                    pattern.Add(ph);

                    pattern.Add(scale);
                    pattern.Add(ph);
                    break;
                case T_DashTyp.DL_DASHDOTDOT:
                case T_DashTyp.DL_DASHDOTDOT_GAP:
                    pattern.Add(pd);
                    pattern.Add(ph);

                    pattern.Add(scale);
                    pattern.Add(ph);

                    pattern.Add(scale);
                    pattern.Add(ph);
                    break;
                case T_DashTyp.DL_DASHDOTDOTDOT:
                case T_DashTyp.DL_DASHDOTDOTDOT_GAP:
                // Any value not listed above, including integers cast outside the enum, also gets
                // the dash-dot-dot-dot pattern.
                default:
                    pattern.Add(pd);
                    pattern.Add(ph);
                    pattern.Add(scale);
                    pattern.Add(ph);
                    pattern.Add(scale);
                    pattern.Add(ph);

                    pattern.Add(scale);
                    pattern.Add(ph);
                    break;
            }

            return pattern;
        }

        #endregion Initialisierung

    }
}
