using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AndroidHost;
using ObbeNex.Tabelle;
using Xamarin.Forms;
using Xunit;

namespace VelviRex.Tests
{
    /// <summary>
    /// Windsogberechnung aus der App heraus (Start über stubs/AndroidHost, Eingaben wie ein Benutzer). Die Tabellen
    /// "Berechnung Soglasten" und "Befestigungsschema" zeichnet ein CTableCanvas; ihre Werte werden aus der CTabelle
    /// gelesen, die der jeweilige Canvas der angezeigten Seite zeichnet (nicht aus Pixeln).
    /// </summary>
    public class WindsogAppTests : IDisposable
    {
        readonly TempDataFolder m_Daten = new TempDataFolder();
        readonly Phone m_Phone;

        public WindsogAppTests()
        {
            m_Phone = new Phone(m_Daten.Pfad);
            m_Phone.Start();
        }

        public void Dispose()
        {
            m_Phone.Stop();
            m_Daten.Dispose();
        }

        /// <summary>Der Bildschirm, sobald die Seite nicht mehr lädt.</summary>
        string Bildschirm()
        {
            m_Phone.WaitFor(() => !m_Phone.Screen().Contains("Bitte warten"), 30);
            return m_Phone.Screen();
        }

        void Tippe(string Text)
        {
            var Vorher = Bildschirm();
            Assert.True(m_Phone.Tap(Text), "nicht zu sehen: " + Text + "\n" + Vorher);
        }

        /// <summary>Das n-te von mehreren Dingen mit genau diesem Text antippen.</summary>
        void Tippe(string Text, int n)
        {
            var Vorher = Bildschirm();
            Assert.True(m_Phone.Tap(Text, n), "nicht zu sehen: " + Text + "\n" + Vorher);
        }

        /// <summary>Nächster Assistentenschritt; eine Meldung heißt, der Schritt lässt sich nicht verlassen.</summary>
        void Weiter()
        {
            Tippe("img:rechts.png");
            Assert.True(m_Phone.Dialog == null, Bildschirm());
        }

        /// <summary>Zahl über die Zifferntasten des Schritts eingeben, dann weiter.</summary>
        void Zahl(string Wert)
        {
            foreach (var c in Wert)
                Tippe(c.ToString());
            Weiter();
        }

        void Zeile(int n)
        {
            Bildschirm();
            Assert.True(m_Phone.Row(n), m_Phone.Screen());
        }

        /// <summary>Projektname, dann Dachtyp (Reiter, Zeile) mit seinen Maßen bis zur Vorschau, dann der Ort.</summary>
        void NeuBisOrt(string Name, string Reiter, int DachZeile, Action Masse, int OrtZeile)
        {
            Tippe("Neue Berechnung");
            Bildschirm();
            Assert.True(m_Phone.Type(1, Name));
            Weiter();
            Tippe(Reiter);
            Zeile(DachZeile);
            Weiter();
            Masse();
            Assert.Contains("Vorschau", Bildschirm());
            Weiter();
            Zeile(OrtZeile);
            Weiter();
        }

        /// <summary>Die Tabellen der Ergebnisseite (je Canvas die CTabelle, die er zeichnet) als Zeilen "a | b | c".</summary>
        List<List<string>> Tabellen()
        {
            Bildschirm();
            var Feld = typeof(CTableCanvas).GetField("m_Tabelle", BindingFlags.NonPublic | BindingFlags.Instance);
            return Nachfahren(m_Phone.Page).OfType<CTableCanvas>().Select(c => (CTabelle)Feld.GetValue(c)).Select(t =>
                Enumerable.Range(0, t.GetCountLines()).Select(i => string.Join(" | ",
                    t.Select(s => i < s.m_Zeilen.Count ? s.m_Zeilen[i].m_Text.Trim() : ""))).ToList()).ToList();
        }

        static IEnumerable<Element> Nachfahren(Element e)
        {
            yield return e;
            foreach (var k in ((IElementController)e).LogicalChildren)
                foreach (var n in Nachfahren(k))
                    yield return n;
        }

        /// <summary>Flachdach Rechteck 20 m × 10 m, Traufhöhe 8 m, ohne Attika, Dachbahn FPO mit Nahtbefestigung (0,4 kN) auf
        /// homogenem Untergrund, Binnenland, Windzone 2, Lasteinzugsfläche ≤ 1 m², geschlossenes Gebäude.</summary>
        void NeuesFlachdach(string Name)
        {
            NeuBisOrt(Name, "Flachdächer", 1, () => { Zahl("20"); Zahl("10"); }, 2);
            Zahl("8");
            Weiter();
            Tippe("Dachbahn mech. fixiert");
            Tippe("DIN EN");
            Weiter();
            Zeile(1);
            Weiter();
            Tippe("homogener");
            Weiter();
            Assert.Contains("Windzone 2: 0,39 kN/m²", Bildschirm());   // Hilfetext des Schritts
            Tippe("Binnenland");
            Tippe("Windzone 2");
            Weiter();
            Tippe("<= 1 m²");
            Weiter();
            Tippe("geschlossen");
            Weiter();
        }

