/*
 * Builds the page content for a CBaseWindsogDocument. Each load first recalculates the document.
 * GetFrameContentList then adds the input frames, the two result tables, warnings, and either one
 * polygon drawing for the whole roof or one drawing per calculation object. For the per-object
 * drawings, each area's polygons are copied into a new CPolygonSet and coloured from the area.
 * Each polygon is recorded against its area in a CGetObjectInfoPagePolygonSet. A click on such a
 * polygon looks the area up again, finds its row in Tabelle_Unten by name and shows a hatch
 * swatch, the net area and that row's values.
 */
using System.Collections.Generic;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.Pages;
using ObbeNex.Tabelle;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using FenbeVan.FrameContent;
using FenbeVan.Pages;
using DalbeBex.Berechnung;

namespace DalbeBex
{
    public class CBaseWindsogView : CBaseView_TechData
    {
        private CBaseWindsogDocument m_Doc;

        public CBaseWindsogView(CBaseWindsogDocument _Doc)
            : base(_Doc)
        {
            m_Doc = _Doc;
        }

        /// <summary>
        /// Guards the base load so that it runs only on the first call; later calls only
        /// recalculate the document.
        /// </summary>
        private bool bFirstCallLadeDaten_CanBlock = true;
        protected override void LadeDaten_CanBlock()
        {
            if (bFirstCallLadeDaten_CanBlock)
            {
                bFirstCallLadeDaten_CanBlock = false;
                base.LadeDaten_CanBlock();
            }
            // Berechne is called before BaueInformation on every call, the first one included,
            // where both follow the base load.
            m_Doc.Berechne();
            m_Doc.BaueInformation();
        }

        protected override void GetFrameContentList(List<CFrameContent> content)
        {
            content.Add(new CFrameContent_BV(this, m_Doc));
            content.Add(new CFrameContent_Benutzereingabe(this, m_Doc));

            string sErgebnisfehler;
            // When KannBerechnen fails, the page shows only the two input frames and a text with
            // the reason from sErgebnisfehler; tables, warnings and drawings are skipped.
            if (!m_Doc.KannBerechnen(out sErgebnisfehler))
            {
                content.Add(new CFrameContent_SimpleText(this, "Windsogberechnung nicht möglich.", sErgebnisfehler));
                return;
            }

            content.Add(new CFrameContent_Tabelle(this, "Berechnung Soglasten", m_Doc.Tabelle_Oben));
            content.Add(new CFrameContent_Tabelle(this, "Befestigungsschema", m_Doc.Tabelle_Unten));
            // The hint text under the lower table is added only when it is non-empty.
            if (m_Doc.WSBerechnung_ZusatztextHinweise_TabelleUnten.Length > 0)
            {
                content.Add(new CFrameContent_SimpleText(this, "", m_Doc.WSBerechnung_ZusatztextHinweise_TabelleUnten));
            }

            // The warning is added after the tables but does not stop the drawings from being
            // added.
            if (m_Doc.HabeFehlerBeiVerlegung())
            {
                content.Add(new CFrameContent_SimpleText_Fehlemeldung(this, "ACHTUNG", "Prüfen Sie die obigen Tabellen.\nDie Verlegung ist nicht zulässig."));
            }

            AddGrundriss(content);

            // True when at most one roof is in the row (0 also counts) and m_FlachdachModus is
            // false. Then the document's own polygon set is shown once; otherwise there is one
            // drawing per calculation object.
            var bHatNureEinDach = (m_Doc.AnzahlDaecherInReihe <= 1 && !m_Doc.m_FlachdachModus);
            if (bHatNureEinDach)
            {
                AddPolygonSet(content, m_Doc.m_3DBereichePolygonSet, "Dachbereiche", m_Doc.m_3DBereichePolygonSet.m_PageZusatzInfo);
            }

            // Exactly one of the two branches runs, since bHatNureEinDach is not changed in
            // between.
            if (!bHatNureEinDach)
            {
                foreach (var item in m_Doc.BerechnungsObjectArray)
                {
                    // The negated value goes only to the heading text: for items accepted by
                    // CPreinitNormdachtyp.IstTrogdachTeilflaeche, a slope of 15 is passed as -15.
                    var dDachNeigung = item.DachNeigung;
                    if (CPreinitNormdachtyp.IstTrogdachTeilflaeche(item))
                    {
                        dDachNeigung = -dDachNeigung;
                    }
                    string sUeberschriftDach = m_Doc.GetUeberschriftTeilflaeche(item, dDachNeigung);
                    // Each object gets its own set, seeded with item.PolygonSetBemassung. Those
                    // seed polygons sit below every countOld taken later, so they never enter
                    // MapPolygonBereich and a click on them shows no info.
                    CPolygonSet polySetTeilflaeche = new CPolygonSet();
                    polySetTeilflaeche.Add(item.PolygonSetBemassung);
                    CGetObjectInfoPagePolygonSet addData = new CGetObjectInfoPagePolygonSet(m_Doc, polySetTeilflaeche);
                    foreach (var itemBereich in item.BereichArray)
                    {
                        // AddTo may append several polygons, so the count before the call marks
                        // where this area's polygons start. With 4 before and 6 after, indices 4
                        // and 5 are mapped to itemBereich and coloured.
                        var countOld = polySetTeilflaeche.Polygone.Count;
                        itemBereich.GPCPolygon.AddTo(polySetTeilflaeche);
                        for (int index = countOld; index < polySetTeilflaeche.Polygone.Count; index++)
                        {
                            var itemPoly = polySetTeilflaeche.Polygone[index];
                            addData.MapPolygonBereich[itemPoly] = itemBereich;
                            // Polygons for which IstEineAbzugsflache holds are drawn transparent
                            // without hatch but still stay in the map, so a click on them still
                            // reports their area.
                            if (polySetTeilflaeche.IstEineAbzugsflache(itemPoly))
                            {
                                itemPoly._ForegroundColor = Xamarin.Forms.Color.Transparent;
                                itemPoly.Style = T_HatchStyle.HS_NONE;
                            }
                            else
                            {
                                // Other polygons take the area's document colour and hatch; the
                                // info swatch later paints the same values straight from the
                                // polygon.
                                itemPoly._ForegroundColor = itemBereich.Bereichfaerbung.ColorBereich_Dokument;
                                itemPoly.Style = itemBereich.Bereichfaerbung.HatchStyle_Dokument;
                            }
                        }
                    }
                    // addData is passed along so that clicks in this drawing are resolved against
                    // this object's map.
                    AddPolygonSet(content, polySetTeilflaeche, sUeberschriftDach, addData);
                }
            }
        }

