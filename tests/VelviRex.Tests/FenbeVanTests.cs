using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using FenbeVan.Dachtypen;
using FenbeVan.DocView;
using FenbeVan.MehrfachesBearbeiten;
using FenbeVan.Pages;
using ObbeNex.Base;
using ObbeNex.Pages;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static FenbeVan.BasePolygon.CEigenschaftenNamen;

namespace VelviRex.Tests
{
    public class FenbeVanGeometrieTests
    {
        static readonly double Cos30 = Math.Cos(Math.PI / 6), Tan30 = Math.Tan(Math.PI / 6);

        /// <summary>Wahre (3D-)Fläche eines ebenen Polygons (Newell).</summary>
        static double Flaeche3D(CPolygon p)
        {
            var v = p.GetPolygonZugVertices();
            double nx = 0, ny = 0, nz = 0;
            for (int i = 0; i < v.Count; i++)
            {
                CVertex a = v[i], b = v[(i + 1) % v.Count];
                nx += (a.y - b.y) * (a.z + b.z);
                ny += (a.z - b.z) * (a.x + b.x);
                nz += (a.x - b.x) * (a.y + b.y);
            }
            return Math.Sqrt(nx * nx + ny * ny + nz * nz) / 2;
        }

        static double[] Laengen(CPolygonSet ps, string Art) => ps.Edges.Where(e => e.IstEigenschaft(Art)).Select(e => Math.Round(e.GetLaenge(), 3)).OrderBy(l => l).ToArray();
        static double[] Gerundet(params double[] v) => v.Select(x => Math.Round(x, 3)).OrderBy(x => x).ToArray();

        /// <summary>Polygon aus Punkten (x,y) in der gegebenen Reihenfolge, geschlossen.</summary>
        static CPolygon Polygon(params double[] xy)
        {
            var v = Enumerable.Range(0, xy.Length / 2).Select(i => new CVertex(xy[2 * i], xy[2 * i + 1])).ToList();
            var p = new CPolygon();
            for (int i = 0; i < v.Count; i++)
                p.Edges.Add(new CEdge(v[i], v[(i + 1) % v.Count]));
            return p;
        }

        public static TheoryData<bool, double[], double[], double[], double[], double[]> Daecher => new TheoryData<bool, double[], double[], double[], double[], double[]>
        {
            // Satteldach 10 x 6 m, 30°, Traufen an den 10-m-Seiten: zwei Flächen 10 x 3/cos30, First 10 m,
            // vier Ortgänge 3/cos30 an den Giebelwänden, keine Grate.
            { false, new[] { 30 / Cos30, 30 / Cos30 }, new[] { 10.0, 10 }, new[] { 10.0 }, new double[0], Enumerable.Repeat(3 / Cos30, 4).ToArray() },
            // Walmdach 10 x 6 m, 30° ringsum: First 10 - 2·3 = 4 m, Trapeze (10+4)/2·3 und Dreiecke 6·3/2 im
            // Grundriss, je / cos30; Grate √(3² + 3² + (3·tan30)²) = √21.
            { true, new[] { 9 / Cos30, 9 / Cos30, 21 / Cos30, 21 / Cos30 }, new[] { 6.0, 6, 10, 10 }, new[] { 4.0 }, Enumerable.Repeat(Math.Sqrt(21), 4).ToArray(), new double[0] },
        };

