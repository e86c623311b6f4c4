/*
 * Presents a roof-type choice as up to two tabs, pitched and flat, each filled with the groups of
 * types picked by the DachtypArt flags given to the constructor. AddToAssistent appends this step
 * to the parent's m_Schritte and then calls AddWeitereSchritte, which appends a fixed sequence of
 * follow-up steps. The per-index steps (floor-plan lines, pitches, type-specific values) are
 * counted from the maximum over all offered types, because they exist before any type is chosen.
 * The value steps work through the selection step they hold, and each keypad press raises
 * Event_DachtypChanged through NotifyDachtypChanged. CAssistentSchritt_DachValueEingabeMitVorschau
 * provides keypad entry, label text and a min/max check on leaving.
 * CAssistentSchritt_DachValueBase fills these from one CValueEingabeAssistentHelper picked by
 * index, and the integer variant cuts input to whole numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using SkiaSharp;

using ObbeNex.Base;
using ObbeNex.AssistentBase;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex;

using FenbeVan.Dachtypen;
using FenbeVan.DachTypen;
using FenbeVan.Assistenten;
using ObbeNex.DataTemplates;
using FenbeVan.BasePolygon;

namespace FenbeVan.Assistenten
{
    //***********************************************************
    public class CAssistentSchritt_DachtypWahl : CAssistentSchritt_MitTabs
    {
        /// <summary>
        /// The pitched-roof tab; the constructor fills its m_Array according to the flags.
        /// </summary>
        public CTabHeaderCtrlItem_Dachtyp               m_DachTypSteildach;
        public CTabHeaderCtrlItem_Dachtyp               m_DachTypFlachdach;
        
        /// <summary>
        /// Holds both tabs even when they are empty, so the GetMaxCount helpers scan every offered
        /// type; AddTabs, by contrast, shows only tabs that have types.
        /// </summary>
        private List<CTabHeaderCtrlItem_Dachtyp>        m_Dachtypen = new List<CTabHeaderCtrlItem_Dachtyp>();

        /// <summary>
        /// Raised with null event args by NotifyDachtypChanged, on a selection in a tab and on
        /// every keypad press in the value steps.
        /// </summary>
        public event EventHandler                       Event_DachtypChanged;

        //****************************************
        [Flags]
        public enum DachtypArt
        {
            /// <summary>
            /// Bit 0 is unused because the first value is 1 &lt;&lt; 1; values combine with |, e.g.
            /// Steildach_Simple | Flachdach_Komplex = 2 | 64 = 66.
            /// </summary>
            None                            = 0,
            Steildach_Simple                = (1 << 1),
            Steildach_Komplex               = (1 << 2),
            Steildach_Reihenhausabschnitt   = (1 << 3),
            Steildach_HausReihen            = (1 << 4),

            Flachdach_Simple                = (1 << 5),
            Flachdach_Komplex               = (1 << 6),
        }

        /// <summary>
        /// 2 | 4 | 8 | 16 = 30, every pitched-roof group.
        /// </summary>
        public const DachtypArt All_Steildach   = DachtypArt.Steildach_Simple | DachtypArt.Steildach_Komplex | DachtypArt.Steildach_Reihenhausabschnitt | DachtypArt.Steildach_HausReihen;
        /// <summary>
        /// 32 | 64 = 96, both flat-roof groups.
        /// </summary>
        public const DachtypArt All_Flachdach   = DachtypArt.Flachdach_Simple | DachtypArt.Flachdach_Komplex;
        /// <summary>
        /// All_Dachtypen equals ~None, so it has every bit set and makes HasFlag true for
        /// every DachtypArt value; All_Steildach and All_Flachdach each cover one category.
        /// </summary>
        public const DachtypArt All_Dachtypen   = ~DachtypArt.None;

        //******************************************************************
        public CAssistentSchritt_DachtypWahl(DachtypArt Art, CAssistentMainPage _Parent)
            : base(_Parent, "Dachtyp")
        {
            m_DachTypSteildach                  = new CTabHeaderCtrlItem_Dachtyp( this, "Steildächer");
            m_DachTypFlachdach                  = new CTabHeaderCtrlItem_Dachtyp( this, "Flachdächer");
            
            m_Dachtypen.Add( m_DachTypSteildach);
            m_Dachtypen.Add( m_DachTypFlachdach);
            // Each set flag appends its group to the tab's array in this fixed order: simple,
            // complex, row-house section, house rows. Several groups can share one tab, and None
            // leaves both tabs empty.
            if( Art.HasFlag(DachtypArt.Steildach_Simple))
            {
                CBaseSteildachTypen.AddTypen_Simple( m_DachTypSteildach.m_Array);
            }
            if( Art.HasFlag(DachtypArt.Steildach_Komplex))
            {
                CBaseSteildachTypen.AddTypen_Komplex( m_DachTypSteildach.m_Array);
            }
            if ( Art.HasFlag(DachtypArt.Steildach_Reihenhausabschnitt))
            {
                CBaseSteildachTypen.AddTypen_Reihenhausabschnitt( m_DachTypSteildach.m_Array);
            }
            if ( Art.HasFlag(DachtypArt.Steildach_HausReihen))
            {
                CBaseSteildachTypen.AddTypen_HausReihen( m_DachTypSteildach.m_Array);
            }
            // Flat-roof groups go into the flat-roof tab in the same way.
            if ( Art.HasFlag(DachtypArt.Flachdach_Simple))
            {
                CBaseFlachdachTypen.AddTypen_Simple( m_DachTypFlachdach.m_Array);
            }
            if ( Art.HasFlag(DachtypArt.Flachdach_Komplex))
            {
                CBaseFlachdachTypen.AddTypen_Komplex( m_DachTypFlachdach.m_Array);
            }
        }

        /// <summary>
        /// Adds only tabs that have at least one type, pitched before flat, and returns the first
        /// entry of Array as the starting tab. If Array is empty on entry and both tabs are empty,
        /// the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array)
        {
            if( m_DachTypSteildach.m_Array.Count > 0)
            {
                Array.Add( m_DachTypSteildach);
            }
            if ( m_DachTypFlachdach.m_Array.Count > 0)
            {
                Array.Add( m_DachTypFlachdach);
            }
            return Array[0];
        }
        /// <summary>
        /// Asks whichever tab is current for its selection. Returns null before the tab control
        /// exists and when the current tab is neither roof tab.
        /// </summary>
        public virtual CBaseFlaechenTyp GetSelectedItem()
        {
            if( m_TabHeaderCtrl == null)
            {
                return null;
            }
            if( m_TabHeaderCtrl.m_CurTab == m_DachTypSteildach)
            {
                return m_DachTypSteildach.GetSelectedItem();
            }
            if ( m_TabHeaderCtrl.m_CurTab == m_DachTypFlachdach)
            {
                return m_DachTypFlachdach.GetSelectedItem();
            }
            return null;
        }
        /// <summary>
        /// Only the current tab's selection counts, so a choice made in the other tab does not let
        /// the user leave.
        /// </summary>
        public override Task<CSuccessResult> CanLeave()
        {
            if( GetSelectedItem() == null)
            {
                return Task.FromResult<CSuccessResult>( CSuccessResult.Fehler("Bitte wählen Sie einen Dachtyp"));
            }
            return Task.FromResult<CSuccessResult>( CSuccessResult.OK());
        }
        /// <summary>
        /// The item is ignored here; any selection only raises the change event.
        /// </summary>
        public virtual void OnItemSelected( CBaseFlaechenTyp Item)
        {
            NotifyDachtypChanged();
        }
        public virtual void NotifyDachtypChanged()
        {
            // Handlers get null instead of EventArgs, so they must not read the arguments.
            Event_DachtypChanged?.Invoke( this, null);
        }
        /// <summary>
        /// Takes the maximum over every type in both tabs, not only the selected one. For example,
        /// types needing 3, 4 and 6 line inputs give 6, and no types give 0.
        /// </summary>
        protected virtual int GetMaxCountGrundrisslinien()
        {
            int Count = 0;
            foreach( var Tab in m_Dachtypen)
            {
                foreach( var Typ in Tab.m_Array)
                {
                    Count = Math.Max(Count, Typ.GetCountGrundrissLinienEingaben());
                }
            }
            return Count;
        }
        private int GetMaxCountDachneigungen()
        {
            int Count = 0;
            foreach( var Tab in m_Dachtypen)
            {
                foreach( var Typ in Tab.m_Array)
                {
                    Count = Math.Max(Count, Typ.GetCountDachneigungEingaben());
                }
            }
            return Count;
        }
        /// <summary>
        /// A type whose GetValueWahl returns null counts as 0 values.
        /// </summary>
        private int GetMaxCountValueEingaben()
        {
            int Count = 0;
            foreach (var Tab in m_Dachtypen)
            {
                foreach (var Typ in Tab.m_Array)
                {
                    List<CValueEingabeAssistentHelper> ValueArray =  Typ.GetValueWahl();
                    Count = Math.Max(Count, ValueArray == null ? 0 : ValueArray.Count);
                }
            }
            return Count;
        }
        //******************************************************************
        public static CAssistentSchritt_DachtypWahl AddToAssistent(DachtypArt Art, CAssistentMainPage Parent)
        {
            var Schritt = new CAssistentSchritt_DachtypWahl(Art, Parent);
            Schritt.AddToAssistent();
            return Schritt;
        }
        public virtual bool ShowGrundrissEingabeLinie()
        {
            return true;
        }

        //******************************************************************
        public virtual void AddWeitereSchritte()
        {
            // Schritt: GrundriessEingabe
            {
                // If the offered types need at most 6 lines, steps with indices 0 to 5 are added
                // here, whatever type the user picks later.
                int MaxCount = GetMaxCountGrundrisslinien();
                for ( int i = 0; i < MaxCount; i++)
                {
                    m_Parent.m_Schritte.Add(new CAssistentSchritt_GrundrissEingabeLinie( m_Parent, this, i));
                }
            }
            // The overall floor-plan check comes after all the line steps.
            m_Parent.m_Schritte.Add(new CAssistentSchritt_DachtypGrundrissGesamtEingabeCheck(m_Parent, this));

            // Schritt: Traufseite
            m_Parent.m_Schritte.Add(new CAssistentSchritt_TraufseitenWahl( m_Parent, this));

            // Schritt: DachNeigungen
            {
                // One pitch step per index, up to the largest pitch count of any offered type.
                int MaxCount = GetMaxCountDachneigungen();
                for ( int i = 0; i < MaxCount; i++)
                {
                    m_Parent.m_Schritte.Add(new CAssistentSchritt_Dachneigung( m_Parent, this, i));
                }
            }
            // Schritt: DachTyp spezifische Values
            {
                // Step i shows entry i of the selected type's GetValueWahl list;
                // CAssistentSchritt_DachValue.IsVisible hides the steps that this type does not
                // need.
                int MaxCount = GetMaxCountValueEingaben();
                for (int i = 0; i < MaxCount; i++)
                {
                    m_Parent.m_Schritte.Add(new CAssistentSchritt_DachValue(m_Parent, this, i));
                }
            }

            // Schritt: Anzahl Reihen
            m_Parent.m_Schritte.Add(new CAssistentSchritt_AnzahlHaeuserInReihe(m_Parent, this));

            // Schritt: Abstand links / rechts
            m_Parent.m_Schritte.Add( new CAssistentSchritt_ReihenhausabschnittAbstandLinks( m_Parent, this));
            // The left and right spacing steps are always added; any visibility rules are in those
            // classes.
            m_Parent.m_Schritte.Add(new CAssistentSchritt_ReihenhausabschnittAbstandRechts(m_Parent, this));

            // The 2D preview is the last step added.
            m_Parent.m_Schritte.Add(new CAssistentSchritt_2DVorschau(m_Parent, this));
        }
        public virtual void AddToAssistent()
        {
            // This step is added before its follow-ups so it comes first in m_Schritte.
            m_Parent.m_Schritte.Add( this);
            AddWeitereSchritte();
        }
        public virtual bool VorschauSupportDarkMode()
        {
            return false;
        }
    }
    //***********************************************************
    public class CAssistentSchritt_DachValue : CAssistentSchritt_DachValueBase
    {
        /// <summary>
        /// Index into the GetValueWahl list of the roof returned by GetSteildach.
        /// </summary>
        private int m_ValueIndex;

        //**********************
        public CAssistentSchritt_DachValue(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, int _ValueIndex)
            : base(_Parent, _DachtypWahl)
        {
            m_ValueIndex = _ValueIndex;
        }
        /// <summary>
        /// Returns null when there is no roof, no list, or the index is out of range; e.g. index 2
        /// with a two-entry list gives null.
        /// </summary>
        protected override CValueEingabeAssistentHelper GetValueItem()
        {
            var Dach = GetSteildach();
            if( Dach == null)
            {
                return null;
            }
            var Array = Dach.GetValueWahl();
            if( Array == null)
            {
                return null;
            }
            if( m_ValueIndex < 0 || m_ValueIndex >= Array.Count)
            {
                return null;
            }
            return Array[m_ValueIndex];
        }
        /// <summary>
        /// Surplus steps created from the maximum count hide themselves when the selected roof has
        /// no entry at their index; otherwise the base decides.
        /// </summary>
        public override bool IsVisible()
        {
            if( GetValueItem() == null)
            {
                return false;
            }
            return base.IsVisible();
        }
    }
    //***********************************************************
    public abstract class CAssistentSchritt_DachValueBase : CAssistentSchritt_DachValueEingabeMitVorschau
    {
        /// <summary>
        /// Every accessor below fetches the item again on each call, so it follows the roof type
        /// that is current at that moment.
        /// </summary>
        protected abstract CValueEingabeAssistentHelper GetValueItem();

        //**********************
        public CAssistentSchritt_DachValueBase(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl)
            : base( _Parent, _DachtypWahl, "")
        {
        }

        //**********************
        protected override string GetValueText()
        {
            var Item = GetValueItem();
            // Magnitudes below 0.01 give empty text, e.g. 0 or 0.004 give "" and 2.5 gives "2.5".
            // The getter is invoked twice, and formatting uses the current culture.
            if( Item != null && Math.Abs( Item.m_GetValue.Invoke()) >= 0.01)
            {
                return string.Format( "{0}", Item.m_GetValue.Invoke());
            }
            return "";
        }
        protected override string GetValueExtension()
        {
            var Item = GetValueItem();
            if( Item == null)
            {
                // With no item the unit falls back to "m".
                return "m";
            }
            return Item.m_Einheit;
        }
        protected override void SetValue(double v)
        {
            var Item = GetValueItem();
            // With no item the entered value is dropped.
            Item?.m_SetValue.Invoke(v);
        }
        protected override double GetMinValue()
        {
            var Item = GetValueItem();
            if ( Item == null)
            {
                // With no item the allowed range is 0 to 9.99.
                return 0;
            }
            return Item.m_MinValue;
        }
        protected override double GetMaxValue()
        {
            var Item = GetValueItem();
            if ( Item == null)
            {
                return 9.99;
            }
            return Item.m_MaxValue;
        }
        protected override string GetLabelText()
        {
            var Item = GetValueItem();
            if ( Item == null)
            {
                return "Wert";
            }
            return Item.m_ValueName;
        }
        /// <summary>
        /// The base can veto first; a fixed preview image also rules out rotating the polygon set
        /// to fit.
        /// </summary>
        protected override bool DarfPolygonSetDrehenZumEinpassen()
        {
            if ( !base.DarfPolygonSetDrehenZumEinpassen())
            {
                return false;
            }
            var Item = GetValueItem();
            if( Item != null  && Item.m_FestesVorschauBild != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A fixed preview image is returned unchanged. Otherwise a fresh CPolygonSet is built from
        /// the current roof each call, so every value step shows its own preview.
        /// </summary>
        protected override CPolygonSet GetPolygonSet()
        {
            var Item = GetValueItem();
            if (Item != null && Item.m_FestesVorschauBild != null)
            {
                return Item.m_FestesVorschauBild;
            }

            // Ich will für jeden Wert eine eigene Vorschau anzeigen
            // Dachtyp erzeugen
            var Dachtyp = GetSteildach();
            if ( Dachtyp == null)
            {
                return null;
            }
            var TmpSet = new CPolygonSet();
            // The out result of Add is not checked.
            Dachtyp.Add(TmpSet, out var result);
            // Dimensioning from Add is removed before the item adjusts the preview.
            TmpSet.Bemassung.Clear();
            
            if (Item != null)
            {
                Item.UpdateVorschau(TmpSet);
            }

            return TmpSet;
        }

        public override string GetKurzbezeichnung()
        {
            var Wert = GetValueItem();
            if( Wert != null)
            {
                return Wert.m_MainTitle;
            }
            return "Wert";
        }

        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            var Item = GetValueItem();
            // The hole-text state must be set before base.AddContent, because the label text built
            // there reads m_bSupportLochText.
            if( Item != null && Item.m_bSupportLochText)
            {
                SetSupportLochText(Item.m_ViewLochText, Item.m_LochValue);
            }
            else
            {
                DontSupportLochText();
            }
            base.AddContent(bIsHorizontal, Parent);
        }
    }
    //***********************************************************
    public abstract class CAssistentSchritt_DachValueEingabeMitVorschau : CAssistentSchritt_BaseEingabeMitVorschau
    {
        /// <summary>
        /// Static, so all instances share this placeholder for empty input without hole text.
        /// </summary>
        public static string m_strHinweisLeereEingabe = "<bitte eingeben>";

        //***********************************
        public class CTastaturGridCtrl : CTastaturGridCtrlBase
        {
            private CAssistentSchritt_DachValueEingabeMitVorschau m_Parent;

            public CTastaturGridCtrl( CAssistentSchritt_DachValueEingabeMitVorschau _Parent)
            {
                m_Parent = _Parent;
            }
            /// <summary>
            /// The overrides forward to the owning step, so the keypad shows that step's label,
            /// value text and decimals.
            /// </summary>
            protected override string GetLabelText()
            {
                return m_Parent.GetLabelText();
            }
            protected override string GetLabelValueText()
            {
                return m_Parent.GetLabelValueText();
            }
            protected override string GetValueText()
            {
                return m_Parent.GetValueText();
            }
            protected override int AnzahlNachkommastellen()
            {
                return m_Parent.AnzahlNachkommastellen();
            }
        }
        //************************
        protected CTastaturGridCtrl         m_TastaturGridCtrl;

        /// <summary>
        /// When enabled, empty input is accepted on leaving and stores m_LochValue; m_ViewLochText
        /// is shown as the label in place of the placeholder.
        /// </summary>
        private bool        m_bSupportLochText = false;
        private string      m_ViewLochText;
        private double      m_LochValue;

        //************************
        public CAssistentSchritt_DachValueEingabeMitVorschau(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, string _Name)
            : base(_Parent, _DachtypWahl, _Name)
        {
        }

        //*****************************
        protected int m_AnzahlNachkommastellen = 2;
        /// <summary>
        /// Default is 2 decimals; the integer variant returns 0.
        /// </summary>
        protected virtual int AnzahlNachkommastellen()
        {
            return m_AnzahlNachkommastellen;
        }

        protected virtual CTastaturGridCtrl CreateTastaturGridCtrl()
        {
            return new CTastaturGridCtrl(this);
        }
        //************************
        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            // Created on first entry; AddContent, GetCurrentInputString, CanLeave and GetDlgCtrl
            // dereference it, so OnFirstEnterPage must run first.
            m_TastaturGridCtrl = CreateTastaturGridCtrl();
            m_TastaturGridCtrl.OnNotifyKeyDown += OnKeyDown;
        }
        //************************
        protected virtual void AddLabels(StackLayout Parent)
        {
            Parent.Children.Add(m_TastaturGridCtrl.GetCurrentInputLabelCtrl());
        }
        //************************
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            // The input is seeded from the stored value each time content is built, so returning
            // to the page shows the stored value.
            m_TastaturGridCtrl.m_ValueText = GetValueText();
            m_TastaturGridCtrl.UpdateLabelText();
            base.AddContent(bIsHorizontal, Parent);
            // The base's children are removed; the parent ends with the labels from AddLabels
            // followed by m_MainGridCtrl.
            Parent.Children.Clear();

            AddLabels(Parent);
            Parent.Children.Add(m_MainGridCtrl);
        }
        protected virtual string GetValueExtension()
        {
            return "";
        }
        //************************
        protected virtual string GetCurrentInputString()
        {
            return m_TastaturGridCtrl.m_ValueText;
        }
        /// <summary>
        /// Non-empty input gets the unit appended, e.g. "2.5" becomes "2.5 m". Empty input shows
        /// the hole text when enabled, otherwise m_strHinweisLeereEingabe.
        /// </summary>
        protected virtual string GetLabelValueText()
        {
            string GetString = GetCurrentInputString();
            if ( GetString.Length > 0)
            {
                return GetString + " " + GetValueExtension();
            }
            if( m_bSupportLochText)
            {
                return m_ViewLochText;
            }
            return m_strHinweisLeereEingabe;
        }

        //************************
        protected virtual void OnKeyDown(object sender, string taste)
        {
            // Each key press tells the selection step, which raises Event_DachtypChanged.
            m_DachtypWahl?.NotifyDachtypChanged();
        }

        //************************
        public override Task<CSuccessResult> CanLeave()
        {
            double ValueNeu;
            CSuccessResult result;
            // Empty input with hole text enabled stores m_LochValue without a range check. Other
            // input is parsed and checked against GetMinValue..GetMaxValue, and on failure the
            // result is returned without storing anything.
            if( m_bSupportLochText && string.IsNullOrEmpty(m_TastaturGridCtrl.m_ValueText))
            {
                ValueNeu = m_LochValue;
                result   = CSuccessResult.OK();
            }
            else
            {
                result = CCommon.GetMinMaxValue_Double(m_TastaturGridCtrl.m_ValueText, GetMinValue(), GetMaxValue(), out ValueNeu, "");
                if (!CSuccessResult.Success(result))
                {
                    return Task.FromResult(result);
                }
            }
            // Stored only after validation succeeds; the base then gives the final result.
            SetValue( ValueNeu);
            return base.CanLeave();
        }

        protected abstract string GetValueText();
        protected abstract void SetValue( double v);
        protected abstract double GetMinValue();
        protected abstract double GetMaxValue();
        protected abstract string GetLabelText();

        //**************************
        protected override View GetDlgCtrl()
        {
            return m_TastaturGridCtrl.GetMainView();
        }

        protected void DontSupportLochText()
        {
            m_bSupportLochText = false;
        }
        /// <summary>
        /// Defaults leave an empty label and a stored value of 0.
        /// </summary>
        protected void SetSupportLochText(string _ViewLochText = "", double _LochValue = 0)
        {
            m_bSupportLochText = true;
            m_ViewLochText = _ViewLochText;
            m_LochValue = _LochValue;
        }
    }
    /// <summary>
    /// Integer variant: the range comes from the int accessors and no decimals are shown.
    /// </summary>
    public abstract class CAssistentSchritt_DachValueEingabeMitVorschau_Integer : CAssistentSchritt_DachValueEingabeMitVorschau
    {
        protected abstract void SetIntValue(int v);
        protected abstract int GetMinIntValue();
        protected abstract int GetMaxIntValue();

        protected override void SetValue(double v)
        {
            // The cast truncates toward zero, e.g. 3.9 gives 3 and -2.7 gives -2.
            SetIntValue( (int)v);
        }

        protected override double GetMinValue()
        {
            return GetMinIntValue();
        }

        protected override double GetMaxValue()
        {
            return GetMaxIntValue();
        }

        public CAssistentSchritt_DachValueEingabeMitVorschau_Integer(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, string _Name)
            : base(_Parent, _DachtypWahl, _Name)
        {

        }
        protected override int AnzahlNachkommastellen()
        {
            return 0;
        }
    }
}