        #region Klasse CGetObjectInfoPagePolygonSet
        /// <summary>
        /// Square swatch, one default font size wide and high. It clears to white and fills its
        /// whole surface with a hatch in the polygon's foreground colour and style, so the info
        /// dialog repeats the pattern of the drawing.
        /// </summary>
        private class PolygonSetCanvas_ObjectInfo : SkiaSharp.Views.Forms.SKCanvasView
        {
            FenbeVan.BasePolygon.CPolygon m_p;

            public PolygonSetCanvas_ObjectInfo(CPolygon _p)
            {
                m_p = _p;
                HeightRequest = CCommon.DefaultCtrlFontSize;
                WidthRequest = CCommon.DefaultCtrlFontSize;
                PaintSurface += SkiaCtrl_PaintSurface;
            }

            protected virtual void SkiaCtrl_PaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args)
            {
                display();
                void display()
                {
                    var info = args.Info;
                    var surface = args.Surface;
                    var canvas = surface.Canvas;
                    canvas.Clear(SkiaSharp.SKColors.White);
                    var hatchColor = SkiaSharp.Views.Forms.Extensions.ToSKColor(m_p._ForegroundColor);
                    SkiaSharp.SKPaint paintSchraffur = CHatchBrush.CreateHatch(1, hatchColor, m_p.Style);
                    canvas.DrawRect(0, 0, info.Width, info.Height, paintSchraffur);
                }
            }
        }

        /// <summary>
        /// Click handler for one per-object drawing. MapPolygonBereich must be filled before clicks
        /// arrive, because only mapped polygons produce info.
        /// </summary>
        public class CGetObjectInfoPagePolygonSet : IGetObjectInfoPagePolygonSet
        {
            CBaseWindsogDocument m_Doc;
            CPolygonSet m_PolygonSet;

            public Dictionary<CPolygon, CBerechnungsObjectBereich> MapPolygonBereich = new Dictionary<CPolygon, CBerechnungsObjectBereich>();

            public CGetObjectInfoPagePolygonSet(CBaseWindsogDocument _Doc, CPolygonSet _PolygonSet)
            {
                m_Doc = _Doc;
                m_PolygonSet = _PolygonSet;
            }

