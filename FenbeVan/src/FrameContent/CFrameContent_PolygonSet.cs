/*
 * Shows a polygon set as a small, tappable preview inside a titled frame. The canvas draws the set
 * without dimensioning. Tapping the canvas or the "Mit Bemassung" label opens PagePolygonSet with
 * the set, the title text and the optional object info source. The options menu offers that
 * display page when m_bHabeAnzeige is set, which is the default, and offers the floor-plan
 * assistant for the document when m_bHabeBearbeiten is set, which is off by default.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using FenbeVan.Pages;
using SkiaSharp;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace FenbeVan.FrameContent
{
    public class CFrameContent_PolygonSet : CFrameContent
    {
        private CBaseDocument_TechData m_Doc=null;
        private CPolygonSet m_PolygonSet = null;
        private IGetObjectInfoPagePolygonSet m_GetObjectInfo=null;
        private string m_Bezeichnung;
        private int m_HeightInTitleFontHoehe;
        public bool m_bHabeAnzeige = true;
        public bool m_bHabeBearbeiten = false;
        private ObbeNex.Pages.PageBaseWithProgress m_MainParent;

        /// <summary>
        /// _HeightInTitleFontHoehe gives the preview height as a multiple of the default control
        /// font size.
        /// </summary>
        public CFrameContent_PolygonSet(ObbeNex.Pages.PageBaseWithProgress _Parent, CPolygonSet _PolygonSet, CBaseDocument_TechData _Doc,string _Bezeichnung, int _HeightInTitleFontHoehe, IGetObjectInfoPagePolygonSet _GetObjectInfo=null) : base(_Parent, "")
        {
            m_MainParent = _Parent;
            m_Doc = _Doc;
            m_PolygonSet = _PolygonSet;
            m_GetObjectInfo = _GetObjectInfo;
            m_Bezeichnung = _Bezeichnung;
            m_HeightInTitleFontHoehe = _HeightInTitleFontHoehe;
        }

        private void AddTapGesture_Anzeigen(View vw)
        {
            vw.GestureRecognizers.Add(new TapGestureRecognizer() { Command = GetAction_Anzeige() });
        }

        protected override View CreateContent()
        {
            var Canvas = new PolygonSetCanvas(T_ShowBemassung.Ohne,m_MainParent.GetUeberschriftLabel());
            Canvas.m_bDarfPolygonSetDrehenZumEinpassen = true;
            Canvas.m_PolygonSet = m_PolygonSet;
            // For example, a font size of 14 with a factor of 10 gives a height of 140.
            Canvas.HeightRequest = CCommon.DefaultCtrlFontSize * m_HeightInTitleFontHoehe;
            Canvas.HorizontalOptions = LayoutOptions.FillAndExpand;
            AddTapGesture_Anzeigen(Canvas);
            return Canvas;
        }
     
        protected override View CreateShowOptionView()
        {
            var lb = CCommon.CreateTextLabel("Mit Bemassung");
            lb.HorizontalTextAlignment = TextAlignment.End;
            lb.HorizontalOptions = LayoutOptions.EndAndExpand;
            AddTapGesture_Anzeigen(lb);
            // Places the label before the base option view in one horizontal row.
            var stack = new StackLayout() { Orientation = StackOrientation.Horizontal };
            stack.Children.Add(lb);
            stack.Children.Add(base.CreateShowOptionView());
            return stack;
        }

        public override StackLayout CreateMainContainer()
        {
            return base.CreateMainContainer();
        }

        protected override string GetTitle()
        {
            return m_Bezeichnung;
        }


        /// <summary>
        /// Builds a new command on each call, and each tap opens a new display page.
        /// </summary>
        private ICommand GetAction_Anzeige()
        {
            return new Xamarin.Forms.Command(async () =>
            {
                await m_Parent.StartNewPage(new PagePolygonSet(m_PolygonSet,m_Bezeichnung ,m_GetObjectInfo), true);
            });
        }

        private ICommand GetAction_Bearbeiten()
        {
            return new Xamarin.Forms.Command(async () =>
            {
                await m_Parent.StartNewPage(new CAssistentMainPage_BearbeiteGrundriss(m_Doc), true);
            });
        }

        /// <summary>
        /// The flags are read each time the list is built, so changing them affects the next menu
        /// built.
        /// </summary>
        protected override void AddOptionActions(List<CAction> Liste)
        {
            if (m_bHabeAnzeige)
            {
                Liste.Add(CAction.CreateAction_Anzeige(GetAction_Anzeige()));
            }
            if (m_bHabeBearbeiten)
            {
                Liste.Add(CAction.CreateAction_Bearbeiten(GetAction_Bearbeiten()));
            }
        }
    }
}
