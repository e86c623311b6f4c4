/*
 * Wizard step that lets the user pick the eave side of a pitched roof from a radio group. The
 * choices and the current index come from the roof through GetTraufseitenWahl and
 * GetCurrentTraufseitenIndex. Each choice carries its own action, which runs on selection, and the
 * preview is then rebuilt. The preview keeps only dimensions whose text starts with 'T', under one
 * uniform label. OnFirstEnterPage must run before AddContent or GetDlgCtrl, since it creates the
 * radio group and its scroll container.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using ObbeNex.Controls.RadioButton;
using ObbeNex.AssistentBase;
using FenbeVan.DachTypen;
using System.Reflection.Emit;
using static SkiaSharp.Views.Forms.Helpers.PropertyConverters;
using Xamarin.Essentials;
using Microsoft.Win32.SafeHandles;
using FenbeVan.BasePolygon;
using Xamarin.Forms.Shapes;
using FenbeVan.Dachtypen;
using SkiaSharp;

namespace FenbeVan.Assistenten
{
    public class CAssistentSchritt_TraufseitenWahl : CAssistentSchritt_BaseEingabeMitVorschau
    {
        /// <summary>
        /// AddContent fills it with the roof's choices and selects the current one; it sits inside
        /// m_RadioParent, which GetDlgCtrl returns.
        /// </summary>
        ObbeNex.Controls.RadioButton.MFRadioButtonGroup m_Radio;
        Xamarin.Forms.ScrollView m_RadioParent;

        public CAssistentSchritt_TraufseitenWahl(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl)
                                : base(_Parent, _DachtypWahl, "Traufseite")
        {
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            m_Radio = new ObbeNex.Controls.RadioButton.MFRadioButtonGroup();
            m_Radio.CheckedChanged += OnTraufseiteCheckedChanged;
            m_RadioParent = new Xamarin.Forms.ScrollView
            {
                Orientation = Xamarin.Forms.ScrollOrientation.Vertical,
                Content = m_Radio
            };
        }

        void OnTraufseiteCheckedChanged(object sender, int e)
        {
            // e is the index of the checked item; its action runs before the rebuild, so the new
            // preview already includes the choice.
            var pItem = (CTraufseitenWahlAssistentHelper)m_Radio.ItemsSource[e];
            pItem.m_SetRadioValue.Invoke();

            m_SkiaCtrl.m_PolygonSet = GetPolygonSet();
        }

        protected override Xamarin.Forms.View GetDlgCtrl()
        {
            return m_RadioParent;
        }


        protected override CPolygonSet GetPolygonSet()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return null;

            CPolygonSet pSet = new CPolygonSet();
            pDachTyp.Add(pSet, out var SuccessResult);

            // only keep the dimensions starting with 'T' and give them a uniform label
            for (int i = pSet.Bemassung.Count - 1; i >= 0; i--)
            {
                var pBem = pSet.Bemassung[i];
                if ((pBem.ZusatzText == null) || (pBem.ZusatzText.Length == 0) || (pBem.ZusatzText[0] != 'T'))
                    pSet.Bemassung.RemoveAt(i);
                else
                    pBem.ZusatzText = "Traufe = ";
            }

            return pSet;
        }

        List<CTraufseitenWahlAssistentHelper> GetTraufseitenWahl()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return null;

            return pDachTyp.GetTraufseitenWahl();
        }

        int GetCurrentTraufseitenIndex()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return -1;

            return pDachTyp.GetCurrentTraufseitenIndex();
        }


        public override void AddContent(bool bIsHorizontal, Xamarin.Forms.StackLayout Parent)
        {
            var pWahl = GetTraufseitenWahl();
            // With no choices the radio keeps its earlier items, and IsVisible hides the step in
            // that case.
            if (pWahl != null)
            {
                m_Radio.ItemsSource = pWahl;
                m_Radio.SelectedIndex = GetCurrentTraufseitenIndex();
            }

            base.AddContent(bIsHorizontal, Parent);
        }

        public override bool IsVisible()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return false;

            if (GetTraufseitenWahl() == null)
                return false;

            return base.IsVisible();
        }
    }
}
