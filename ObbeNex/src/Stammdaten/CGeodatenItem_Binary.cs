/*
 * Holds one record read from the binary data list: the m_PLZStr and m_Ort text pair used for
 * display, search and sorting, plus a height, four doubles and three zone bytes. Snow-load zone
 * codes are turned into labels, and a nonzero m_NorddeutscheTiefland adds a suffix.
 */
using ObbeNex.Base;
using System.Collections.Generic;

namespace ObbeNex.Stammdaten
{
    public class CGeodatenItem_Binary : CStammdatenListViewItem
    {
        public string m_PLZStr;
        public string m_Ort;
        public int m_HoeheNN;
        public double m_Breite;
        public double m_Laenge;
        public double m_RBem;
        public double m_RNot;
        public byte m_Windzone;
        public byte m_Schneelastzone;
        public byte m_NorddeutscheTiefland;

        /// <summary>
        /// Example: "12345" and "Musterort" give "12345 Musterort". This combined text is what
        /// Match searches.
        /// </summary>
        public string m_PLZOrt { get { return m_PLZStr + " " + m_Ort; } }
        public string m_ListItem { get { return m_PLZOrt; } }

        /// <summary>
        /// The byte codes that m_Schneelastzone can hold. Code 0 and any value above 7 are shown as
        /// "???".
        /// </summary>
        const int SCHNEELASTZONE_OHNEANGABE = 0;
        const int D_SCHNEELASTZONE_1 = 1;
        const int D_SCHNEELASTZONE_1a = 2;
        const int D_SCHNEELASTZONE_2 = 3;
        const int D_SCHNEELASTZONE_2a = 4;
        const int D_SCHNEELASTZONE_3 = 5;
        const int D_SCHNEELASTZONE_3a = 6;
        const int D_SCHNEELASTZONE_3aPlus = 7;
        const int D_SCHNEELASTZONEN_ANZAHL = 7;

        public CGeodatenItem_Binary() :base("")
        {
        }

        /// <summary>
        /// Not read from the file. It is left for callers to fill in.
        /// </summary>
        public double m_Distance;

        /// <summary>
        /// Matches when CCommon.Contains finds the search term anywhere in the combined m_PLZStr
        /// and m_Ort text.
        /// </summary>
        public override bool Match(string Suchbegriff)
        {
            if (CCommon.Contains(m_ListItem, Suchbegriff))
                return true;
            return false;
        }

        string GetSchneelastzonenText_H()
        {
            switch (m_Schneelastzone)
            {
                case D_SCHNEELASTZONE_1:
                    return "Zone 1";
                case D_SCHNEELASTZONE_1a:
                    return "Zone 1a";
                case D_SCHNEELASTZONE_2:
                    return "Zone 2";
                case D_SCHNEELASTZONE_2a:
                    return "Zone 2a";
                case D_SCHNEELASTZONE_3:
                    return "Zone 3";
                case D_SCHNEELASTZONE_3a:
                    return "Zone 3a";
                case D_SCHNEELASTZONE_3aPlus:
                    return "Zone >3a";
                default:
                    return "???";
            }
        }
        /// <summary>
        /// Example: code 4 with a nonzero m_NorddeutscheTiefland gives "Zone 2a (ndt. Tiefebene)".
        /// </summary>
        public string GetSchneelastzonenText()
        {
            string Text = GetSchneelastzonenText_H();
            if (m_NorddeutscheTiefland != 0)
                Text += " (ndt. Tiefebene)";


            return Text;
        }

        public override void GetStrukturbaumZuordnung(List<string> Array)
        {
            
        }

        /// <summary>
        /// Orders records by m_PLZStr, then by m_Ort, both through CompareNoCase. rhs must be a
        /// CGeodatenItem_Binary, or the cast throws InvalidCastException.
        /// </summary>
        public override int Compare(ICompareItem rhs)
        {
            int Val;

            Val = CCompare.CompareNoCase(m_PLZStr, ((CGeodatenItem_Binary)rhs).m_PLZStr);
            if (Val != 0)
                return Val;

            Val = CCompare.CompareNoCase(m_Ort, ((CGeodatenItem_Binary)rhs).m_Ort);
            if (Val != 0)
                return Val;

            return 0;
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
        }
    }
}
