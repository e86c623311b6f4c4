/*
 * Edits one roof pitch of the selected pitched roof, picked by an index given at construction.
 * Values range from 1 to 89 degrees and are read and written through the roof's GetDachneigung and
 * SetDachneigung with that index. The step shows only for an index below the roof's number of
 * pitch inputs, and it numbers its label when there are two or more. In the preview, every roof
 * face outside this pitch is greyed out.
 */
using System;
using System.Collections.Generic;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Bearbeitung der Dachneigung mit OnSreen Eingabe
    /// </summary>
    public class CAssistentSchritt_Dachneigung : CAssistentSchritt_DachValueBase
    {
        private int m_DachneigungIndex = 0;

        public CAssistentSchritt_Dachneigung(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, int _DachneigungIndex) : base(_Parent, _DachtypWahl)
        {
            m_DachneigungIndex = _DachneigungIndex;
        }

        protected override CValueEingabeAssistentHelper GetValueItem()
        {
            return new CValueEingabeAssistentHelper("Dachneigung", "",
                "°", 1.0, 89.0,
                (double v) =>
                {
                    GetSteildach()?.SetDachneigung(m_DachneigungIndex, v);
                },
                () =>
                {
                    var Dach = GetSteildach();
                    // Without a pitched roof the field reads 0.
                    if (Dach == null)
                        return 0.0;

                    return Dach.GetDachneigung(m_DachneigungIndex);
                }, null);
        }

        protected override string GetLabelText()
        {
            var Dach = GetSteildach();
            if ((Dach == null) || (Dach.GetCountDachneigungEingaben() < 2))
                return "Dachneigung";
            // Index 0 shows as "Dachneigung 1", since the label counts from one.
            return $"Dachneigung {m_DachneigungIndex + 1}";
        }

        protected override CPolygonSet GetPolygonSet()
        {
            var Dach = GetSteildach();
            if (Dach == null)
                return null;

            var Polygon = new CPolygonSet();

            {
                CSuccessResult sr;
                Dach.Add(Polygon, out sr);
                // Dimensions are dropped from the preview.
                Polygon.Bemassung.Clear();
            }

            /// alle Dachflächen einfärben die diese eine Neigung haben colorieren
            List<CPolygon> DachPolygone = null;
            // With a single pitch input DachPolygone stays null, so every face keeps its style.
            if (Dach.GetCountDachneigungEingaben() > 1)
            {
                DachPolygone = Dach.GetDachneigungPolygone(m_DachneigungIndex);
            }
            if (DachPolygone != null)
                foreach (var p in Polygon.Polygone)
                {
                    // Faces are matched with IndexOf, and any face not in this pitch's list gets
                    // the background style.
                    if (DachPolygone.IndexOf(p) < 0)
                        p.Style = T_HatchStyle.T_BackGround;
                }

            return Polygon;
        }

        public override bool IsVisible()
        {
            // The index is fixed at construction, so a negative index hides this step on every
            // call.
            if (m_DachneigungIndex < 0)
                return false;

            var Dach = GetSteildach();
            if (Dach == null)
                return false;

            if (m_DachneigungIndex >= Dach.GetCountDachneigungEingaben())
                return false;

            return base.IsVisible();
        }
    }
}
