using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DalbeBex;
using DalbeBex.Base;
using DalbeBex.Berechnung;
using DalbeBex.Berechnung.Eurocode2005;
using DalbeBex.Berechnung.Fachregel2009;
using DalbeBex.Stammdaten;
using DalbeBex.Types;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using FenbeVan.Dachtypen;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;
using Xunit;

namespace VelviRex.Tests
{
    public class DalbeBexTests
    {
        class CTestWindsogDokument : CBaseWindsogDocument
        {
            public override string GetProjektTitle() => "Windsog";
            public override string GetProjektFilesBasePath() => "Windsog";
            public override string GetProjektFilesExtension() => ".xml";
            public override CView CreateView() => null;
            protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent() => null;
        }

        static readonly Dictionary<string, CTabellenCPEWertArray.T_InitTabellenCPEWertArray> Tabellen = new Dictionary<string, CTabellenCPEWertArray.T_InitTabellenCPEWertArray>
        {
            ["Sattel F0"] = CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach.InitTabellenCPEWertArray_F0_Satteldach,
            ["Sattel G0"] = CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach.InitTabellenCPEWertArray_G0_Satteldach,
            ["Sattel H0"] = CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach.InitTabellenCPEWertArray_H0_Satteldach,
            ["FR Pult Innen90"] = CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_Innen90,
            ["Walm H"] = CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach.InitTabellenCPEWertArray_H_Walmdach,
            ["Walm J"] = CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach.InitTabellenCPEWertArray_J_Walmdach,
        };

        // EN 1991-1-4 Tab. 7.4a (Satteldach, θ = 0°) und 7.5 (Walmdach): linear zwischen den Tabellenneigungen,
        // dann logarithmisch zwischen 1 m² und 10 m²: cpe = cpe1 - (cpe1 - cpe10)·log10(A).
        [Theory]
        // F: 15° (-0,9 / -2,0) .. 30° (-0,5 / -1,5); bei 20° cpe1 = -2,0 + 5/15·0,5, cpe10 = -0,9 + 5/15·0,4
        [InlineData("Sattel F0", 20.0, T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter, 0.0, -1.833333)]
        [InlineData("Sattel F0", 20.0, T_WindsogSteildachLastEinzugsflaeche.ZehnQuadratmeter, 0.0, -0.766667)]
        [InlineData("Sattel F0", -20.0, T_WindsogSteildachLastEinzugsflaeche.Manuell, 5.0, -1.087765)]
        [InlineData("Sattel F0", 20.0, T_WindsogSteildachLastEinzugsflaeche.Manuell, 0.5, -1.833333)]
        [InlineData("Sattel F0", 20.0, T_WindsogSteildachLastEinzugsflaeche.Manuell, 25.0, -0.766667)]
        // G genau auf der Tabellenzeile 30° (-0,5 / -1,5), A = 2 m²: -1,5 + 1,0·log10(2)
        [InlineData("Sattel G0", 30.0, T_WindsogSteildachLastEinzugsflaeche.Manuell, 2.0, -1.198970)]
        // Satteldach H bei 10°: Tab. 7.4a gibt cpe,1 = -0,7 (wie beim Pultdach)
        [InlineData("Sattel H0", 10.0, T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter, 0.0, -0.7)]
        // Fachregel Pultdach innen, Wind 90°: über 60° gilt der Wert von 60° (-1,2) weiter
        [InlineData("FR Pult Innen90", 62.5, T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter, 0.0, -1.2)]
        // Walmdach H: 5° (-0,6 / -1,2) .. 15° (-0,3 / -0,3), Mitte 10°
        [InlineData("Walm H", 10.0, T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter, 0.0, -0.75)]
        [InlineData("Walm H", 10.0, T_WindsogSteildachLastEinzugsflaeche.ZehnQuadratmeter, 0.0, -0.45)]
        // Walmdach J bei 30°: Tab. 7.5 gibt cpe,10 = -0,7 und cpe,1 = -1,2
        [InlineData("Walm J", 30.0, T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter, 0.0, -1.2)]
        [InlineData("Walm J", 30.0, T_WindsogSteildachLastEinzugsflaeche.ZehnQuadratmeter, 0.0, -0.7)]
        public void BerechneCPE_NachNeigungUndLasteinzugsflaeche(string Tabelle, double Neigung, T_WindsogSteildachLastEinzugsflaeche Art, double A, double Erwartet)
        {
            var Doc = new CTestWindsogDokument();
            Doc.m_BaseWindsogDaten.m_LasteinzugArt = Art;
            Doc.m_BaseWindsogDaten.m_LasteinzugManuell = A;
            Assert.Equal(Erwartet, new CWindsogBerechnung(Doc).BerechneCPE(Neigung, Tabellen[Tabelle]), 6);
        }