        // Ausmittlung über InitGrundrissPolygon des Dachtyps: Flächen, Kantenarten, Flächeninhalte, Firsthöhe.
        [Theory]
        [MemberData(nameof(Daecher))]
        public void Ausmittlung_RechteckGrundriss_FlaechenUndKanten(bool bWalm, double[] Flaechen, double[] Traufen, double[] Firste, double[] Grate, double[] Ortgaenge)
        {
            CBaseSteildachFlaechenTyp Typ = bWalm ? new CSteildach_Walmdach() : new CSteildach_Satteldach();
            Typ.SimuliereRechteckGrundrissEingabe(10, 6);
            Typ.SetDachneigung(0, 30);
            var ps = new CPolygonSet();
            Typ.Add(ps, out var Res);

            Assert.True(CSuccessResult.Success(Res));
            var Dachflaechen = ps.Polygone.Where(IstDachflaeche).ToList();
            Assert.Equal(Gerundet(Flaechen), Gerundet(Dachflaechen.Select(Flaeche3D).ToArray()));
            // Giebelwände stehen fast senkrecht (CAusmittlungEdge: 10000 m Anstieg auf 0,1 m), daher mm-Genauigkeit.
            Assert.Equal(60 / Cos30, Dachflaechen.Sum(Flaeche3D), 3);
            Assert.All(Dachflaechen, p => Assert.Equal(30, p.GetNeigung(), 6));
            Assert.Equal(Gerundet(Traufen), Laengen(ps, AUSMITTLUNGNAME_TRAUFE));
            Assert.Equal(Gerundet(Firste), Laengen(ps, AUSMITTLUNGNAME_FIRST));
            Assert.Equal(Gerundet(Grate), Laengen(ps, AUSMITTLUNGNAME_GRAT));
            Assert.Equal(Gerundet(Ortgaenge), Laengen(ps, AUSMITTLUNGNAME_ORTGANG));
            Assert.Empty(Laengen(ps, AUSMITTLUNGNAME_KEHLE));
            var First = ps.Edges.Single(e => e.IstEigenschaft(AUSMITTLUNGNAME_FIRST));
            Assert.All(First.Vertices, v => Assert.Equal(3 * Tan30, v.z, 6));
            Assert.All(First.Vertices, v => Assert.Equal(3, v.y, 6));
        }

        // Wandweise Eingabe: nur Anzahl-2 Wände werden eingegeben (Richtung aus der Vorlage), die letzten zwei
        // schließen rechtwinklig zum Ursprung; Längen unter 0,2 m melden einen Fehler, der Umriss bleibt.
        [Theory]
        [InlineData("L - Form", new[] { 4.0, 3, 6, 5 }, true, "0,0 4,0 4,3 10,3 10,8 0,8", 62.0)]
        [InlineData("L - Form", new[] { 4.0, 0.1, 6, 5 }, false, "0,0 4,0 4,0.1 10,0.1 10,5.1 0,5.1", 50.4)]
        [InlineData("Zeltdach", new[] { 7.0 }, true, "0,0 7,0 7,7 0,7", 49.0)]
        public void Grundriss_WandweiseEingabe_SchliesstRechtwinklig(string Typname, double[] Wandlaengen, bool bOk, string Punkte, double Flaeche)
        {
            var Typen = new List<CBaseFlaechenTyp>();
            CBaseFlachdachTypen.AddTypen_Komplex(Typen);
            CBaseSteildachTypen.AddTypen_Simple(Typen);
            var Typ = Typen.First(t => t.m_Name == Typname);
            Assert.Equal(Wandlaengen.Length, Typ.GetCountGrundrissLinienEingaben());
            for (int i = 0; i < Wandlaengen.Length; i++)
                Typ.GetLinie(i).SetGemesseneLaenge(Wandlaengen[i]);

            var p = Typ.AddGrundriss(new CPolygonSet(), out var Res);

            Assert.Equal(bOk, CSuccessResult.Success(Res));
            Assert.Equal(Punkte, string.Join(" ", p.GetPolygonZugVertices().Select(v => FormattableString.Invariant($"{v.x:0.###},{v.y:0.###}"))));
            Assert.Equal(Flaeche, p.GetFlaeche(), 6);
        }

        // Differenz und Fläche: Löcher haben negative Fläche und werden beim Einfügen als Abzugsfläche der
        // Außenfläche geführt (das Loch nennt die Fläche, von der es abgezogen wird).
        [Theory]
        [InlineData(3, 3, 7, 7, 84.0, 1)]        // Loch innen
        [InlineData(5, -1, 15, 11, 50.0, 0)]     // halbe Fläche weggeschnitten
        [InlineData(20, 20, 30, 30, 100.0, 0)]   // getrennt
        [InlineData(-1, -1, 11, 11, 0.0, 0)]     // ganz bedeckt
        public void ClipperPolygon_DifferenzUndFlaeche(double x1, double y1, double x2, double y2, double Flaeche, int AnzLoecher)
        {
            // Im Uhrzeigersinn angegeben: wird als Außenfläche (positiv) geführt.
            var Quadrat = new CClipperPolygon(Polygon(0, 0, 0, 10, 10, 10, 10, 0));
            Assert.Equal(100, Quadrat.GetFlaeche(), 6);

            var Diff = CClipperPolygon.Clip_Diff(Quadrat, new CClipperPolygon(Polygon(x1, y1, x2, y1, x2, y2, x1, y2)));
            Assert.Equal(Flaeche, Diff.GetFlaeche(), 6);

            var ps = new CPolygonSet();
            var Aussen = new List<CPolygon>();
            Diff.AddTo(ps, Aussen);
            var Loecher = ps.Polygone.Except(Aussen).ToList();
            Assert.Equal(AnzLoecher, Loecher.Count);
            Assert.All(Loecher, l => Assert.Equal(Aussen, l.Abzugsflaechen));
            Assert.Equal(Flaeche, Aussen.Sum(a => a.GetFlaeche()) + Loecher.Sum(l => l.GetFlaeche()), 6);
        }