        /// <summary>Zurück zur Startseite und die Liste "Berechnungen" öffnen.</summary>
        string Liste()
        {
            for (int i = 0; i < 10 && !Bildschirm().Contains("== PageStart =="); i++)
                m_Phone.Back();
            Tippe("Berechnungen");
            return Bildschirm();
        }

        // Flachdach 20 m × 10 m, h = 8 m, Windzone 2 (qref = 0,39 kN/m²), Binnenland, ≤ 1 m², geschlossen (cpi = 0), SF = 1,5.
        // Staudruck (NA Tab. NA.B.3, 7 m < z ≤ 50 m): q = 1,7·0,39·(8/10)^0,37 = 0,663·0,92075 = 0,61046 → aufgerundet 0,611.
        // EN 1991-1-4 Tab. 7.2, scharfkantige Traufe, cpe,1: F -2,5; G -2,0; H -1,2 (I ±0,2 liegt hier ganz in H, s.u.).
        // Last = 1,5·q·cpe, vom Nullpunkt weg auf 3 Stellen: F -2,29125 → -2,292; G -1,833; H -1,0998 → -1,100.
        static readonly string[] Soglasten_WZ2 =
        {
            "B1 |  | 0,611 | -2,500 | 1,50 | -2,292",
            "B2 |  | 0,611 | -2,000 | 1,50 | -1,833",
            "B3 |  | 0,611 | -1,200 | 1,50 | -1,100",
        };

        // Flächen (Bild 7.6, je Windrichtung e = min(b, 2h)): Wind auf die 20-m-Seite e = 16 (F 4 × 1,6; G 12 × 1,6; H bis e/2 = 8),
        // auf die 10-m-Seite e = 10 (F 1 × 2,5; G 1 × 5; H bis 5). Umhüllende je Punkt: F je Ecke 4·1,6 + 1·2,5 − 1·1,6 = 7,3 → 29,2;
        // G 2·12·1,6 + 2·5·1 = 48,4; jeder übrige Punkt liegt ≤ 5 m von einer Längsseite (H bis 8) → H = 200 − 29,2 − 48,4 = 122,4.
        // Befestiger: n = |Last| / 0,4 kN, aufgerundet (F 5,73; G 4,5825 → 4,59; H 2,75); Nahtbefestigung auf der schmalsten
        // Bahn, wirksam 1,05 − 0,10 = 0,95 m: Abstand a = ⌊1000/(0,95·n)⌋ mm ≥ 150 (F 183; G 229; H 382);
        // je m² 1000/(0,95·a) aufgerundet (F 5,752 → 5,76; G 4,597 → 4,60; H 2,756 → 2,76); Stück ⌈n·A⌉ (169; 223; 338).
        static readonly string[] Befestigung =
        {
            "B1 |  | 29,20 | 0,95 | 183 | 5,76 | 169",
            "B2 |  | 48,40 | 0,95 | 229 | 4,60 | 223",
            "B3 |  | 122,40 | 0,95 | 382 | 2,76 | 338",
            "Ges. |  | 200,00 |  |  | 3,65 | 730",      // 730 Stück / 200 m²
        };

        [Fact]
        public void Flachdach_Bahn_ZonenWieHandrechnung_ZeichnungMitInfo()
        {
            NeuesFlachdach("Halle");
            var Screen = Bildschirm();
            Assert.Contains("== Halle.wsog ==", Screen);
            foreach (var Zeile in new[] { "Windzone: Windzone 2", "Geländekategorie: Binnenland", "Gebäudehülle: geschlossen",
                "Traufhöhe: 8,00 m", "Lasteinzugsfläche: <= 1 m²", "Höhe ü. d. M: 120 m", "Berechnung Soglasten", "Befestigungsschema" })
                Assert.Contains(Zeile, Screen);
            var T = Tabellen();
            Assert.Equal(Soglasten_WZ2, T[0].Skip(2));
            Assert.Equal(Befestigung, T[1].Skip(2));
            Assert.True(File.Exists(Path.Combine(m_Daten.Pfad, "AppData", "Windsog", "Halle.wsog")));

            // Zonenzeichnung ganzseitig; Tipp in die Dachmitte nennt den Verlegebereich H = B3 mit den Werten der unteren Tabelle.
            Tippe("Mit Bemassung");
            Screen = Bildschirm();
            Assert.True(Screen.Contains("== PagePolygonSet ==\n[img:links.png]\nWindsogberechnung\n") && Screen.Contains("[img:bemassung.png]"), Screen);
            var Canvas = Nachfahren(m_Phone.Page).OfType<SkiaSharp.Views.Forms.SKCanvasView>().Single(c => c.Width > 100);
            Assert.True(m_Phone.Touch(1, Canvas.Width / 2, Canvas.Height / 2));
            Screen = Bildschirm();
            Assert.True(Screen.Contains("zu Bereich B3 gehörend:"), Screen);
            Assert.Contains("Bef [1/m²]: 2,76", Screen);
        }