        // DIN EN 1991-1-4/NA Tab. NA.B.3 (vereinfachte Mischprofile), q in kN/m².
        [Theory]
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland, 5.0, 0.39, 0.585)]     // z ≤ 7: 1,5·qref
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland, 7.0, 0.39, 0.585)]
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland, 20.0, 0.47, 1.032590)] // 1,7·qref·(z/10)^0,37
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland, 60.0, 0.39, 1.259042)] // z > 50: 2,1·qref·(z/10)^0,24
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Kuestennah, 3.0, 0.56, 1.008)]     // z ≤ 4: 1,8·qref
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Kuestennah, 25.0, 0.32, 0.942587)] // 2,3·qref·(z/10)^0,27
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Kuestennah, 80.0, 0.56, 2.161466)] // z > 50: 2,6·qref·(z/10)^0,19
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Nordsee, 2.0, 0.56, 1.1)]          // z ≤ 2: 1,1 kN/m²
        [InlineData(T_WindsogSteildachGelaendekategorieDatenTyp.Nordsee, 30.0, 0.32, 1.848180)]    // 1,5·(z/10)^0,19, ohne qref
        public void GetStaudruck_MischprofileNachNA(T_WindsogSteildachGelaendekategorieDatenTyp Profil, double z, double qRef, double Erwartet)
        {
            var Profile = new CGelaendekategorieDatenArray();
            var Daten = Profil == T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland ? Profile.Binnenland
                : Profil == T_WindsogSteildachGelaendekategorieDatenTyp.Kuestennah ? Profile.Kuestennah : Profile.Nordsee;
            Assert.Equal(Erwartet, Daten.GetStaudruck(z, qRef), 6);
        }

        static CBerechnungsObjectBereich Bereich(double Last, double Flaeche)
        {
            var B = new CBerechnungsObjectBereich("B", null);
            B.LastUndBeiwerte.Last = Last;
            B.GPCPolygon = new CClipperPolygon(new[] { new CVertex(0, 0), new CVertex(1, 0), new CVertex(1, Flaeche), new CVertex(0, Flaeche) }, T_Create_HoleOption.NoHoles);
            return B;
        }

        // Die nach Last sortierten Bereiche werden abwechselnd oben (die zwei stärksten) und unten (die zwei
        // schwächsten) zusammengelegt, bis die gewählte Anzahl Verlegebereiche erreicht ist. Ein Verbund behält
        // die Last seines stärksten Bereichs und summiert die Flächen; 0 heißt: keine Optimierung.
        [Theory]
        [InlineData(0, "-3:1|-2.5:2|-2:3|-1.5:4|-1:5")]
        [InlineData(5, "-3:1|-2.5:2|-2:3|-1.5:4|-1:5")]
        [InlineData(4, "-3:3|-2:3|-1.5:4|-1:5")]
        [InlineData(3, "-3:3|-2:3|-1.5:9")]
        [InlineData(2, "-3:6|-1.5:9")]
        [InlineData(1, "-3:15")]
        public void ZusammenfassungBereiche_AufGewaehlteAnzahlVerlegebereiche(int Anzahl, string Erwartet)
        {
            var Zusammenfassung = new CZusammenfassungBereichArray();
            for (int i = 0; i < 5; i++)
                Zusammenfassung.Add(new CZusammenfassungBereich(Bereich(-3 + 0.5 * i, i + 1)));
            CBereicheZusammenfassen.ZusammenfassungBereiche(Zusammenfassung, Anzahl);
            Assert.Equal(Erwartet, string.Join("|", Zusammenfassung.Select(z =>
                FormattableString.Invariant($"{z.Bereich.LastUndBeiwerte.Last}:{Math.Round(z.Gesamtflaeche, 6)}"))));
        }

        // Dach 10 × 8 m mit der Neigung genau auf der Grenze: Satteldach 10° nach Fachregel (Ziegel, erst ab 10° berechenbar,
        // darunter Flachdach) und Pultdach 5° nach Eurocode (Metalldeckung, unter 5° Flachdach). Die aus der 3D-Ebene
        // zurückgemessene Neigung (9,999999999999977° bzw. 4,999999999999992°) darf die Grenze nicht kippen.
        [Theory]
        [InlineData(typeof(CSteildach_Satteldach), 10.0, T_WindsogSteildach_Windsognorm.FachRegel_2009, T_WindsogSteildachBefestigungsArt.Ziegel, typeof(CNormDachtypSatteldach), "10,00°")]
        [InlineData(typeof(CSteildach_Pultdach), 5.0, T_WindsogSteildach_Windsognorm.EUROCODE2005, T_WindsogSteildachBefestigungsArt.Metalldeckung, typeof(CNormDachtypPultdach), "5,00°")]
        public void Dachneigung_AufDerGrenze_GiltWieEingegeben(Type Dachtyp, double Neigung, T_WindsogSteildach_Windsognorm Norm, T_WindsogSteildachBefestigungsArt Befestigung, Type Normdachtyp, string NeigungText)
        {
            using (new TempDataFolder())
            {
                var Doc = Berechnet(Dachtyp, Neigung, Norm, Befestigung);

                Assert.True(Doc.KannBerechnen(out var Grund), Grund);
                // Alle Kanten werden nach dem geneigten Dach berechnet, keine als Flachdach.
                Assert.Equal(new[] { Normdachtyp }, Doc.BerechnungsObjectArray.SelectMany(b => b.EdgesKantenBerechnungArray)
                    .SelectMany(a => a).Select(k => k.pNormDachtyp.GetType()).Distinct());
                Assert.Equal(NeigungText, Doc.m_BaseWindsogDaten.GetDachneigungAlsText());
            }
        }

        /// <summary>Dach 10 × 8 m, Traufhöhe 6 m, Lasteinzugsfläche 1 m², mit Weitere gesetzten Daten berechnet.</summary>
        static CTestWindsogDokument Berechnet(Type Dachtyp, double Neigung, T_WindsogSteildach_Windsognorm Norm, T_WindsogSteildachBefestigungsArt Befestigung, Action<CBaseWindsogDaten> Weitere = null)
        {
            var Doc = new CTestWindsogDokument();
            var Dach = (CBaseSteildachFlaechenTyp)Activator.CreateInstance(Dachtyp);
            Dach.SimuliereRechteckGrundrissEingabe(10, 8);
            Dach.SetDachneigung(0, Neigung);
            Assert.True(CSuccessResult.Success(Doc.SetDachTyp(Dach)));
            var D = Doc.m_BaseWindsogDaten;
            D.m_TraufHoehe = 6;
            D.m_Steildach_Windsognorm = Norm;
            D.m_BefestigungsArt = Befestigung;
            D.m_LasteinzugArt = T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter;
            Weitere?.Invoke(D);

            Doc.Berechne();
            return Doc;
        }

        // Fachregel, offene Deckunterlage, offenes Gebäude mit 10 m² Öffnungen, davon 0,5 m² im Luv: 95 % liegen nicht
        // im Luv, über 90 % gilt cpi = -0,5 (Sog innen) in allen Bereichen.
        [Fact]
        public void Innendruck_OeffnungenUeberwiegendNichtImLuv_IstSog()
        {
            using (new TempDataFolder())
            {
                var Doc = Berechnet(typeof(CSteildach_Satteldach), 35, T_WindsogSteildach_Windsognorm.FachRegel_2009, T_WindsogSteildachBefestigungsArt.Ziegel, D =>
                {
                    D.m_DeckunterlageTyp = T_WindsogSteildachDeckunterlageTyp.Offen;
                    D.m_OffenArt = T_WindsogSteildachGebaeudeOffenTyp.Offen;
                    D.m_GebaeudeoeffnungGesamt = 10;
                    D.m_GebaeudeoeffnungLuv = 0.5;
                });
                Assert.Equal(new[] { -0.5 }, Doc.BerechnungsObjectArray.SelectMany(b => b.BereichArray).Select(p => p.LastUndBeiwerte.cpi).Distinct());
            }
        }

        // Bahn 1,05 m mit 10 cm Überdeckung auf Trapezblech, Soll 5,73 Befestiger je m². Ohne eingegebenen Obergurtabstand
        // gelten 250 mm: in der Naht mit zwei Reihen 1000 / (0,475 m · 250 mm) = 8,43 je m², in Linien 1000 / (0,25 m ·
        // 5,73) = 698 mm Linienabstand und 5,74 je m². Mit 100 mm Obergurtabstand liegt die Naht unter ihrem Mindestabstand
        // von 150 mm: Fehler.
        [Theory]
        [InlineData(0, 0, 250, 8.43, false)]
        [InlineData(1, 0, 250, 5.74, false)]
        [InlineData(0, 100, 100, 10.53, true)]
        public void Befestigung_AufTrapezblech_AbstandUndFehler(int Schema, int Obergurtabstand, int Abstand, double JeQM, bool Fehler)
        {
            var Doc = new CTestWindsogDokument();
            var D = Doc.m_BaseWindsogDaten;
            D.m_BahnBef.m_Value.ReadFrom(1, XElement.Parse($"<IT><U>10</U><BITAR><BIT><A>A</A><B>1.05</B></BIT></BITAR><BBIT><S>{Schema}</S><L>0.4</L><MN>150</MN><ML>150</ML><MA>500</MA><MB>200</MB><MF>500</MF></BBIT></IT>"));
            D.m_Tragdecke = T_WindsogSteildachTragdeckeArt.Trapezblech;
            D.m_Obergurtabstand = Obergurtabstand;
            var S = new CWindsogSteildachBahnBefestigerBefestigungsschema();
            new CWindsogBerechnung(Doc).GetBefestigungsSchema(new CBerechnungsObjectBereich("F", null) { BefestigerJeQM_Soll = 5.73 }, S);
            Assert.Equal((Abstand, JeQM, Fehler), (S.BefestAbstand, S.BefJeQM, S.Fehler_FaktorMittenbefestigung || S.Fehler_AbstandLinien));
        }

        // Traufkante 10 m, Normdachkante 4 m, e/4 = 3 m: für G blieben 4 - 2 · 3 = -2 m; G bleibt 0, F1 und F2 teilen sich
        // die 10 m, gleich ob der Rest vorne oder hinten liegt.
        [Theory]
        [InlineData(T_Modus_AnlegenBereicheFG.F1_G_Rest)]
        [InlineData(T_Modus_AnlegenBereicheFG.Rest_G_F2)]
        public void BereicheFG_KurzeNormdachkante_GNieNegativ(T_Modus_AnlegenBereicheFG Modus)
        {
            var a = new CVertex(0, 0);
            var L = new CModus_AnlegenBereiche_FGF_Laengen(new CEdge(a, new CVertex(10, 0)), new CEdge(a, new CVertex(4, 0)), 3, "F1", "G", "F2");
            new CModus_AnlegenBereicheFG { Modus = Modus }.InitLaengen(L);
            Assert.Equal(0, L.G.Laenge);
            Assert.Equal(10, L.F1.Laenge + L.F2.Laenge, 6);
        }

        // Über ein Rechteck 10 × 4 m umschließt das an der Diagonale ausgerichtete Rechteck mehr (√116 × 80/√116 m) als das
        // an der Grundseite (10 × 4); es wird genommen, auch wenn die Grundseite zuletzt geprüft wird.
        [Fact]
        public void GroesstesUmschliessendesRechteck_UeberAlleKanten()
        {
            CVertex a = new CVertex(0, 0), b = new CVertex(10, 0), c = new CVertex(10, 4), d = new CVertex(0, 4);
            var p = new CPolygon();
            p.Edges.AddRange(new[] { new CEdge(a, b), new CEdge(b, c), new CEdge(c, d), new CEdge(d, a) });
            var R = CPreinitNormdachtyp.GetGroesstesUmschliessendeRechteck(new List<CEdge> { new CEdge(a, c), p.Edges[0] }, new List<CPolygon> { p });
            // auf cm aufgerundet
            Assert.Equal((10.78, 7.43), (R.Laenge, R.Breite));
        }

        // Flachdach 30 × 20 m, Traufhöhe 6 m: e = min(b, 2h) = 12, Randbereiche F/G e/10 = 1,2 m breit, I ab e/2 = 6 m vom
        // Rand (18 × 8 = 144 m²). Der Ring H (außen 27,6 × 17,6 = 485,76 m²) hat I als Loch; die Zoneninfo beim Antippen
        // nennt wie die Tabelle 485,76 − 144 = 341,76 m².
        [Fact]
        public void Zoneninfo_RingMitLoch_NenntFlaecheOhneLoch()
        {
            using (new TempDataFolder())
            {
                try
                {
                    Forms.Init(new Android.App.Activity(), null);
                    var Doc = new CTestWindsogDokument();
                    var Dach = new CFlachdach_Rechteck();
                    Dach.SimuliereRechteckGrundrissEingabe(30, 20);
                    Assert.True(CSuccessResult.Success(Doc.SetDachTyp(Dach)));
                    var D = Doc.m_BaseWindsogDaten;
                    D.m_TraufHoehe = 6;
                    D.m_Steildach_Windsognorm = T_WindsogSteildach_Windsognorm.EUROCODE2005;
                    D.m_BefestigungsArt = T_WindsogSteildachBefestigungsArt.Schiefer;
                    D.m_LasteinzugArt = T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter;
                    D.m_Windzone = T_WindsogSteildachWindzone.Windzone2;
                    D.m_Gelaendekategorie = T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland;
                    D.m_OffenArt = T_WindsogSteildachGebaeudeOffenTyp.Geschlossen;

                    Doc.Berechne();
                    Doc.BaueInformation();

                    var Zeichnung = Doc.m_3DBereichePolygonSet;
                    var Ring = Zeichnung.m_PageZusatzInfo.MapPolygonBereich.Keys.Single(p =>
                    {
                        var Loecher = new List<CPolygon>();
                        Zeichnung.GetAbzugsflaechen(p, Loecher);
                        return Loecher.Count > 0;
                    });
                    var Dialog = new CDialogBaseCtrl("Information");
                    Assert.True(Zeichnung.m_PageZusatzInfo.BuildObjectInfos(Dialog, new List<CBaseGrafikObject> { Ring }));
                    Assert.Contains(Dialog.GetMainContent().Children.OfType<Label>(), l => l.Text.StartsWith("gewählte Teilfläche = 341.76 m²\n"));
                    Assert.Contains("341,76", Doc.Tabelle_Unten[2].m_Zeilen.Select(z => z.m_Text.Trim()));
                }
                finally
                {
                    Application.Current = null;
                }
            }
        }
    }
}