            /// <summary>
            /// Returns false and adds nothing when p is null, unmapped, mapped to null, has no
            /// summary area, or its area name has no row in Tabelle_Unten. Otherwise it adds a
            /// swatch row and one text label and returns true.
            /// </summary>
            private bool BuildObjectInfo(CDialogBaseCtrl dlg, CPolygon p)
            {
                if (p == null)
                {
                    return false;
                }

                CBerechnungsObjectBereich bereich;
                if (!MapPolygonBereich.TryGetValue(p, out bereich)
                    || bereich == null)
                {
                    return false;
                }

                var zusfBereich = m_Doc.Zusammenfassung.FindeZusammenfassungBereich(bereich);
                if (zusfBereich == null)
                {
                    return false;
                }

                // The row is found by exact, case-sensitive comparison of the first column's texts
                // with the area name. The first match wins, and an empty table leaves -1.
                var iZeileBereichUnten = -1;
                if (m_Doc.Tabelle_Unten.Count > 0)
                {
                    CTabellenSpalte tabCol = m_Doc.Tabelle_Unten[0];
                    for (var i = 0; i < tabCol.m_Zeilen.Count; ++i)
                    {
                        if (tabCol.m_Zeilen[i].m_Text.Equals(zusfBereich.Bereich.Name))
                        {
                            iZeileBereichUnten = i;
                            break;
                        }
                    }
                }
                if (iZeileBereichUnten < 0)
                {
                    return false;
                }

                var curDlg = dlg;
                curDlg.Add(new Xamarin.Forms.StackLayout()
                {
                    Orientation = Xamarin.Forms.StackOrientation.Horizontal,
                    Children ={
                            new PolygonSetCanvas_ObjectInfo(p),
                            CCommon.CreateTextLabel(string.Format("zu Bereich {0} gehörend:",zusfBereich.Bereich.Name)) }
                });

                var sBuilder = new System.Text.StringBuilder();
                // GetFlaeche is the signed area of the polygon's own ring; its holes are the
                // polygons of the drawn set that are subtracted from it, as in the table.
                List<CPolygon> Loecher = new List<CPolygon>();
                m_PolygonSet.GetAbzugsflaechen(p, Loecher);
                // Net area is the absolute ring area minus each hole's absolute area: 12.5 with
                // holes of 2.0 and 0.5 gives 10.00 m².
                double Flaeche = System.Math.Abs(p.GetFlaeche());
                foreach (CPolygon pLoch in Loecher)
                {
                    Flaeche -= System.Math.Abs(pLoch.GetFlaeche());
                }
                CCommon.AppendText(sBuilder, string.Format("gewählte Teilfläche = {0:0.00} m²", Flaeche), "\n");

                // Columns 0 to 2 are skipped. Each further column gives one line, using its rows 0
                // and 1 as headers and the area's row as value; columns too short for that row are
                // left out.
                for (var i = 3; i < m_Doc.Tabelle_Unten.Count; ++i)
                {
                    CTabellenSpalte tabCol = m_Doc.Tabelle_Unten[i];
                    if (iZeileBereichUnten >= tabCol.m_Zeilen.Count)
                    {
                        continue;
                    }
                    var colHeader = tabCol.m_Zeilen[0];
                    var zeilHeader = tabCol.m_Zeilen[1];
                    var zeilInhalt = tabCol.m_Zeilen[iZeileBereichUnten];
                    CCommon.AppendText(sBuilder, string.Format("{0} {1}: {2}", colHeader.m_Text, zeilHeader.m_Text, zeilInhalt.m_Text), "\n");
                }

                dlg.Add(CCommon.CreateTextLabel(sBuilder.ToString()));
                return true;
            }

            /// <summary>
            /// Found may hold non-polygons; the as-cast turns them into null, which BuildObjectInfo
            /// rejects. Every hit is processed, and the result is true if at least one added info.
            /// </summary>
            public bool BuildObjectInfos(CDialogBaseCtrl dlg, List<CBaseGrafikObject> Found)
            {
                bool bHatWas = false;
                foreach (var item in Found)
                {
                    if (BuildObjectInfo(dlg, item as CPolygon))
                    {
                        bHatWas = true;
                    }
                }
                return bHatWas;
            }

            /// <summary>
            /// Only polygon clicks are enabled, matching what BuildObjectInfo can handle.
            /// </summary>
            public void Init(PolygonSetCanvas psc)
            {
                psc.m_bSupportClick_TextObjects = false;
                psc.m_bSupportClick_Vertices = false;
                psc.m_bSupportClick_Bemassung = false;
                psc.m_bSupportClick_Edges = false;
                psc.m_bSupportClick_Polygone = true;
            }
        }
        #endregion
    }
}