        // L-Form: Innenecke an der einen konkaven Ecke, Außenecken an den fünf konvexen, unabhängig vom
        // Umlaufsinn; ein Punkt auf gerader Kante bleibt UNDEF.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LForm_InnenUndAussenecken(bool bImUhrzeigersinn)
        {
            double[] xy = { 0, 0, 4, 0, 4, 3, 10, 3, 10, 8, 5, 8, 0, 8 };
            if (bImUhrzeigersinn)
                xy = Enumerable.Range(0, xy.Length / 2).Reverse().SelectMany(i => new[] { xy[2 * i], xy[2 * i + 1] }).ToArray();
            var p = Polygon(xy);

            Assert.True(p.SetInnenAussenEckPolygon());
            string Art(double x, double y) => p.GetVertices().Single(v => v.x == x && v.y == y).Inneneck.ToString();
            Assert.Equal("INNENECK", Art(4, 3));
            Assert.All(new[] { (0, 0), (4, 0), (10, 3), (10, 8), (0, 8) }, c => Assert.Equal("AUSSENECK", Art(c.Item1, c.Item2)));
            Assert.Equal("UNDEF", Art(5, 8));
        }

        // Spitze über die Umlaufgrenze: der vorletzte Punkt gleicht dem ersten, die Spitze (-3,14) hängt am Ende und
        // fällt weg; übrig bleibt das Quadrat 10 × 10.
        [Fact]
        public void ClipperPolygon_SpitzeUeberUmlaufgrenze_FaelltWeg()
        {
            var c = new CClipperPolygon(new[] { new CVertex(0, 10), new CVertex(0, 0), new CVertex(10, 0), new CVertex(10, 10), new CVertex(0, 10), new CVertex(-3, 14) }, T_Create_HoleOption.NoChange);
            c.VereinfacheGPCVertexStruktur();
            Assert.Equal(4, Assert.Single(c.m_Paths).Count);
            Assert.Equal(100, Math.Abs(c.GetFlaeche()), 6);
        }

        // Überstand 1 m ringsum um 10 × 6 mit einem Zwischenpunkt (5,0) auf der geraden Kante: 12 × 8, der
        // Zwischenpunkt wandert mit nach (5,-1).
        [Fact]
        public void NeuerUmriss_PunktAufGeraderKante_WirdMitVerschoben()
        {
            var Umriss = CNeuerUmriss.NeuerUmriss(new CPolygonSet(), Polygon(0, 0, 5, 0, 10, 0, 10, 6, 0, 6), e => 1.0, true);
            Assert.Equal(96, Math.Abs(Umriss.GetFlaeche()), 6);
            Assert.Contains(Umriss.GetVertices(), v => Math.Abs(v.x - 5) < 1e-9 && Math.Abs(v.y + 1) < 1e-9);
        }

