/*
 * Defines the shared base for pitched-roof surface types and the static lists that register the
 * concrete roof types in four groups. The base keeps two lists indexed together: one roof pitch
 * per index and one list of polygons per index. Every accessor first grows both lists up to the
 * requested index, so callers can read or write any non-negative index without adding entries
 * first. The registry methods only append new instances to a caller's list, so the order of the
 * Add calls is the order the caller sees.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using FenbeVan.BasePolygon;
using FenbeVan.XMLElement;
using FenbeVan.Assistenten;
using SkiaSharp;
using ObbeNex;
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using ObbeNex.DocView;

namespace FenbeVan.DachTypen
{
    /// <summary>
    /// Pitched roofs differ from flat ones here by reporting IstFlachdach as false and by holding
    /// the per-index pitch and polygon data.
    /// </summary>
    public abstract class CBaseSteildachFlaechenTyp : FenbeVan.Dachtypen.CBaseFlaechenTyp
    {
        /// <summary>
        /// Pitch per input index; gaps created by growing are filled with 0.
        /// </summary>
        protected List<double> _Dachneigungen = new List<double>();
        /// <summary>
        /// Polygon lists, one per pitch index, kept the same length as _Dachneigungen by
        /// EnsureSizeDachneigungen.
        /// </summary>
        protected List<List<CPolygon>> _AumittlungPolygone_DN = new List<List<CPolygon>>();

        public int m_AnzahlDaecherInReihe;

        public bool m_bIstDachreihe;

        public bool m_bMitReihenhausAbschnitt;
        public double m_ReihenhausAbschnittStartLinks;
        public double m_ReihenhausAbschnittEndeRechts;

        /// <summary>
        /// Pads both lists until Index is valid. For example, SetDachneigung(2, 30) on empty lists
        /// adds pitches 0, 0, 0 and three empty polygon lists, then sets the pitch at index 2 to
        /// 30. A negative Index adds nothing, so the list access that follows throws.
        /// </summary>
        private void EnsureSizeDachneigungen(int Index)
        {
            while(_Dachneigungen.Count <= Index)
            {
                _Dachneigungen.Add(0);
            }
            while(_AumittlungPolygone_DN.Count <= Index)
            {
                _AumittlungPolygone_DN.Add(new List<CPolygon>());
            }
        }
        public double GetDachneigung(int Index)
        {
            EnsureSizeDachneigungen(Index);
            return _Dachneigungen[Index];
        }
        /// <summary>
        /// Only the polygon lists are emptied; stored pitches stay, and the next accessor call
        /// re-creates empty polygon lists up to the requested index.
        /// </summary>
        public void ClearDachneigungInfos()
        {
            _AumittlungPolygone_DN.Clear();
        }
        /// <summary>
        /// Goes through GetDachneigungPolygone so the list for Index exists before the polygon is
        /// added.
        /// </summary>
        public void AddDachneigungPolygon(int Index, CPolygon pPolygon)
        {
            GetDachneigungPolygone(Index).Add(pPolygon);
        }
        public List<CPolygon> GetDachneigungPolygone(int Index)
        {
            EnsureSizeDachneigungen(Index);
            return _AumittlungPolygone_DN[Index];
        }
        public void SetDachneigung(int Index, double Value)
        {
            EnsureSizeDachneigungen(Index);
            _Dachneigungen[Index] = Value;
        }

        public CBaseSteildachFlaechenTyp(string _Name, string _PictID) : base(_Name, _PictID)
        {
        }
        public override bool IstFlachdach()
        {
            return false;
        }
        /// <summary>
        /// Pitched types ask for one pitch by default.
        /// </summary>
        public override int GetCountDachneigungEingaben()
        {
            return 1;
        }
        /// <summary>
        /// Returns null when the type offers no choice of eaves side.
        /// </summary>
        public virtual List<CTraufseitenWahlAssistentHelper> GetTraufseitenWahl()
        {
            return null;
        }
        /// <summary>
        /// Returns -1 when no eaves side is selected.
        /// </summary>
        public virtual int GetCurrentTraufseitenIndex()
        {
            return -1;
        }
    }
    /// <summary>
    /// Each method appends a fixed set of new type instances to the caller's list and does not
    /// clear it first.
    /// </summary>
    public class CBaseSteildachTypen
    {
        public static void AddTypen_Simple(List<FenbeVan.Dachtypen.CBaseFlaechenTyp> Typen)
        {
            Typen.Add(new CSteildach_Pultdach());
            Typen.Add(new CSteildach_Trogdach());
            Typen.Add(new CSteildach_Satteldach());
            Typen.Add(new CSteildach_Zeltdach());
            Typen.Add(new CSteildach_Walmdach());
        }
        public static void AddTypen_Komplex(List<FenbeVan.Dachtypen.CBaseFlaechenTyp> Typen)
        {
            Typen.Add(new CSteildach_Satteldach_2DN());
            Typen.Add(new CSteildach_SattelMansarddach());
            Typen.Add(new CSteildach_Walmdach_2DN());
            Typen.Add(new CSteildach_Krueppelwalmdach());
            Typen.Add(new CSteildach_Mansarddach());
            Typen.Add(new CSteildach_MansardKrueppelwalmdach());
            Typen.Add(new CSteildach_Satteldach_LForm());
            Typen.Add(new CSteildach_Satteldach_TForm());
            Typen.Add(new CSteildach_Satteldach_Geschleppt());
            Typen.Add(new CSteildach_Walmdach_LForm());
            Typen.Add(new CSteildach_Walmdach_TForm());
            Typen.Add(new CSteildach_Walmdach_ZForm());
        }
        public static void AddTypen_Reihenhausabschnitt(List<FenbeVan.Dachtypen.CBaseFlaechenTyp> Typen)
        {
            Typen.Add(new CSteildach_Reihenhausabschnitt_Pultdach());
            Typen.Add(new CSteildach_Reihenhausabschnitt_Satteldach());
            Typen.Add(new CSteildach_Reihenhausabschnitt_Satteldach_2DN());
            Typen.Add(new CSteildach_Reihenhausabschnitt_SattelMansarddach());
            Typen.Add(new CSteildach_Reihenhausabschnitt_Walmdach());
            Typen.Add(new CSteildach_Reihenhausabschnitt_Walmdach_2DN());
            Typen.Add(new CSteildach_Reihenhausabschnitt_Krueppelwalmdach());
            Typen.Add(new CSteildach_Reihenhausabschnitt_Mansarddach());
            Typen.Add(new CSteildach_Reihenhausabschnitt_MansardKrueppelwalmdach());
        }
        public static void AddTypen_HausReihen(List<FenbeVan.Dachtypen.CBaseFlaechenTyp> Typen)
        {
            Typen.Add(new CSteildach_Sheddach());
            Typen.Add(new CSteildach_TrogdachReihe());
            Typen.Add(new CSteildach_SatteldachReihe());
        }
    }
}
