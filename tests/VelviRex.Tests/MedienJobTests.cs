/*
 * Runs the running app through sound recording and playback, speech input, contact links,
 * notifications, mailing a project file, PDF display, and opening files fetched from a local web
 * server. Each test gets a fresh data folder and Phone, and the constructor clears
 * AndroidHostRuntime.OpenedUris, a static list, before the phone starts. Entry points are called
 * with the visible page as parent through Starte, and the screen is then driven with taps and
 * answers. Outcomes are read from what the app leaves behind: files in the data folder, opened
 * URIs, the Outbox folder of sent mail, the clipboard, toasts and notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AndroidHost;
using ObbeNex.AlmeNo;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.HTMLDateien;
using ObbeNex.Pages;
using ObbeNex.PDF;
using ObbeNex.SoundRecording;
using ObbeNex.XMLHelper;
using PlattformSpecific.NotificationImpl;
using WebServer;
using WebServerBase.Assistenten;
using WebServerBase.Base;
using WebServerBase.Pages;
using WebServerBase.Zugangsdaten;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VelviRex.Tests
{
    /// <summary>
    /// Ton, E-Mail, Links, PDF: die App auf dem Telefon-Stand-in, Ergebnisse auf den Stand-in-Geräten
    /// (Dateien, geöffnete URIs, Postausgang, Zwischenablage, Toasts, Benachrichtigungen).
    /// </summary>
    public class MedienJobTests : IDisposable
    {
        readonly TempDataFolder m_Daten = new TempDataFolder();
        readonly Phone m_Phone;

        public MedienJobTests()
        {
            // OpenedUris is static and outlives the test instance. It is cleared under its own
            // lock so that counts such as 3 and Single below see only this test's URIs.
            lock (AndroidHostRuntime.OpenedUris)
                AndroidHostRuntime.OpenedUris.Clear();
            m_Phone = new Phone(m_Daten.Pfad);
            m_Phone.Start();
        }

        public void Dispose() { m_Phone.Stop(); m_Daten.Dispose(); }

        string Screen => m_Phone.Screen();
        PageBaseWithProgress Seite => (PageBaseWithProgress)m_Phone.Page;
        /// <summary>
        /// The most recently opened URI; Last throws if no URI has been opened yet.
        /// </summary>
        static string LetzteUri => AndroidHostRuntime.OpenedUris.Last().OriginalString;

        /// <summary>Ruft einen Einstieg mit der sichtbaren Seite als Parent auf, wie ein Aufrufer des Teils.</summary>
        void Starte(Func<PageBaseWithProgress, Task> Einstieg) { _ = Einstieg(Seite); m_Phone.Settle(); }

        /// <summary>Der Ordner der einzigen Mail im Postausgang des Stand-ins (message.txt und Anhänge).</summary>
        string Postfach() => Directory.GetDirectories(Path.Combine(m_Daten.Pfad, "Outbox")).Single();

        /// <summary>
        /// Returns e itself if it is a T; otherwise it returns the first hit among the logical
        /// children in order, searched depth-first, or null when the subtree holds none.
        /// </summary>
        static T Finde<T>(Element e) where T : Element
            => e as T ?? ((IElementController)e).LogicalChildren.Select(Finde<T>).FirstOrDefault(x => x != null);

        // ---------------- Ton ----------------
        class CSoundZiel : ISoundAction
        {
            /// <summary>
            /// GetMainParent hands this page to the recording code as its parent.
            /// </summary>
            public PageBaseWithProgress m_Page;
            public List<string> m_Sounds = new List<string>(), m_Texte = new List<string>();
            public PageBaseWithProgress GetMainParent() => m_Page;
            /// <summary>
            /// Full paths are stored so the test can read the recorded file directly.
            /// </summary>
            public void AddSoundFromFile(CRelPath curFilename) => m_Sounds.Add(curFilename.GetFullname());
            public void AddText(string currentText) => m_Texte.Add(currentText);
        }

        [Fact]
        public void Ton_AufnehmenAbspielenUndSpracheZuText()
        {
            var Ziel = new CSoundZiel { m_Page = Seite };
            // OnSoundAction is not awaited; Settle lets the action sheet appear before the screen
            // is read.
            CSoundRecording.OnSoundAction(Ziel);
            m_Phone.Settle();
            Assert.Contains("-- ActionSheet: Spracheingabe -- [Sprache zu Text] | [als Sound-Datei] | [Abbrechen]", Screen);
            Assert.True(m_Phone.Answer("als Sound-Datei"));
            Assert.Contains("Bitte sprechen Sie jetzt", Screen);
            // Advancing the host clock by 10 s gives the recording a known length without any real
            // waiting.
            AndroidHostRuntime.AdvanceTime(TimeSpan.FromSeconds(10));
            Assert.True(m_Phone.Tap("Stopp"));
            Assert.Contains("== PageStart ==", Screen);
            // Die Aufnahme dauert mindestens die 10 s zwischen Start und Stopp (Datengröße / Bytes je Sekunde im Kopf)
            var Datei = Ziel.m_Sounds.Single();
            Assert.Equal(Path.Combine(m_Daten.Pfad, "AppData", "Sounds"), Path.GetDirectoryName(Datei));
            Assert.Matches(@"^\d{12}\.m4a$", Path.GetFileName(Datei));
            var Wav = File.ReadAllBytes(Datei);
            // The recording is read as a RIFF/WAV header: offset 40 holds the data size and offset
            // 28 the bytes per second. For example, 80000 data bytes at 8000 B/s make 10 s.
            double Sekunden = BitConverter.ToInt32(Wav, 40) / (double)BitConverter.ToInt32(Wav, 28);
            Assert.InRange(Sekunden, 10, 20);
            Starte(p => p.StartNewPage(new PageSoundPlayback(Datei), true));
            Assert.Contains("Wiedergabe läuft", Screen);
            // Advancing by the measured length is enough for playback to reach its end.
            AndroidHostRuntime.AdvanceTime(TimeSpan.FromSeconds(Sekunden));
            Assert.Contains("Wiedergabe beendet", Screen);
            m_Phone.Back();
            // Sprache zu Text: der Erkenner des Systems wird mit getipptem Text beantwortet
            CSoundRecording.OnSoundAction(Ziel);
            m_Phone.Settle();
            Assert.True(m_Phone.Answer("Sprache zu Text"));
            Assert.Contains("Bitte sprechen Sie jetzt", Screen);
            // The typed answer is what the recognizer delivers, and it has to reach AddText of the
            // receiver unchanged.
            Assert.True(AndroidHostRuntime.AnswerSpeech("First links prüfen"));
            m_Phone.Settle();
            Assert.Equal(new[] { "First links prüfen" }, Ziel.m_Texte);
            Assert.Contains("== PageStart ==", Screen);
        }

        [Fact]
        public void Ton_MikrofonVerweigert_NurToast()
        {
            // Listing Microphone denies that permission; the app must then show only a toast and
            // open no dialog.
            File.WriteAllText(Path.Combine(m_Daten.Pfad, "denied-permissions.txt"), "Microphone\n");
            CSoundRecording.OnSoundAction(new CSoundZiel { m_Page = Seite });
            m_Phone.Settle();
            Assert.Contains("(toast) Das Zugriffsrecht \"Mikrofon\" wurde verweigert.", Screen);
            Assert.Null(m_Phone.Dialog);
        }

        // ---------------- Links der Programminformation ----------------
        [Fact]
        public void Programminformation_AdresseTelefonWebMailUndEinstellungen()
        {
            // Each link opens a URI, which the test reads back as the last entry of OpenedUris.
            Assert.True(m_Phone.Tap("Programminformation"));
            Assert.True(m_Phone.Tap("Musterstr. 1"));
            // Street, postal code and city are joined with ", " and URL-escaped into a map query.
            Assert.Equal("geo:0,0?q=Musterstr.%201,%2012345,%20Musterstadt", LetzteUri);
            Assert.True(m_Phone.Tap("030-000 000 0 - 0"));
            Assert.Equal("tel:030-000 000 0 - 0", LetzteUri);
            Assert.True(m_Phone.Tap("www.company.example"));
            Assert.Equal("http://www.company.example", LetzteUri);
            // Only three URIs: the mail link that follows is checked as a message in the Outbox,
            // not as a URI.
            Assert.Equal(3, AndroidHostRuntime.OpenedUris.Count);
            Assert.True(m_Phone.Tap("info@company.example"));
            Assert.StartsWith("To: info@company.example", File.ReadAllText(Path.Combine(Postfach(), "message.txt")));
            // Opening the app settings leaves a ShowSettingsUI line in settings.log in the Outbox
            // folder.
            Assert.True(m_Phone.Tap("App-Berechtigungen anzeigen"));
            Assert.Contains("ShowSettingsUI", File.ReadAllText(Path.Combine(m_Daten.Pfad, "Outbox", "settings.log")));
        }

        // ---------------- Info-Liste: Route, Zwischenablage, Telefonnummer mit Korrektur ----------------
        class PageInfoListe : PageBaseWithProgress
        {
            protected override void AddContent(bool bIsHoriz, StackLayout Parent)
            {
                // One action list titled Kontakt holds four items of different kinds, each opened
                // by tapping its text.
                Parent.Children.Add(new CFrameContent_ActionList(this, new CFrameContent_ActionListItem[]
                {
                    new CFrameContent_ActionListItem_RouteToAddress("Hauptstr. 5", "10115", "Berlin", ""),
                    new CFrameContent_ActionListItemForCopyPaste(this, "Kunde", "K-4711"),
                    new CFrameContent_ActionListItem_Tel(this, "Mobil", "0171/2345 Herr Muster"),
                    new CFrameContent_ActionListItem_EMail("EMail", "bau@firma.example"),
                }, "Kontakt").CreateMainView());
            }
        }

        [Fact]
        public void InfoListe_RouteZwischenablageUndKorrigierteTelefonnummer()
        {
            Starte(p => p.StartNewPage(new PageInfoListe(), true));
            Assert.True(m_Phone.Tap("Route dorthin"));
            // The route item opens a navigation URI, unlike the map query used by the program
            // information.
            Assert.Equal("google.navigation:q=Hauptstr.%205,%2010115,%20Berlin", LetzteUri);
            Assert.True(m_Phone.Tap("Text zu Zwischenablage"));
            // The clipboard is read synchronously through Result.
            Assert.Equal("K-4711", Xamarin.Essentials.Clipboard.GetTextAsync().Result);
            Assert.Contains("(toast) zu Zwischenablage", Screen);
            // "Herr Muster" gehört nicht zur Nummer: die Korrekturseite schlägt den gültigen Anfang vor
            Assert.True(m_Phone.Tap("0171/2345 Herr Muster"));
            Assert.Contains("== PageEditTelNrBeforeCall ==", Screen);
            // The correction page proposes the number cut before the first character that does not
            // belong to a phone number, keeping the trailing space.
            Assert.Contains("#1 <0171/2345 >", Screen);
            // A new try ends in " x". The first tap on Anruf starten only trims it and warns, and
            // dials nothing.
            Assert.True(m_Phone.Type(1, "0171/2345-0 x"));
            Assert.True(m_Phone.Tap("Anruf starten"));
            var S = Screen;
            Assert.Contains("#1 <0171/2345-0 >", S);
            Assert.Contains("(toast) Es wurden nicht zu einer Telefonnummer gehörende Zeichen entdeckt.", S);
            // Still a single URI, the route, so no call has been started yet.
            Assert.Single(AndroidHostRuntime.OpenedUris);
            Assert.True(m_Phone.Tap("Anruf starten"));
            // The second tap dials the corrected number exactly as shown, space included.
            Assert.Equal("tel:0171/2345-0 ", LetzteUri);
            Assert.Contains("Kontakt", Screen);
            Assert.True(m_Phone.Tap("bau@firma.example"));
            Assert.StartsWith("To: bau@firma.example", File.ReadAllText(Path.Combine(Postfach(), "message.txt")));
        }

        [Fact]
        public void Benachrichtigung_UndToast_UeberDenNotificator()
        {
            // Both calls go through CNotificator. The notification is checked in
            // AndroidHostRuntime.Notifications, which may fill after the call returns, hence the
            // WaitFor.
            CNotificator.DoNotify("Sprachnotiz", "2 Einträge");
            CNotificator.DoShowToast("Gespeichert");
            Assert.True(m_Phone.WaitFor(() => AndroidHostRuntime.Notifications.Length > 0, 5));
            var N = AndroidHostRuntime.Notifications.Single().Notification.Extras;
            Assert.Equal(("Sprachnotiz", "2 Einträge"), (N.GetString(global::Android.App.Notification.ExtraTitle), N.GetString(global::Android.App.Notification.ExtraText)));
            // Carriage returns are stripped so the expected newline matches on every platform.
            Assert.Contains("(toast) Gespeichert\n(notification) Sprachnotiz / 2 Einträge", Screen.Replace("\r", ""));
            // Cancelling all delivered notifications also removes them from the screen text.
            CNotificator.Current.CancelAllDelivered();
            Assert.DoesNotContain("(notification)", Screen);
        }

        // ---------------- Projektdatei per E-Mail (CView-Menü) ----------------
        class CKleinDokument : CDocument
        {
            public XmlElementDataValueString m_Notiz = new XmlElementDataValueString("NOTIZ");
            public override CView CreateView() => new CView(this);
            /// <summary>
            /// Projects are stored under AppData/Klein with the extension kln, as the path read
            /// back below shows.
            /// </summary>
            public override string GetProjektFilesBasePath() => "Klein";
            public override string GetProjektFilesExtension() => "kln";
            public override string GetProjektTitle() => "Klein";
            public override bool SupportEmailProjektData() => true;
            /// <summary>
            /// No new-document assistant is needed because the test only saves a file and opens it
            /// again.
            /// </summary>
            protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent() => null;
            /// <summary>
            /// NOTIZ is the only element registered for both load and save, so the file carries
            /// just this value.
            /// </summary>
            protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version) => AddXmlElement(m_Notiz);
        }

        [Fact]
        public void Projektdatei_PerMailAusDemMenue()
        {
            var Doc = new CKleinDokument();
            Doc.m_Notiz.Value = "Traufe 12 m";
            // Saving writes AppData/Klein/Dach.kln; its bytes are kept to compare with the mail
            // attachment.
            Assert.True(CSuccessResult.Success(Doc.OnSaveDocumentNow("Dach.kln")));
            var Gespeichert = File.ReadAllBytes(Path.Combine(m_Daten.Pfad, "AppData", "Klein", "Dach.kln"));
            // A second document instance opens the saved file, so the menu works on data read back
            // from disk.
            Starte(p => new CKleinDokument().OpenDocument(p, Doc.GetFile("Dach.kln")));
            Assert.True(m_Phone.Tap("img:menu.png"));
            Assert.True(m_Phone.Tap("Mail an CALRIRO-Programme"));
            var Mail = Postfach();
            // The subject and the attachment take the file name, and the attachment must be
            // byte-equal to the saved file.
            Assert.Contains("Subject: Dach.kln\nFormat: PlainText\nAttachment: Dach.kln (application/octet-stream)", File.ReadAllText(Path.Combine(Mail, "message.txt")).Replace("\r", ""));
            Assert.Equal(Gespeichert, File.ReadAllBytes(Path.Combine(Mail, "Dach.kln")));
        }

        // ---------------- PDF ----------------
        /// <summary>Ein kleines gültiges PDF (Katalog, Seitenbaum, leere Seiten mit MediaBox, xref).</summary>
        static string ErzeugePdf(string Datei, params (int W, int H)[] Seiten)
        {
            // Object 1 is the catalog, object 2 the page tree, and pages start at object 3. Page i
            // is listed as i+3, so two pages give [3 0 R 4 0 R].
            var Objekte = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Count " + Seiten.Length + " /Kids [" + string.Join(" ", Seiten.Select((s, i) => (i + 3) + " 0 R")) + "] >>" };
            Objekte.AddRange(Seiten.Select(s => "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + s.W + " " + s.H + "] >>"));
            var Pdf = new StringBuilder("%PDF-1.4\n");
            // The xref begins with the free entry for object 0, which makes Objekte.Count + 1
            // entries in all.
            var Xref = new StringBuilder("xref\n0 " + (Objekte.Count + 1) + "\n0000000000 65535 f \n");
            for (int i = 0; i < Objekte.Count; i++)
            {
                // Each offset is the length written so far, padded to 10 digits. Counting
                // characters equals counting bytes because all the content is ASCII.
                Xref.Append(Pdf.Length.ToString("D10")).Append(" 00000 n \n");
                Pdf.Append(i + 1).Append(" 0 obj\n").Append(Objekte[i]).Append("\nendobj\n");
            }
            // startxref must point at the xref keyword, so it takes the length before the table is
            // appended.
            int Start = Pdf.Length;
            Pdf.Append(Xref).Append("trailer\n<< /Size " + (Objekte.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + Start + "\n%%EOF\n");
            File.WriteAllText(Datei, Pdf.ToString(), Encoding.ASCII);
            return Datei;
        }

        /// <summary>Das Bild, das die Seite gerade zeigt (Zeichnen lädt es auf einem Hintergrund-Thread).</summary>
        SkiaSharp.SKImage AngezeigtesBild()
        {
            ImageWithZoom Bild = null;
            // The view is created with the page, so it is found first; GetData is then polled,
            // because the picture loads on a background thread.
            Assert.True(m_Phone.WaitFor(() => (Bild = Finde<ImageWithZoom>(m_Phone.Page)) != null, 10));
            SkiaSharp.SKImage Image = null;
            // Snap renders the page, which starts the drawing and thereby the loading of the
            // picture.
            m_Phone.Snap();
            Assert.True(m_Phone.WaitFor(() => { Bild.GetData(out _, out Image); return Image != null; }, 10));
            return Image;
        }

        static (int, int) Groesse(SkiaSharp.SKImage Bild) => (Bild.Width, Bild.Height);

        [Fact]
        public void Pdf_ZweiSeitenAlsBilder()
        {
            var Datei = ErzeugePdf(Path.Combine(m_Daten.Pfad, "Plan.pdf"), (200, 100), (100, 300));
            Starte(p => CPDFViewerHelper.ShowPDF(p, Datei));
            Assert.Contains("== PageShowImagesRenderedFromPDF ==", Screen);
            Assert.Contains("Seite 1 / 2", Screen);
            var Bild = AngezeigtesBild();
            // Page 1 is 200x100, so the rendered image keeps an aspect ratio of 2.0 whatever scale
            // the renderer uses.
            Assert.Equal(2.0, (double)Bild.Width / Bild.Height, 1);
            Assert.True(m_Phone.Tap("img:rechts.png"));
            Assert.Contains("Seite 2 / 2", Screen);
            Bild = AngezeigtesBild();
            // Page 2 is 100x300, giving 1/3 to within two decimals.
            Assert.Equal(1 / 3.0, (double)Bild.Width / Bild.Height, 2);
        }

        [Fact]
        public void Pdf_NichtLadbar_ToastUndZurueck_EingebettetOhneResource_Hinweis()
        {
            var Datei = Path.Combine(m_Daten.Pfad, "Kaputt.pdf");
            // The content is not a PDF; the app must fall back to the start page with a toast.
            File.WriteAllText(Datei, "kein PDF");
            Starte(p => CPDFViewerHelper.ShowPDF(p, Datei));
            var S = Screen;
            Assert.Contains("== PageStart ==", S);
            Assert.Contains("(toast) PDF konnte nicht geladen werden.", S);
            // eingebettet: die Resource wird nach AppData/EmbeddedResourceTmp kopiert (hier kein PDF)
            Starte(p => CPDFViewerHelper.ShowEmbeddedPDF(p, CHtmlDateienReader.DatenschutzErklaerung));
            Assert.Contains("(toast) PDF konnte nicht geladen werden.", Screen);
            Assert.True(File.Exists(Path.Combine(m_Daten.Pfad, "AppData", "EmbeddedResourceTmp", "ObbeNex.HTMLDateien.Datenschutz_App.html")));
            // A resource name that does not exist leads to an alert instead of a toast.
            Starte(p => CPDFViewerHelper.ShowEmbeddedPDF(p, new CHtmlDateienReader("Fehlt.pdf")));
            Assert.Contains("-- Alert: Achtung / Kein Zugriff auf die Resource ObbeNex.HTMLDateien.Fehlt.pdf --", Screen);
        }

        // ---------------- Sonstige Dateien vom Server ----------------
        /// <summary>WAV wie vom Rekorder: 8 Bit mono, 8 kHz, Stille.</summary>
        static byte[] Wav(double Sekunden)
        {
            // One byte per sample at 8000 samples per second; for example, 4 s gives 32000 data
            // bytes.
            int n = (int)(Sekunden * 8000);
            var Kopf = new List<byte>(Encoding.ASCII.GetBytes("RIFF"));
            // Header fields in order: RIFF size 36 + n, a 16-byte fmt chunk, format 1, one
            // channel, 8000 Hz, 8000 bytes/s, block align 1, 8 bits, then a data chunk of n bytes.
            // Ints take 4 bytes and shorts 2, in machine byte order.
            foreach (var Teil in new object[] { 36 + n, "WAVEfmt ", 16, (short)1, (short)1, 8000, 8000, (short)1, (short)8, "data", n })
                Kopf.AddRange(Teil is string t ? Encoding.ASCII.GetBytes(t) : Teil is short k ? BitConverter.GetBytes(k) : BitConverter.GetBytes((int)Teil));
            // 0x80 is the middle level of unsigned 8-bit samples, so the data is silence.
            return Kopf.Concat(Enumerable.Repeat((byte)0x80, n)).ToArray();
        }

        static byte[] Png(int w, int h)
        {
            // Only the size of this PNG is checked later, so the pixels are left as the bitmap
            // allocated them.
            using (var bmp = new SkiaSharp.SKBitmap(w, h))
                return bmp.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray();
        }

        static void SpeichereDoku(CMFDokuDoc Doc, string Datei, params (string Text, byte[] Bild, byte[] Ton)[] Eintraege)
        {
            foreach (var e in Eintraege)
            {
                // Each entry gets its text, Base64 picture and Base64 sound. Missing parts become
                // empty strings, and the types are always png and m4a.
                var Item = new XmlElement_ReSyncVonPC_FotoDoku_SingleItem();
                (Item.m_XmlSingleText.Value, Item.m_XmlFotoDirektBase64Type.Value, Item.m_XmlSoundRecordFileBase64Type.Value) = (e.Text ?? "", "png", "m4a");
                Item.m_XmlFotoDirektBase64.Value = e.Bild == null ? "" : Convert.ToBase64String(e.Bild);
                Item.m_XmlSoundRecordFileBase64.Value = e.Ton == null ? "" : Convert.ToBase64String(e.Ton);
                Doc.m_XmlSingleItemArray.GetList().Add(Item);
            }
            // The document is saved through a stream into the server folder, outside the app's
            // data path.
            using (var f = File.Create(Datei))
                Assert.True(CSuccessResult.Success(Doc.OnSaveDocumentNow(f)));
        }

        [Fact]
        public void SonstigeDateien_ListeMitJederArt_TonFotodokuScanBildUndUnbekannt()
        {
            // The server folder holds the user file and a Dokumente folder with one file of each
            // kind to be opened.
            var Ordner = Path.Combine(m_Daten.Pfad, "Server");
            var Dok = Directory.CreateDirectory(Path.Combine(Ordner, "Dokumente")).FullName;
            File.WriteAllText(Path.Combine(Ordner, CStandInWebServer.BenutzerDatei), "<Benutzer><User Name=\"max\" Pwd=\"geheim\"><Zugang>"
                + "<Dokument><MainZugang>1</MainZugang></Dokument></Zugang></User></Benutzer>");
            // Plan.pdf only needs to appear in the list; it is not opened here.
            File.WriteAllText(Path.Combine(Dok, "Plan.pdf"), "%PDF-1.4\n");
            File.WriteAllBytes(Path.Combine(Dok, "Ansage.m4a"), Wav(4));
            File.WriteAllBytes(Path.Combine(Dok, "Foto.png"), Png(40, 30));
            File.WriteAllText(Path.Combine(Dok, "Notiz.xyz"), "?");
            SpeichereDoku(new CMFDokuDoc(), Path.Combine(Dok, "Baustelle.AlmeNo"), ("Traufe undicht", Png(64, 48), Wav(3)), ("Nur Text", null, null));
            SpeichereDoku(new CMFScanDoc(), Path.Combine(Dok, "Lieferschein.OblaBex"), (null, Png(30, 60), null), (null, Png(60, 30), null));
            var Server = new CStandInWebServer();
            Server.Start(Ordner, 0);
            var Zd = CZugangsdaten.Current;
            // CZugangsdaten.Current outlives the test, so its five connection fields are captured
            // here and put back in finally.
            var Vorher = (Zd.m_VerbindungsTyp, Zd.m_Url1, Zd.m_Url2, Zd.m_Login, Zd.m_Password);
            try
            {
                (Zd.m_VerbindungsTyp, Zd.m_Url1, Zd.m_Url2, Zd.m_Login, Zd.m_Password) = (T_VerbindungsTyp.WebServer, Server.BaseUrl, "", "max", "geheim");
                // Saving the settings makes the update started from the menu use this server.
                Zd.SaveNow();
                Assert.True(m_Phone.Tap("img:menu.png"));
                // The first tap on Aktualisieren opens the page, and the second tap on the same
                // label there starts the update.
                Assert.True(m_Phone.Tap("Aktualisieren"));
                Assert.True(m_Phone.Tap("Aktualisieren"));
                Assert.IsType<CAssistentMainPage_Aktualisierung>(m_Phone.Page);
                Assert.True(m_Phone.WaitFor(() => Screen.Contains("[Sonstige Dateien]")), Screen);
                // die Liste der App nennt jede Datei des Ordners mit ihrer Endung (PDF öffnen: DatenaktualisierungAppTests)
                Assert.True(m_Phone.Tap("Sonstige Dateien"), Screen);
                var Liste = Screen;
                foreach (var Name in new[] { "Ansage.m4a", "Baustelle.AlmeNo", "Foto.png", "Lieferschein.OblaBex", "Notiz.xyz", "Plan.pdf" })
                    Assert.Contains("[" + Name + "]", Liste);
                // Polls the screen for a text, for steps whose page loads in the background.
                bool Zeigt(string Text) => m_Phone.WaitFor(() => Screen.Contains(Text));
                Assert.True(m_Phone.Tap("Ansage.m4a"));
                Assert.True(Zeigt("Wiedergabe läuft"), Screen);
                // Opening a file caches it under AppData/FileCache/Dok with exactly the bytes the
                // server delivered.
                Assert.Equal(Wav(4), File.ReadAllBytes(Path.Combine(m_Daten.Pfad, "AppData", "FileCache", "Dok", "Ansage.m4a")));
                AndroidHostRuntime.AdvanceTime(TimeSpan.FromSeconds(4));
                Assert.Contains("Wiedergabe beendet", Screen);
                m_Phone.Back();
                // Fotodokumentation: Einträge mit Text, Bild (volle Größe auf eigener Seite) und Ton
                Assert.True(m_Phone.Tap("Baustelle.AlmeNo"));
                Assert.True(Zeigt("row 2: Nur Text"), Screen);
                Assert.Contains("row 1: Traufe undicht", Screen);
                // canvas 1 is the picture of the first row; tapping it opens the picture at full
                // size on its own page.
                Assert.True(m_Phone.Tap("canvas 1"));
                Assert.IsType<PageGrafikFromBase64>(m_Phone.Page);
                Assert.Equal((64, 48), Groesse(AngezeigtesBild()));
                m_Phone.Back();
                Assert.True(m_Phone.Tap("img:icon"));
                Assert.True(Zeigt("Wiedergabe läuft"), Screen);
                // The sound of the entry is written to the temporary playback file, which must
                // hold the decoded WAV.
                Assert.Equal(Wav(3), File.ReadAllBytes(CSoundRecording.GetTempFileForPlayback("m4a")));
                m_Phone.Back();
                // Two Backs close the playback page and then the documentation view.
                m_Phone.Back();
                // Scan: zwei Seiten mit Seitennummer
                Assert.True(m_Phone.Tap("Lieferschein.OblaBex"));
                Assert.True(Zeigt("Seite 1 / 2"), Screen);
                Assert.IsType<PageOblaBexView>(m_Phone.Page);
                // Scan pages keep their sizes and their order: 30x60 first, then 60x30.
                Assert.Equal((30, 60), Groesse(AngezeigtesBild()));
                Assert.True(m_Phone.Tap("img:rechts.png"));
                Assert.Contains("Seite 2 / 2", Screen);
                Assert.Equal((60, 30), Groesse(AngezeigtesBild()));
                m_Phone.Back();
                // eine Art, die die App nicht öffnen kann: ihre eigene Meldung
                Assert.True(m_Phone.Tap("Notiz.xyz"));
                Assert.True(Zeigt("-- Alert: Datei kann nicht geöffnet werden. / Notiz.xyz --"), Screen);
                Assert.True(m_Phone.Answer("OK"));
                // Bild mit Zoom
                Assert.True(m_Phone.Tap("Foto.png"));
                Assert.Equal((40, 30), Groesse(AngezeigtesBild()));
                Assert.True(m_Phone.Tap("img:zoom_in.png"));
                // One zoom-in step sets m_CurrentZoom to 2.
                Assert.Equal(2, Finde<ImageWithZoom>(m_Phone.Page).m_CurrentZoom);
            }
            finally
            {
                // Stops the server and restores the saved connection fields even when an assert
                // has failed.
                Server.Stop();
                (Zd.m_VerbindungsTyp, Zd.m_Url1, Zd.m_Url2, Zd.m_Login, Zd.m_Password) = Vorher;
            }
        }
    }
}