        [Fact]
        public void Satteldach_ZiegelNachFachregel_KlammerschemaUndZiegelanzahl()
        {
            // Satteldach 12 m × 8 m, Traufe an der 12-m-Seite, 35°, ohne Überstände; Traufhöhe 6 m.
            NeuBisOrt("Haus", "Steildächer", 3, () => { Zahl("12"); Zahl("8"); Tippe("Traufe ist an der 12 m"); Weiter(); Zahl("35"); Weiter(); Weiter(); }, 2);
            Zahl("6");
            Tippe("Ziegel bzw");
            Tippe("Fachregel");
            Weiter();
            Zeile(3);                 // Flachdachziegel F13 mit Sturmklammer SK 13, 4,1 kg
            Weiter();
            Tippe("Binnenland");
            Tippe("Windzone 2");
            Weiter();
            Tippe("<= 1 m²");
            Weiter();
            Tippe("geschlossen", 1);  // Gebäude geschlossen
            Tippe("geschlossen", 2);  // Deckunterlage geschlossen: ceq = 0,5
            Weiter();
            var Screen = Bildschirm();
            Assert.Contains("Deckunterlage: geschlossen", Screen);
            Assert.Contains("Fachinformation Ausgabe März 2011", Screen);
            Assert.Contains("Dachneigung: 35°", Screen);
            var T = Tabellen();
            // Wirksame Höhe 6 + 4·tan 35° = 8,8008 m: q = 0,663·0,88008^0,37 = 0,63239 → 0,633. Fachregel: SF 1,35, ceq 0,5.
            // Ortgang ab 15° cpe = -2,0: Windsog = 1,35·0,633·(-2,0)·0,5 = -0,85455 → -0,855.
            // Ziegel je m²: 1/(((0,215 + 0,225)/2)·((0,33 + 0,345)/2)) = 1/0,07425 = 13,468 → 13,47.
            // Eigenlast cos 35°·13,47·4,1 kg·9,81/1000 = 0,44380 → abgerundet 0,443 kN/m² (reicht "ohne" nicht; "jeden 3." ohne
            // Prüfzeugnis 1:3: 1,3·Eigenlast = 0,576 auch nicht); "jeden 2." (Prüfzeugnis 1:2, Klammer 0,21 kN, Abhebewiderstand
            // 0,45 kN/m² bei 45°): 13,47/2 = 6,735 ≈ 6,74 Klammern/m² → 6,74·0,21 + 0,45·cos 35°/cos 45° = 1,4154 + 0,5213
            // = 1,9367 → 1,936 ≥ 0,855.
            // Innenbereich (I90 bzw. First ab 30°) cpe -0,5: -0,21364 → -0,214, die Eigenlast 0,443 hält ihn ohne Klammer.
            Assert.Equal(new[]
            {
                "B1 |  | 0,633 | -2,000 | 0,5 | 1,35 | -0,855 | 1,936",
                "B2 |  | 0,633 | -0,500 | 0,5 | 1,35 | -0,214 | 0,443",
            }, T[0].Skip(2));
            var Unten = T[1].Skip(2).Select(z => z.Split(" | ")).ToList();
            Assert.Equal(new[] { "jeden 2.", "ohne" }, Unten.Take(2).Select(z => z[3]));
            // Dachfläche 2·12·4/cos 35° = 117,19 m²; Ziegel je Bereich ⌈A·13,47⌉, Klammern ⌈A·13,47/2⌉ (nur B1).
            double A1 = double.Parse(Unten[0][2].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            double A2 = double.Parse(Unten[1][2].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(117.19, A1 + A2, 2);
            Assert.Equal("117,19", Unten[2][2]);
            Assert.Equal(((int)Math.Ceiling(A1 * 13.47)).ToString(), Unten[0][6]);
            Assert.Equal(((int)Math.Ceiling(A2 * 13.47)).ToString(), Unten[1][6]);
            Assert.Equal(((int)Math.Ceiling(A1 * 13.47 / 2)).ToString(), Unten[0][5]);
            Assert.Equal((Math.Ceiling(A1 * 13.47) + Math.Ceiling(A2 * 13.47)).ToString(), Unten[2][6]);
            Assert.Contains("Prüfzeugnis:\tP-2024-0113", Screen);
        }

        [Fact]
        public void Fachregel_MitLasteinzugUeber10qm_ZeigtGrundOhneTabellen()
        {
            NeuBisOrt("Schuppen", "Steildächer", 3, () => { Zahl("6"); Zahl("4"); Tippe("Traufe ist an der 6 m"); Weiter(); Zahl("30"); Weiter(); Weiter(); }, 1);
            Zahl("3");
            Tippe("Ziegel bzw");
            Tippe("Fachregel");
            Weiter();
            Zeile(1);
            Weiter();
            Tippe("Binnenland");
            Tippe("Windzone 1");
            Weiter();
            Tippe("> 10 m²");
            Weiter();
            Tippe("geschlossen");
            Weiter();
            var Screen = Bildschirm();
            Assert.Contains("== Schuppen.wsog ==", Screen);
            Assert.Contains("Windsogberechnung nicht möglich.", Screen);
            Assert.Contains("muss die Lasteinzugsfläche auf \"<= 1m²\" gestellt werden.", Screen);
            Assert.DoesNotContain("Berechnung Soglasten", Screen);
            Assert.DoesNotContain("Befestigungsschema", Screen);
            Assert.Empty(Tabellen());
        }

        [Fact]
        public void Liste_OeffnenGleicheWerte_Umbenennen_Loeschen()
        {
            NeuesFlachdach("Halle");
            m_Phone.Stop();
            m_Phone.Start();
            var Screen = Liste();
            Assert.Contains("row 1: ", Screen);
            Assert.Contains("Halle", Screen.Split('\n').First(z => z.StartsWith("row 1: ")));
            Zeile(1);                                        // Tippen öffnet
            Screen = Bildschirm();
            Assert.True(Screen.Contains("== CWindsogView ==\n[img:links.png]\nVelviRex\nHalle\n"), Screen);
            var T = Tabellen();
            Assert.Equal(Soglasten_WZ2, T[0].Skip(2));
            Assert.Equal(Befestigung, T[1].Skip(2));

            Liste();
            Assert.True(m_Phone.RowAction(1, "Option"));
            Assert.Contains("Umbenennen", m_Phone.Dialog.Buttons);
            Assert.True(m_Phone.Answer("Umbenennen"));
            Bildschirm();
            Assert.True(m_Phone.Type(1, "Lager"));
            Weiter();
            Screen = Bildschirm();
            Assert.Contains("Lager", Screen);
            Assert.DoesNotContain("Halle", Screen);
            Assert.True(File.Exists(Path.Combine(m_Daten.Pfad, "AppData", "Windsog", "Lager.wsog")));

            Assert.True(m_Phone.RowAction(1, "Option"));
            Assert.True(m_Phone.Answer("Löschen"));
            Assert.NotNull(m_Phone.Dialog);                  // Rückfrage
            Assert.True(m_Phone.Answer(m_Phone.Dialog.Buttons[0]));
            Screen = Bildschirm();
            Assert.Contains("Keine Berechnungen vorhanden", Screen);
            Assert.False(File.Exists(Path.Combine(m_Daten.Pfad, "AppData", "Windsog", "Lager.wsog")));
        }

        [Fact]
        public void Bearbeiten_Windzone3_AendertLasten()
        {
            NeuesFlachdach("Halle");
            Tippe("img:options.png", 2);                     // Basisdaten: Bearbeiten (einzige Aktion)
            for (int i = 0; i < 20 && !Bildschirm().Contains("[Windzone 2]"); i++)
                Weiter();
            Tippe("Windzone 3");
            for (int i = 0; i < 20 && !Bildschirm().Contains("== Halle.wsog =="); i++)
                Weiter();
            var Screen = Bildschirm();
            Assert.Contains("Windzone: Windzone 3", Screen);
            // Windzone 3, qref = 0,47: q = 1,7·0,47·0,92075 = 0,73568 → 0,736; Last F 1,5·0,736·2,5 = 2,760,
            // G 1,5·0,736·2,0 = 2,208, H 1,5·0,736·1,2 = 1,3248 → 1,325.
            Assert.Equal(new[]
            {
                "B1 |  | 0,736 | -2,500 | 1,50 | -2,760",
                "B2 |  | 0,736 | -2,000 | 1,50 | -2,208",
                "B3 |  | 0,736 | -1,200 | 1,50 | -1,325",
            }, Tabellen()[0].Skip(2));
            Liste();
            Zeile(1);
            Assert.Equal("B1 |  | 0,736 | -2,500 | 1,50 | -2,760", Tabellen()[0][2]);
        }
    }
}
