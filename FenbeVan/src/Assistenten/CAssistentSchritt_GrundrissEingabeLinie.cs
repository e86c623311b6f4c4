/*
 * One wizard step per floor-plan line: it reads and writes the length of the point at
 * m_LinienIndex in the selected roof type's GrundrissPointArray, and draws the floor plan as a
 * preview. GetFormData is the shared lookup behind GetValueText and SetValue. It returns null
 * whenever the index or the selection does not fit, and both callers then do nothing. IsVisible
 * hides the step when the selection has fewer line inputs than the index needs. Tapping the
 * preview only shows a toast pointing to the next button.
 */
using System;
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
using PlattformSpecific.NotificationImpl;

namespace FenbeVan.Assistenten
{
    public class CAssistentSchritt_GrundrissEingabeLinie : CAssistentSchritt_DachValueEingabeMitVorschau
    {
        /// <summary>
        /// Position of the floor-plan line this step edits, used as an index into
        /// GrundrissPointArray. It is also passed to CEdge.FormatNewName for the label, and it
        /// splits the drawn lines into earlier ones, which show their lengths, and the current and
        /// later ones.
        /// </summary>
        int m_LinienIndex;

        public CAssistentSchritt_GrundrissEingabeLinie(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, int _LinienIndex)
                                : base(_Parent, _DachtypWahl, "Grundriss")
        {
            m_LinienIndex = _LinienIndex;
            m_bSupportDarkMode = true;
        }

        protected override string GetValueText()
        {
            CGrundrissPoint rPoint = GetFormData();
            // Lengths below 0.001 in absolute value count as not entered, so an unset length
            // yields an empty string rather than "0".
            if ((rPoint != null) && (Math.Abs(rPoint.Laenge) >= 0.001))
                return String.Format("{0}", rPoint.Laenge);

            return "";
        }

        protected override string GetValueExtension()
        {
            return "m";
        }

        protected override string GetLabelText()
        {
            return FenbeVan.BasePolygon.CEdge.FormatNewName(m_LinienIndex);
        }

        protected override CPolygonSet GetPolygonSet()
        {
            CPolygonSet pSet = new CPolygonSet();
            var pItem = m_DachtypWahl.GetSelectedItem();
            if (pItem != null)
            {
                // Helper lines are stored as consecutive point pairs: entries 0 and 1 form the
                // first gray line, 2 and 3 the second, and so on.
                for (int i = 0; i < pItem.GrundrissHilfslinienPointArray.Count; i += 2)
                {
                    var pPoint1 = pItem.GrundrissHilfslinienPointArray[i + 0];
                    var pPoint2 = pItem.GrundrissHilfslinienPointArray[i + 1];

                    {
                        CVertex vStart = new CVertex(pPoint1.p.x, pPoint1.p.y, 0);
                        CVertex vEnde = new CVertex(pPoint2.p.x, pPoint2.p.y, 0);

                        CEdge cLinie = new CEdge(vStart, vEnde);
                        cLinie._ForegroundColor = Xamarin.Forms.Color.Gray;
                        pSet.Vertices.Add(vStart);
                        pSet.Vertices.Add(vEnde);
                        pSet.Edges.Add(cLinie);
                    }
                }

                for (int i = 0; i < pItem.GrundrissPointArray.Count; i++)
                {
                    var pPoint = pItem.GetLinie(i);

                    bool bLock = i >= pItem.GetCountGrundrissLinienEingaben();

                    CVertex vStart = new CVertex(pPoint.p1.p.x, pPoint.p1.p.y, 0);
                    CVertex vEnde = new CVertex(pPoint.p2.p.x, pPoint.p2.p.y, 0);

                    // Only lines before the current one pass their measured length; the current
                    // line and later ones pass 0.
                    double dlaenge = i < m_LinienIndex ? pPoint.GetGemesseneLaenge() : 0;

                    int nHint = 0;
                    // Hint value 2 is passed for every line when the type has any helper lines,
                    // otherwise 0.
                    if (pItem.GrundrissHilfslinienPointArray.Count > 0)
                        nHint = 2;

                    pSet.AddGrundrissEingabe(i, m_LinienIndex, vStart, vEnde, bLock, dlaenge, nHint);

                }
            }
            return pSet;
        }

        CGrundrissPoint GetFormData()
        {
            if (m_LinienIndex < 0)
                return null;

            var pFlaechenTyp = m_DachtypWahl.GetSelectedItem();
            if (pFlaechenTyp == null)
                return null;

            if (m_LinienIndex >= pFlaechenTyp.GrundrissPointArray.Count)
                return null;

            return pFlaechenTyp.GrundrissPointArray[m_LinienIndex];
        }




        public override bool IsVisible()
        {
            if (!m_DachtypWahl.ShowGrundrissEingabeLinie())
                return false;

            if (m_LinienIndex < 0)
                return false;

            var pFlaechenTyp = m_DachtypWahl.GetSelectedItem();
            if (pFlaechenTyp == null)
                return false;

            if (m_LinienIndex >= pFlaechenTyp.GetCountGrundrissLinienEingaben())
                return false;

            return base.IsVisible();
        }

        /// <summary>
        /// A line length is accepted from 0.2 to 9999.99, in the unit "m" given by
        /// GetValueExtension.
        /// </summary>
        protected override double GetMinValue()
        {
            return 0.2;
        }

        protected override double GetMaxValue()
        {
            return 9999.99;
        }

        protected override void SetValue(double v)
        {
            CGrundrissPoint rPoint = GetFormData();
            if (rPoint != null)
                rPoint.Laenge = v;
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            m_SkiaCtrl.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    CNotificator.DoShowToast("Bitte mit dem \"Weiter-Knopf\" zur nächsten Längeneingabe", ToastNotificatorDuration.Short);
                })
            });
        }
    }
}
