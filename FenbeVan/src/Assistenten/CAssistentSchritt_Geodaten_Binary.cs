/*
 * Lists place entries from a lazily created CStammdaten_Geodaten_Binary store in a searchable tab.
 * The user must select an entry before leaving, and each selection raises Event_GeodatenChanged
 * with the chosen item. The nested tab adds a GPS icon to the search view; tapping it toggles
 * sorting by distance from the device position and restarts the search. Each time sorting is
 * applied, every item's m_Distance is reset to 0. While the toggle is on with a known position,
 * the distance is computed and the list is sorted with CEntfernungComperator.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Stammdaten;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;
using ObbeNex.DocView;
using Xamarin.Essentials;
using ObbeNex;

namespace FenbeVan.Assistenten
{
    //**********************************************
    public class CAssistentSchritt_Geodaten_Binary : CAssistentSchritt_StammdatenListWahl<CGeodatenItem_Binary>
    {
        /// <summary>
        /// Raised after the base handles a selection, carrying the selected item.
        /// </summary>
        public event EventHandler<CGeodatenItem_Binary> Event_GeodatenChanged;
        public CStammdaten_Geodaten_Binary              m_Geodaten;

        //*****************************
        public class CTabHeaderCtrlItem_GeoDaten : CTabHeaderCtrlItem_Daten
        {
            /// <summary>
            /// Assigned while the search view is built; OnVerwendeGPSPosition updates its selected
            /// look.
            /// </summary>
            private CShortcutImage m_VerwendeAktuellePosition_Icon;
            private bool m_bSortiereNachGPSEntfernung;
            /// <summary>
            /// Position fetched when sorting was last switched on.
            /// </summary>
            private Location m_XamCurrentCoord;

            //*************************
            public class CEntfernungComperator : IComparer<CGeodatenItem_Binary>
            {
                public CEntfernungComperator( )
                {
                }

                public int Compare(CGeodatenItem_Binary Ort1, CGeodatenItem_Binary Ort2)
                {
                    // Compares the two m_Distance values, passing 0.0001 as the third argument.
                    return CCompare.Compare( Ort1.m_Distance, Ort2.m_Distance, 0.0001);
                }
            }
            //*************************
            internal class CGeodatenSuchenContainer : CSuchenContainer
            {
                private CTabHeaderCtrlItem_GeoDaten m_Parent;
                internal CGeodatenSuchenContainer(T_StarteSuche _StarteSuche, CTabHeaderCtrlItem_GeoDaten _Parent)
                    : base(_StarteSuche)
                {
                    m_Parent = _Parent;
                }
                protected override StackLayout CreateSuchenView()
                {
                    StackLayout SuchenCtrl = base.CreateSuchenView();
                    // The icon is created without a command, then given one that calls back into
                    // the owning tab; building the search view thus sets the tab's field.
                    m_Parent.m_VerwendeAktuellePosition_Icon = CCommon.CreateShortcutImage("gps.png", (Command)null);
                    m_Parent.m_VerwendeAktuellePosition_Icon.Command = new Command(() => m_Parent.OnVerwendeGPSPosition() );
                    SuchenCtrl.Children.Add(m_Parent.m_VerwendeAktuellePosition_Icon);
                    return SuchenCtrl;
                }
            }
            //*************************
            public CTabHeaderCtrlItem_GeoDaten(CAssistentSchritt_StammdatenListWahl<CGeodatenItem_Binary> _Parent)
                : base(_Parent)
            {
            }
            //*************************
            protected override void AnwendenSortierung(List<CGeodatenItem_Binary> Array, CancellationToken cancelToken = default(CancellationToken))
            {
                // hier Sortierung noch einmal anwenden, damit Vorschlag links oben steht
                // dabei Distance auf 0 setzen, damit die "vorhandenen" Vorschläge wieder entfernt werden.
                foreach (var Item in Array)
                {
                    // Distances are cleared on every run, so values from an earlier GPS sort do
                    // not remain once sorting is off. With sorting off, the list order is left
                    // unchanged.
                    Item.m_Distance = 0;
                }
                if (m_bSortiereNachGPSEntfernung && m_XamCurrentCoord != null)
                {
                    foreach (var Item in Array)
                    {
                        // Distance from the stored position to each item's m_Breite/m_Laenge,
                        // recomputed on every sort.
                        Item.m_Distance = GeolocationHelper.CalculateDistance(m_XamCurrentCoord, Item.m_Breite, Item.m_Laenge);
                    }
                    Array.Sort(new CEntfernungComperator());
                }
            }
            //*************************
            private async void OnVerwendeGPSPosition()
            {
                // Toggled first. When switching on, the position is fetched, and if none is
                // returned the flag is reset and the method exits without touching the icon or the
                // search.
                m_bSortiereNachGPSEntfernung = !m_bSortiereNachGPSEntfernung;
                if (m_bSortiereNachGPSEntfernung)
                {
                    m_XamCurrentCoord = await GeolocationHelper.GetLocationAsync(m_Parent.m_Parent);
                    if (m_XamCurrentCoord == null)
                    {
                        m_bSortiereNachGPSEntfernung = false;
                        return;
                    }
                }
                // The icon reflects the new state before the search restarts with it.
                m_VerwendeAktuellePosition_Icon.ShowSelected(m_bSortiereNachGPSEntfernung);
                StarteSuche();
            }
            //*************************
            protected override CSuchenContainer CreateSuchenContainer(CSuchenContainer.T_StarteSuche _StarteSuche)
            {
                return new CGeodatenSuchenContainer(_StarteSuche, this);
            }
        }

        //*************************
        public CAssistentSchritt_Geodaten_Binary(CAssistentMainPage _Parent)
            : base(_Parent, "Geodaten")
        {
        }
        //*************************
        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();
        }
        //*************************
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            // Only the tab control's view is added; base.AddContent is not called.
            Parent.Children.Add(m_TabHeaderCtrl.GetMainView());
        }
        //*************************
        protected override List<CGeodatenItem_Binary> GetDataArray()
        {
            return GetOrCreateGeodaten().m_ItemArray;
        }
        /// <summary>
        /// Created on first access; since m_Geodaten is public, a store assigned earlier is used as
        /// is.
        /// </summary>
        public virtual CStammdaten_Geodaten_Binary GetOrCreateGeodaten()
        {
            if (m_Geodaten == null)
            {
                m_Geodaten = new CStammdaten_Geodaten_Binary();
            }
            return m_Geodaten;
        }
        protected override IStammdatenBase GetStammdaten()
        {
            return GetOrCreateGeodaten();
        }
        //*************************
        public override Task<CSuccessResult> CanLeave()
        {
            if (GetSelectedItem() == null)
            {
                return Task.FromResult<CSuccessResult>(CSuccessResult.Fehler("Bitte wählen Sie einen Ort"));
            }
            return Task.FromResult<CSuccessResult>( CSuccessResult.OK());
        }

        //*************************
        protected override DataTemplate CreateDataTemplate()
        {
            return DataTemplate_SimpleText.Create("m_ListItem");
        }
        protected override void OnItemSelected(CGeodatenItem_Binary Item)
        {
            base.OnItemSelected(Item);
            Event_GeodatenChanged?.Invoke(this, Item);
        }

        //**********************************
        protected override bool NeedSortGeleseneStammdaten()
        {
            // Data is not sorted after loading; ordering is left to AnwendenSortierung.
            return false;
        }

        /// <summary>
        /// Virtual so a subclass can supply its own geodata tab; CreateDatenTab routes through it.
        /// </summary>
        public virtual CTabHeaderCtrlItem_GeoDaten CreateGeoDatenTab()
        {
            return new CTabHeaderCtrlItem_GeoDaten(this);
        }
        protected override CTabHeaderCtrlItem_Daten CreateDatenTab()
        {
            return CreateGeoDatenTab();
        }
    }
}