        // Zwei Flächen teilen die Kante (4,2)-(0,2) und laufen sie gegenläufig; nach dem Auftrennen bei (2,2) bleibt
        // in beiden die Kantenfolge geschlossen, über jeden der drei Wege, die eine Kante auftrennen.
        [Theory]
        [InlineData("Aufspalten")]
        [InlineData("AuftrennenEdge")]
        [InlineData("CAuftrennenPolygonSet")]
        public void KanteAuftrennen_GegenlaeufigeNachbarflaeche_BleibtGeschlossen(string Weg)
        {
            var ps = new CPolygonSet();
            var v = new[] { new CVertex(0, 0), new CVertex(4, 0), new CVertex(4, 2), new CVertex(0, 2), new CVertex(4, 4), new CVertex(0, 4) };
            ps.Vertices.AddRange(v);
            CEdge Kante(int a, int b) { var e = new CEdge(v[a], v[b]); ps.Edges.Add(e); return e; }
            var s = Kante(2, 3);
            var Unten = new CPolygon(); Unten.Edges.AddRange(new[] { Kante(0, 1), Kante(1, 2), s, Kante(3, 0) });
            var Oben = new CPolygon(); Oben.Edges.AddRange(new[] { s, Kante(2, 4), Kante(4, 5), Kante(5, 3) });
            ps.Polygone.Add(Unten);
            ps.Polygone.Add(Oben);
            var Mitte = new CVertex(2, 2);
            if (Weg == "Aufspalten")
                CAusmittlungHelper.Aufspalten(Mitte, s, ps);
            else if (Weg == "AuftrennenEdge")
                CAusmittlungHelper.AuftrennenEdge(ps, s, Mitte);
            else
            {
                var Ende = s.p2;
                s.p2 = Mitte;
                typeof(CAuftrennenPolygonSet).GetMethod("EinfuegenEdgeInPolygonNachTrennung", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(new CAuftrennenPolygonSet(ps), new object[] { s, new CEdge(Mitte, Ende) });
            }
            foreach (var p in ps.Polygone)
            {
                Assert.Equal(5, p.Edges.Count);
                for (int i = 0; i < p.Edges.Count; i++)
                {
                    CEdge e = p.Edges[i], f = p.Edges[(i + 1) % p.Edges.Count];
                    Assert.True(e.p1 == f.p1 || e.p1 == f.p2 || e.p2 == f.p1 || e.p2 == f.p2, $"Lücke nach Kante {i}");
                }
            }
        }

        // Ein offener Zug, dessen erste Kante in der Mitte liegt, wird vollständig und durchgehend sortiert; eine
        // Kante von einem Punkt auf sich selbst lässt sich mit ihrem Punkt entfernen.
        [Fact]
        public void PolygonZug_OffenAbMitte_UndPunktkanteEntfernen()
        {
            CVertex a = new CVertex(0, 0), b = new CVertex(1, 0), c = new CVertex(2, 0), d = new CVertex(3, 0);
            var Zug = CPolygonZug.GetPolygonZug(new List<CEdge> { new CEdge(b, c), new CEdge(a, b), new CEdge(c, d) });
            Assert.Equal(3, Zug.Count);
            for (int i = 1; i < Zug.Count; i++)
                Assert.Same(Zug[i - 1].p2, Zug[i].p1);

            var ps = new CPolygonSet();
            var Kante = new CEdge(a, a);
            ps.Vertices.Add(a);
            ps.Edges.Add(Kante);
            ps.KanteVonPolygonenUndKreissegmentenEntfernen(Kante);
            Assert.Empty(ps.Edges);
            Assert.Empty(ps.Vertices);
        }

        /// <summary>Aufsicht eines Walmdachs 10 × 6 m, 30°.</summary>
        static CPolygonSet WalmdachAufsicht()
        {
            var Typ = new CSteildach_Walmdach();
            Typ.SimuliereRechteckGrundrissEingabe(10, 6);
            Typ.SetDachneigung(0, 30);
            var ps = new CPolygonSet();
            Typ.Add(ps, out _);
            return CCreateAufsichtPolygonSet.Create(ps, false, false, 0, 0, 1);
        }

        // Auf einer Hochkant-Fläche wird die querliegende Aufsicht um 90° gedreht, (x, y) zu (-y, x), eingepasst: die
        // Ecke (10,6) ist dort gezeichnet, und ein Tippen auf diese Stelle trifft im Objekt wieder (10,6).
        [Fact]
        public void Vorschau_Gedreht_TippenTrifftDenGezeichnetenPunkt()
        {
            var Canvas = new PolygonSetCanvas(T_ShowBemassung.Ohne, null) { m_PolygonSet = WalmdachAufsicht(), m_bDarfPolygonSetDrehenZumEinpassen = true };
            using (var Bild = SKBitmap.Decode(Canvas.SnapshotPng(300, 400)))
            {
                var Ev = Canvas.GetEinpassenValues(Canvas);
                double x = Ev.GetScale() * -6 + Ev.GetTranslationX(), y = Ev.GetScale() * 10 + Ev.GetTranslationY();
                Assert.Contains(Enumerable.Range(-1, 3), d => Bild.GetPixel((int)x + d, (int)y + d).Red < 128);
                Assert.Equal(10, Canvas.GetObjectCoordX(x, y, Ev), 6);
                Assert.Equal(6, Canvas.GetObjectCoordY(x, y, Ev), 6);
            }
        }

        // 2D-Vorschau (Aufsicht) des Walmdachs über PolygonSetCanvas: eingepasst, Umriss, First und Grate sichtbar.
        [Fact]
        public void Vorschau_Walmdach_AlsPng()
        {
            var Canvas = new PolygonSetCanvas(T_ShowBemassung.AutoPos, null) { m_PolygonSet = WalmdachAufsicht() };

            using (var Bild = SKBitmap.Decode(Canvas.SnapshotPng(400, 300)))
            {
                var Ev = Canvas.GetEinpassenValues(Canvas);
                bool Tinte(double x, double y) => Enumerable.Range(-1, 3).Any(d =>
                {
                    var c = Bild.GetPixel((int)(Ev.GetScale() * x + Ev.GetTranslationX()) + d, (int)(Ev.GetScale() * y + Ev.GetTranslationY()) + d);
                    return c.Red < 128 && c.Green < 128 && c.Blue < 128;
                });
                Assert.Equal(SKColors.White, Bild.GetPixel(0, 0));
                // Eingepasst: 10 m Breite füllen den Großteil der 400 Pixel.
                Assert.InRange(Ev.GetScale() * 10, 250, 400);
                // Ecken, Traufmitten, Firstmitte, Gratmitten sind gezeichnet; Flächeninneres bleibt leer.
                foreach (var (x, y) in new[] { (0.0, 0.0), (10.0, 6.0), (5.0, 0.0), (0.0, 3.0), (5.0, 3.0), (1.5, 1.5), (8.5, 4.5) })
                    Assert.True(Tinte(x, y), $"keine Linie bei ({x}, {y})");
                Assert.False(Tinte(5, 1.5));
                Assert.False(Tinte(1, 3));
            }
        }
    }

