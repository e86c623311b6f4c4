/*
 * Drives the app's photo jobs as an outside caller would. Each test gets its own temporary data
 * folder and a Phone rooted on it. It seeds JPEGs with SkiaSharp where the camera and the gallery
 * read them, then starts a CFotoHelper entry point or an editing page and works it through taps,
 * dialog answers and finger strokes. Results are checked on the files the code writes, on the
 * paths CEmpfaenger collects, and on Base64 images decoded back to pixels. Warte and Strich wait
 * for asynchronous work before the test reads or touches the view, so the steps in a test follow
 * the order of the screens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Foto;
using ObbeNex.GalleryAccess;
using ObbeNex.Pages;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VelviRex.Tests
{
    /// <summary>
    /// Foto, Bildbearbeitung und Fotodokumentation auf den Stand-in-Geräten: die Kamera "sieht" die Bilder in
    /// &lt;data&gt;/Camera, die Galerie des Geräts ist Public/Pictures. Keine Seite der App öffnet diese Jobs:
    /// die Tests rufen sie wie ein Aufrufer des Teils auf der laufenden App auf und bedienen sie per Tippen und Finger.
    /// </summary>
    public class FotoJobTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets a fresh folder and
        /// no files carry over from another test.
        /// </summary>
        readonly TempDataFolder m_Daten = new TempDataFolder();
        readonly Phone m_Phone;

        public FotoJobTests()
        {
            // The Phone is rooted at the data folder, so every path the app writes lands under
            // m_Daten.Pfad and can be checked through Pfad.
            m_Phone = new Phone(m_Daten.Pfad);
            m_Phone.Start();
        }

        public void Dispose()
        {
            // The phone is stopped first, and only then is the folder it was rooted at removed.
            m_Phone.Stop();
            m_Daten.Dispose();
        }

        string Pfad(string Name) => Path.Combine(m_Daten.Pfad, Name);

        /// <summary>Legt ein einfarbiges JPEG an (Kamerabild, Galeriebild).</summary>
        string Bild(string Name, int w, int h, SKColor Farbe)
        {
            // Creates the parent folders, so a nested name such as
            // Public/Pictures/Baustelle/g1.jpg can be seeded in one call.
            Directory.CreateDirectory(Path.GetDirectoryName(Pfad(Name)));
            using (var bmp = new SKBitmap(w, h))
            {
                // Erase fills the whole bitmap with one color, so any pixel read back later can be
                // compared against Farbe.
                bmp.Erase(Farbe);
                // Quality 95 keeps JPEG color shifts small compared with the tolerance in
                // IstFarbe.
                using (var d = bmp.Encode(SKEncodedImageFormat.Jpeg, 95))
                    File.WriteAllBytes(Pfad(Name), d.ToArray());
            }
            return Pfad(Name);
        }

        /// <summary>
        /// Decodes an image in the Base64 form the editors return; the caller owns the SKBitmap and
        /// should dispose it.
        /// </summary>
        static SKBitmap Lade(string Base64) => SKBitmap.Decode(Convert.FromBase64String(Base64));

        /// <summary>
        /// Each channel may differ by up to 59, so JPEG artifacts and soft stroke edges still
        /// match. For example, (250,10,5) counts as red (255,0,0), while (180,0,0) does not,
        /// because 255-180 = 75.
        /// </summary>
        static bool IstFarbe(SKColor c, SKColor Soll) => Math.Abs(c.Red - Soll.Red) < 60 && Math.Abs(c.Green - Soll.Green) < 60 && Math.Abs(c.Blue - Soll.Blue) < 60;

        /// <summary>Zeilen in der Spalte x, deren Pixel (fast) die Farbe haben.</summary>
        static List<int> Zeilen(SKBitmap b, int x, SKColor Farbe) => Enumerable.Range(0, b.Height).Where(y => IstFarbe(b.GetPixel(x, y), Farbe)).ToList();

        /// <summary>
        /// Result is read only after WaitFor has seen the task complete, so the read does not
        /// block. If the task faulted, the fault surfaces here as an AggregateException.
        /// </summary>
        T Warte<T>(Task<T> t)
        {
            Assert.True(m_Phone.WaitFor(() => t.IsCompleted, 10));
            return t.Result;
        }

        /// <summary>
        /// Searches depth-first from e through its logical children and returns the first element
        /// of type T, e itself included. It returns null when the subtree holds none.
        /// </summary>
        static T Finde<T>(Element e) where T : Element
        {
            if (e is T t)
                return t;
            foreach (var c in ((IElementController)e).LogicalChildren)
                if (Finde<T>(c) is T r)
                    return r;
            return null;
        }

        /// <summary>
        /// Ein Finger zieht über das gezeigte Bild von (x0,y0) nach (x1,y1), als Anteile des Bilds (es liegt oben links
        /// eingepasst). Vorher sieht der Nutzer das geladene Bild.
        /// </summary>
        void Strich(ImageWithZoom v, double x0, double y0, double x1, double y1)
        {
            // The snaps around the wait let the view render and load its picture;
            // m_OriginalGroesse has zero width until that has happened.
            m_Phone.Snap();
            Assert.True(m_Phone.WaitFor(() => v.m_OriginalGroesse.Width > 0, 10));
            m_Phone.Snap();
            // f is the scale of the image fitted top-left into the view. Example: a 400x300 image
            // in an 800x900 view gives f = min(2, 3) = 2, so the fraction (0.5, 0.5) is touched at
            // (400, 300).
            double w = v.m_OriginalGroesse.Width, h = v.m_OriginalGroesse.Height, f = Math.Min(v.Width / w, v.Height / h);
            AndroidHostRuntime.Touch(v, Android.Views.MotionEventActions.Down, new Point(x0 * w * f, y0 * h * f));
            // Ten evenly spaced Move events between Down and Up make the view record the stroke as
            // a path of points rather than one jump.
            for (int i = 1; i <= 10; i++)
                AndroidHostRuntime.Touch(v, Android.Views.MotionEventActions.Move, new Point((x0 + (x1 - x0) * i / 10) * w * f, (y0 + (y1 - y0) * i / 10) * h * f));
            AndroidHostRuntime.Touch(v, Android.Views.MotionEventActions.Up, new Point(x1 * w * f, y1 * h * f));
            // Settle lets the view finish handling the gesture before the caller inspects
            // completedPaths or taps again.
            m_Phone.Settle();
            m_Phone.Snap();
        }

        /// <summary>
        /// The import folder is named after today's date as T_Datum formats it, and the test builds
        /// the same name to compare against.
        /// </summary>
        string VonGallerieHeute()
        {
            var Heute = new T_Datum();
            Heute.SetCurrent();
            return Pfad("AppData/VonGallerie/" + Heute);
        }

        /// <summary>
        /// Collects the full path of each picture handed over. A null RelPath is stored as null, so
        /// it still counts toward the number of entries.
        /// </summary>
        class CEmpfaenger : ISelectFromFotoGallery
        {
            public List<string> m_Dateien = new List<string>();
            public void AddFromFotoGallery(CRelPath RelPath) => m_Dateien.Add(RelPath?.GetFullname());
        }

        [Fact]
        public void Foto_AufnahmeUndGalerieWahl_DateienLiegenWoDerCodeSieAblegt()
        {
            // The start page is both the parent for the galleries and the page the app must return
            // to.
            var Start = (PageBaseWithProgress)m_Phone.Page;
            // ein Foto: die Kamera-App legt es unter Public/Pictures/<Unterordner> ab
            Bild("Camera/a.jpg", 64, 48, SKColors.Green);
            // The camera picks up Camera/a.jpg and the result lands under
            // Public/Pictures/MF_FotoDoku. Only the prefix is checked because the code chooses the
            // file name, and the width of 64 shows the content is the seeded picture.
            string Foto = Warte(CFotoHelper.OnTakeFoto("MF_FotoDoku")).GetFullname();
            Assert.StartsWith(Pfad("Public/Pictures/MF_FotoDoku/"), Foto);
            Assert.Equal(64, SKBitmap.Decode(Foto).Width);

            // MF-Galerie mit Mehrfachauswahl: zwei Bilder wählen, zurück übernimmt sie nach AppData/VonGallerie/<Datum>
            var E = new CEmpfaenger();
            Bild("Public/Pictures/Baustelle/g1.jpg", 320, 240, SKColors.Blue);
            Bild("Public/Pictures/Baustelle/g2.jpg", 160, 120, SKColors.Red);
            // The task is discarded because the choice is made through the action sheet, and the
            // results arrive only through E.
            _ = CFotoHelper.OnAction_MitGallerieWahl(Start, E);
            m_Phone.Settle();
            Assert.Contains("-- ActionSheet: Galerie -- [MF Galerie mit Mehrfachauswahl] | [Standardgalerie vom Betriebssystem] | [Alte Fotodokumentation]", m_Phone.Screen());
            m_Phone.Answer("MF Galerie mit Mehrfachauswahl");
            // Opening the folder and tapping both pictures selects them; Back then ends the
            // multi-selection and hands the pictures over.
            Assert.True(m_Phone.Tap("Baustelle"));
            Assert.True(m_Phone.Tap("g1.jpg"));
            Assert.True(m_Phone.Tap("g2.jpg"));
            m_Phone.Back();
            // Both conditions must hold at the same check: two files received and the start page
            // shown again.
            Assert.True(m_Phone.WaitFor(() => E.m_Dateien.Count == 2 && m_Phone.Page == Start, 10));
            // The names are sorted because the order in which the receiver gets the files is not
            // part of the check.
            Assert.Equal(new[] { "g1.jpg", "g2.jpg" }, E.m_Dateien.Select(Path.GetFileName).OrderBy(n => n));
            Assert.All(E.m_Dateien, d => Assert.Equal(VonGallerieHeute(), Path.GetDirectoryName(d)));
            // A width of 160 shows that the copy kept g2's own size.
            Assert.Equal(160, SKBitmap.Decode(E.m_Dateien.Single(d => d.EndsWith("g2.jpg"))).Width);

            // Standardgalerie des Betriebssystems: ein Bild
            Bild("Camera/os.jpg", 50, 40, SKColors.Yellow);
            _ = CFotoHelper.OnAction_MitGallerieWahl(Start, E);
            m_Phone.Settle();
            m_Phone.Answer("Standardgalerie vom Betriebssystem");
            Assert.True(m_Phone.WaitFor(() => E.m_Dateien.Count == 3, 10));
            Assert.True(File.Exists(E.m_Dateien[2]));
            Assert.Equal(40, SKBitmap.Decode(E.m_Dateien[2]).Height);

            // alte Fotodokumentation: das aufgenommene Foto wird an seinem Ort übernommen
            _ = CFotoHelper.OnAction_MitGallerieWahl(Start, E);
            m_Phone.Settle();
            m_Phone.Answer("Alte Fotodokumentation");
            Assert.Contains("Alte Fotodokumentation", m_Phone.Screen());
            // The photo taken at the start of the test is listed by its file name; picking it
            // hands over its existing path and not a new copy.
            Assert.True(m_Phone.Tap(Path.GetFileName(Foto)));
            m_Phone.Back();
            Assert.True(m_Phone.WaitFor(() => E.m_Dateien.Count == 4, 10));
            Assert.Equal(Foto, E.m_Dateien[3]);
        }

        /// <summary>Ein Aufrufer des Bildbearbeiters, der das Bild aus einer Datei gibt und Base64 und Datei zurückbekommt.</summary>
        class PageBildBearbeiten : PageBearbeiteGrafikFromBase64OrFile
        {
            public string m_Base64, m_Datei;
            /// <summary>
            /// The first base argument is null and the file path is given, so the editor has only
            /// the file to start from.
            /// </summary>
            public PageBildBearbeiten(string Datei) : base(null, Datei) { }
            public ImageWithZoom Bild => m_Image;
            /// <summary>
            /// The editor calls this with its result. The test only keeps the Base64 image and the
            /// file name for the checks after the final OK.
            /// </summary>
            protected override void OnNewData(string strBase64, string Filename, List<CDrawingObjectPath> completedPaths)
            {
                m_Base64 = strBase64;
                m_Datei = Filename;
            }
        }

        [Fact]
        public void Bildbearbeitung_FarbeZeichnenLoeschenZuschneidenVerkleinern_Base64UndDatei()
        {
            // The picture is 400x300 and light blue; every later size and pixel check is traced
            // from these numbers.
            var Datei = Bild("Public/Pictures/b.jpg", 400, 300, SKColors.LightBlue);
            var Seite = new PageBildBearbeiten(Datei);
            ((PageBaseWithProgress)m_Phone.Page).StartNewPage(Seite);
            m_Phone.Settle();
            // Zeichenfarbe Rot (20. Farbe der Liste)
            Assert.True(m_Phone.Tap("img:ic_choose_color.png"));
            Assert.Contains("Zeichenfarbe", m_Phone.Screen());
            Assert.True(m_Phone.Row(20));
            Assert.True(m_Phone.Tap("img:ok.png"));
            Assert.Equal(Color.FromRgb(255, 0, 0), Seite.Bild.m_CurrentColor);
            // waagrechter Strich auf halber Höhe, senkrechter Strich, der letzte wird wieder gelöscht
            Strich(Seite.Bild, 0.1, 0.5, 0.9, 0.5);
            Strich(Seite.Bild, 0.5, 0.1, 0.5, 0.9);
            Assert.Equal(2, Seite.Bild.completedPaths.Count);
            // The eraser removes only the last mark, so the vertical stroke goes and the
            // horizontal one stays.
            Assert.True(m_Phone.Tap("img:ic_eraser.png"));
            m_Phone.Answer("Lösche letzte Markierung");
            Assert.Single(Seite.Bild.completedPaths);
            // Zuschneiden: der Ausschnitt (20..80 %) wird unten rechts auf 90 % gezogen -> 80..360 x 60..270 = 280x210
            Assert.True(m_Phone.Tap("img:CropIconWhite.png"));
            Assert.IsType<PageCropImage>(m_Phone.Page);
            Strich(Finde<ImageWithZoom>(m_Phone.Page), 0.8, 0.8, 0.9, 0.9);
            Assert.True(m_Phone.Tap("img:ok.png"));
            Assert.Same(Seite, m_Phone.Page);
            m_Phone.Snap();
            // The editor reloads the cropped picture in the background, so its size is polled
            // instead of being read once.
            Assert.True(m_Phone.WaitFor(() => Seite.Bild.m_OriginalGroesse == new SKSizeI(280, 210), 10));
            // Verkleinern auf 75 %
            Assert.True(m_Phone.Tap("img:ResizeWhite.png"));
            // 75 % of 280x210 is 210x157.5, and the height is shown cut down to 157.
            Assert.Contains("75% 280x210 -> 210x157", m_Phone.Screen());
            Assert.True(m_Phone.Tap("img:ok.png"));
            // The first OK confirms the resize; the second closes the editor, which then reports
            // its result through OnNewData.
            Assert.True(m_Phone.Tap("img:ok.png"));

            Assert.Equal(Datei, Seite.m_Datei);
            using (var Ergebnis = Lade(Seite.m_Base64))
            {
                Assert.Equal(new SKSizeI(210, 157), new SKSizeI(Ergebnis.Width, Ergebnis.Height));
                // der Strich bei y = 150 liegt nach dem Zuschnitt bei (150-60)/210 der Höhe, quer über das Bild
                var Rot = Zeilen(Ergebnis, 105, SKColors.Red);
                Assert.NotEmpty(Rot);
                // (150-60)/210 = 0.4286 of the height; on 157 rows that is about row 67, so the
                // red rows should average between 62 and 73.
                Assert.InRange(Rot.Average(), 62, 73);
                // Result column 10 maps back to about original x = 80 + 10/0.75 ≈ 93, which lies
                // inside the stroke from x = 40 to x = 360.
                Assert.NotEmpty(Zeilen(Ergebnis, 10, SKColors.Red));
                // der gelöschte senkrechte Strich ist nicht im Bild
                Assert.True(IstFarbe(Ergebnis.GetPixel(105, 130), SKColors.LightBlue));
            }
        }

        [Fact]
        public void Fotodokumentation_TextFotoGalerieSprachnotiz_BearbeitenInfoLoeschen()
        {
            // das Textobjekt einer Zeichnung als Fotodokumentation, bearbeitet über seine Bearbeiten-Seite
            var Text = new CTextObject(1, 1, "") { m_IstGrafikElement = true, Name = "Dachaufsicht" };
            ((PageBaseWithProgress)m_Phone.Page).StartNewPage(Text.CreatePageBearbeiten(new CHerstellerDocCache(), new CPolygonSet(), null));
            // The edit page of a text object marked as a graphic element has to show the photo
            // documentation section.
            m_Phone.Settle();
            Assert.Contains("[Fotodokumentation]", m_Phone.Screen());
            // zwei Texte, der zweite wird bearbeitet
            foreach (var t in new[] { "weg damit", "Riss im Ortgang" })
            {
                Assert.True(m_Phone.Tap("img:Text.png"));
                // Type(1, …) fills the first entry field of the open dialog.
                m_Phone.Type(1, t);
                Assert.True(m_Phone.Tap("img:ok.png"));
            }
            // Rows list the newest entry first, so the second text sits in row 1; tapping it
            // reopens the text, and the edit replaces it in the same place.
            Assert.True(m_Phone.Tap("Riss im Ortgang"));
            m_Phone.Type(1, "Riss im Ortgang links");
            Assert.True(m_Phone.Tap("img:ok.png"));
            Assert.Contains("row 1: Riss im Ortgang links", m_Phone.Screen());

            // Serienaufnahme: zwei Fotos, dann Abbruch in der Foto-App
            Bild("Camera/a.jpg", 400, 300, SKColors.Green);
            Bild("Camera/b.jpg", 200, 100, SKColors.Yellow);
            // The cancel marker makes the camera app abort once the seeded pictures are used,
            // which ends the series after two photos.
            File.WriteAllText(Pfad("Camera/cancel"), "");
            Assert.True(m_Phone.Tap("img:foto_white.png"));
            // Rows 1 and 2 hold the texts, so two photos bring the list up to row 4.
            Assert.True(m_Phone.WaitFor(() => m_Phone.Screen().Contains("row 4:"), 10));
            Assert.Equal(2, Directory.GetFiles(Pfad("Public/Pictures/MF_FotoDoku")).Length);

            // Galerie: ein Bild aus dem Ordner "Baustelle"
            Bild("Public/Pictures/Baustelle/g1.jpg", 320, 240, SKColors.Blue);
            Assert.True(m_Phone.Tap("img:gallerie.png"));
            Assert.True(m_Phone.Tap("Baustelle"));
            Assert.True(m_Phone.Tap("g1.jpg"));
            m_Phone.Back();
            Assert.True(m_Phone.WaitFor(() => m_Phone.Screen().Contains("row 5:"), 10));
            Assert.True(File.Exists(Path.Combine(VonGallerieHeute(), "g1.jpg")));

            // Sprachnotiz als Sound-Datei
            Assert.True(m_Phone.Tap("img:microphone_white.png"));
            m_Phone.Answer("als Sound-Datei");
            Assert.True(m_Phone.Tap("Stopp"));
            Assert.True(m_Phone.WaitFor(() => m_Phone.Screen().Contains("row 6:"), 10));
            Assert.NotEmpty(Directory.GetFiles(Pfad("AppData/Sounds")));

            // Zeilen (neueste oben): Ton, g1, b, a, Riss..., weg damit. Information zum Galeriebild
            Assert.True(m_Phone.Tap("img:options.png", 2));
            m_Phone.Answer("Information");
            Assert.Contains("Bild: 320 x 240", m_Phone.Screen());
            m_Phone.Answer("Ok");

            // Foto a bearbeiten: Bildunterschrift und ein Strich in der Zeichenfarbe Blau
            Assert.True(m_Phone.Tap("img:options.png", 4));
            m_Phone.Answer("Bearbeite Bild");
            Assert.True(m_Phone.Tap("img:Text.png"));
            m_Phone.Type(1, "Traufe Nordseite");
            Assert.True(m_Phone.Tap("img:ok.png"));
            // The test holds no reference to the picture editor, so it looks the view up in the
            // page tree.
            Strich(Finde<ImageWithZoom>(m_Phone.Page), 0.1, 0.5, 0.9, 0.5);
            Assert.True(m_Phone.Tap("img:ok.png"));

            // Eintrag löschen: erst "Nein", dann "Ja"
            foreach (var Antwort in new[] { "Nein", "Ja" })
            {
                Assert.True(m_Phone.Tap("img:options.png", 6));
                m_Phone.Answer("Löschen");
                Assert.Contains("Wirklich den Eintrag löschen?", m_Phone.Screen());
                m_Phone.Answer(Antwort);
            }
            Assert.DoesNotContain("weg damit", m_Phone.Screen());
            Assert.True(m_Phone.Tap("img:ok.png"));

            // Entries come back newest first: sound, g1, b, a, edited text. With the first text
            // deleted, 5 remain.
            var Eintraege = Text.m_FotoDoku.m_XmlSingleItemArray.GetList();
            Assert.Equal(5, Eintraege.Count);
            Assert.NotEmpty(Eintraege[0].m_XmlSoundRecordFileBase64.Value);
            // The widths 320, 200 and 400 identify g1, b and a, showing that each photo was stored
            // as its own Base64 image.
            Assert.Equal(new[] { 320, 200, 400 }, Eintraege.Skip(1).Take(3).Select(e => Lade(e.m_XmlFotoDirektBase64.Value).Width));
            Assert.Equal("Traufe Nordseite", Eintraege[3].m_XmlSingleText.Value);
            // Column 200 is the middle of photo a's width; blue pixels there show the stroke was
            // saved into the entry.
            Assert.NotEmpty(Zeilen(Lade(Eintraege[3].m_XmlFotoDirektBase64.Value), 200, SKColors.Blue));
            Assert.Equal("Riss im Ortgang links", Eintraege[4].m_XmlSingleText.Value);
        }

        /// <summary>Verweigerte Rechte, keine Kamera, Abbruch in der Foto-App, keine Galerie: kein Bild, nur der Hinweis.</summary>
        [Theory]
        [InlineData("Foto", "denied-permissions.txt", "Camera", "Das Zugriffsrecht \"Kamera\" wurde verweigert.")]
        [InlineData("Foto", "denied-permissions.txt", "StorageWrite", "wurde verweigert.")]
        [InlineData("Foto", "Camera/none", "", "Keine Kamera gefunden")]
        [InlineData("Foto", "Camera/cancel", "", null)]
        [InlineData("Standardgalerie", "denied-permissions.txt", "StorageRead", "wurde verweigert.")]
        [InlineData("MF Galerie", null, null, "Keine Foto-Galerie verfügbar.")]
        public void Foto_Regeln_OhneRechtKameraOderGalerieKeinBild(string Aktion, string Datei, string Inhalt, string Hinweis)
        {
            // Datei chooses how the device refuses: a list of denied permissions, or a marker file
            // under Camera. Inhalt is the text written into that file.
            if (Datei != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Pfad(Datei)));
                File.WriteAllText(Pfad(Datei), Inhalt);
            }
            m_Phone.Screen();
            var Start = (PageBaseWithProgress)m_Phone.Page;
            // The MF gallery call is not awaited; the test lets the app settle and then reads the
            // screen.
            if (Aktion == "MF Galerie")
            {
                CFotoHelper.OnSelectFromMFFotoGallery(Start, new CEmpfaenger());
                m_Phone.Settle();
            }
            else
                Assert.Null(Warte(Aktion == "Foto" ? CFotoHelper.OnTakeFoto("MF_FotoDoku") : CFotoHelper.OnSelectFromOSFotoGallery()));
            var Screen = m_Phone.Screen();
            // A toast must appear exactly when a hint is expected; the cancel case expects none.
            Assert.Equal(Hinweis != null, Screen.Contains("(toast) "));
            // When no hint is expected, this check is Contains with an empty string and always
            // passes.
            Assert.Contains(Hinweis ?? "", Screen);
            Assert.Same(Start, m_Phone.Page);
            // No picture may exist under Public/Pictures afterwards; a folder that was never
            // created counts as empty.
            Assert.False(Directory.Exists(Pfad("Public/Pictures")) && Directory.EnumerateFiles(Pfad("Public/Pictures"), "*", SearchOption.AllDirectories).Any());
        }
    }
}