    /// <summary>
    /// Die Bearbeiten-Seiten, die keine Seite dieser App öffnet: über ihren öffentlichen Einstieg geöffnet und
    /// wie vom Benutzer bedient (Zeile "Stil" antippen, Muster im Auswahldialog antippen, OK antippen).
    /// </summary>
    public class FenbeVanSeitenTests
    {
        class CTestActivity : FormsAppCompatActivity
        {
            public void Laden(Application App) => LoadApplication(App);
        }

        static IEnumerable<Element> Baum(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(Baum));

        static void Tippe(View v)
        {
            var (Ziel, Tap) = Baum(v).OfType<View>().SelectMany(x => x.GestureRecognizers.OfType<TapGestureRecognizer>().Select(t => (x, t))).First();
            Tap.SendTapped(Ziel);
        }

        static bool Sichtbar(Element e) => e == null || (!(e is VisualElement v) || v.IsVisible) && Sichtbar(e.Parent);

        static void Warte(Func<bool> Bedingung, string Was) => Assert.True(AndroidHostRuntime.RunUntil(Bedingung, TimeSpan.FromSeconds(10)), Was);

        /// <summary>
        /// Startet die App mit einer Startseite, öffnet die neue Seite darüber und lässt Pruefe (Startseite, Seite, Öffnen)
        /// sie bedienen; beendet die App danach.
        /// </summary>
        static void Geoeffnet(Func<PageBaseWithProgress> NeueSeite, Action<PageBaseWithProgress, PageBaseWithProgress, Task> Pruefe)
        {
            var Activity = new CTestActivity();
            try
            {
                Forms.Init(Activity, null);
                var Start = new PageBaseWithProgress();
                var App = new Application { MainPage = new NavigationPage(Start) };
                ObbeNex.App.CProgrammInformation.Set(App, "VelviRex", "1.0");
                Activity.Laden(App);
                Activity.PerformResume();
                var Seite = NeueSeite();
                Pruefe(Start, Seite, Start.StartNewPage(Seite));
            }
            finally
            {
                Activity.PerformDestroy();
                Application.Current = null;
            }
        }

        /// <summary>
        /// Öffnet Seite über einer Startseite, wählt in der Zeile "Stil" das Muster Ziel und bestätigt mit OK; wartet, bis
        /// die Seite geschlossen ist.
        /// </summary>
        static void StilWaehlenUndBestaetigen(Func<PageBaseWithProgress> NeueSeite, T_HatchStyle Ziel)
        {
            Geoeffnet(NeueSeite, (Start, Seite, Oeffnen) =>
            {
                Label Titel = null;
                Warte(() => Oeffnen.IsCompleted && (Titel = Baum(Seite).OfType<Label>().FirstOrDefault(l => l.Text == "Stil" && l.Parent is Grid)) != null, "Zeile Stil fehlt");

                var Zeile = (Grid)Titel.Parent;
                Tippe(Zeile.Children.Single(c => Grid.GetRow(c) == Grid.GetRow(Titel) && Grid.GetColumn(c) == 1));
                // Auswahldialog: ein antippbares Muster je Schraffurstil (außerhalb der Zeile "Stil").
                Func<List<Frame>> Muster = () => Baum(Seite).OfType<Frame>().Where(f => f.Content is CSkiaPolygonStyle && Sichtbar(f) && !Baum(Zeile).Contains(f)).ToList();
                Warte(() => Muster().Count > 0, "Auswahldialog fehlt");
                Assert.Equal(8, Muster().Count);
                var Gewaehlt = Muster().Single(f => ((CSkiaPolygonStyle)f.Content).m_Cur.Style == Ziel);
                Tippe(Gewaehlt);
                Warte(() => !Sichtbar(Gewaehlt), "Auswahldialog bleibt offen");

                var Ok = (View)typeof(PageOkCancelHelper).GetField("m_BtnOk", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(((CTabbedDialogBaseView)Seite).m_OkCancelHelper);
                Assert.Contains(Ok, Baum(Seite));
                Tippe(Ok);
                Warte(() => ((NavigationPage)Application.Current.MainPage).CurrentPage == Start, "Seite bleibt offen");
                Assert.Empty(AndroidHostRuntime.OpenDialogs);
            });
        }

        // CBaseGrafikObject.CreatePageBearbeiten für eine Fläche: neues Muster wird bei OK übernommen.
        [Fact]
        public void Bearbeiten_Flaeche_NeuesMuster()
        {
            using (new TempDataFolder())
            {
                var Flaeche = new CPolygon { Name = "F1", Style = T_HatchStyle.STYLE_LEER };
                int Geaendert = 0;
                StilWaehlenUndBestaetigen(() => Flaeche.CreatePageBearbeiten(new CHerstellerDocCache(), new CPolygonSet(), () => Geaendert++), T_HatchStyle.STYLE_HS_CROSS);
                Assert.Equal(T_HatchStyle.STYLE_HS_CROSS, Flaeche.Style);
                Assert.Equal(1, Geaendert);
            }
        }

        // CBaseGrafikObject.CreatePageBearbeiten für eine Kante eines Satzes ohne Flächen: neben der Länge lassen sich die
        // Winkel zur Horizontalen und zur Vertikalen eingeben.
        [Fact]
        public void Bearbeiten_KanteOhneFlaechen_WinkelEingaben()
        {
            using (new TempDataFolder())
            {
                Geoeffnet(() => new CEdge(new CVertex(0, 0), new CVertex(4, 3)).CreatePageBearbeiten(new CHerstellerDocCache(), new CPolygonSet(), null), (Start, Seite, Oeffnen) =>
                {
                    Func<string, bool> Zeile = t => Baum(Seite).OfType<Label>().Any(l => l.Text == t);
                    Warte(() => Oeffnen.IsCompleted && Zeile("Länge"), "Zeile Länge fehlt");
                    Assert.True(Zeile("zur Horizontalen") && Zeile("zur Vertikalen"));
                });
            }
        }

        // PageMehrfachesBearbeiten für zwei Flächen mit verschiedenen Mustern: beide erhalten das neue Muster.
        [Fact]
        public void MehrfachBearbeiten_ZweiFlaechen_NeuesMuster()
        {
            using (new TempDataFolder())
            {
                var Flaechen = new List<CBaseGrafikObject> { new CPolygon { Name = "F1", Style = T_HatchStyle.STYLE_LEER }, new CPolygon { Name = "F2", Style = T_HatchStyle.STYLE_HS_VERTICAL } };
                int Geaendert = 0;
                StilWaehlenUndBestaetigen(() => new PageMehrfachesBearbeiten(Flaechen, new CHerstellerDocCache(), () => Geaendert++), T_HatchStyle.STYLE_HS_CROSS);
                Assert.All(Flaechen, f => Assert.Equal(T_HatchStyle.STYLE_HS_CROSS, ((CPolygon)f).Style));
                Assert.Equal(1, Geaendert);
            }
        }
    }
}
