/*
 * Drives the app end to end through a simulated phone against a local web server that serves a
 * temporary folder. The constructor saves the shared credentials, fills the server folder with a
 * user file, one element library and one PDF, and starts the server and then the phone. Dispose
 * undoes this in reverse order. The two helpers walk the credentials wizard and the
 * "Aktualisieren" menu exactly as a user would. Every test that updates data runs the wizard
 * first, so the app points at this server.
 */
using System;
using System.IO;
using AndroidHost;
using VelviRex.Droid;
using WebServer;
using WebServerBase.Assistenten;
using WebServerBase.Zugangsdaten;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VelviRex.Tests
{
    /// <summary>
    /// Die App gegen den Stand-in-Server auf 127.0.0.1, vom Start an über das Telefon bedient: Zugangsdaten-Assistent,
    /// Menü "Aktualisieren" (Zugangsrechte, Elementbibliotheken, sonstige Dateien) und eine sonstige Datei öffnen.
    /// </summary>
    public class DatenaktualisierungAppTests : IDisposable
    {
        /// <summary>
        /// Server-side user file: user "max" with password "geheim" and MainZugang 1 for Material
        /// and Dokument. These are the values the update test expects to find as stored permissions
        /// afterwards.
        /// </summary>
        const string Benutzer = "<Benutzer><User Name=\"max\" Pwd=\"geheim\"><Zugang><Material><MainZugang>1</MainZugang></Material>"
            + "<Dokument><MainZugang>1</MainZugang></Dokument></Zugang></User></Benutzer>";

        readonly TempDataFolder m_Daten = new TempDataFolder();
        readonly CStandInWebServer m_Server = new CStandInWebServer();
        readonly string m_ServerOrdner;
        /// <summary>
        /// Credentials of the process-wide CZugangsdaten.Current, captured here because the tests
        /// and the wizard overwrite them. Dispose writes them back, so later tests in the same
        /// process do not inherit them.
        /// </summary>
        readonly (T_VerbindungsTyp, string, string, string, string) m_Vorher;
        readonly Phone m_Phone;

        public DatenaktualisierungAppTests()
        {
            var Zd = CZugangsdaten.Current;
            m_Vorher = (Zd.m_VerbindungsTyp, Zd.m_Url1, Zd.m_Url2, Zd.m_Login, Zd.m_Password);
            m_ServerOrdner = Path.Combine(m_Daten.Pfad, "Server");
            Directory.CreateDirectory(Path.Combine(m_ServerOrdner, "Elemente"));
            Directory.CreateDirectory(Path.Combine(m_ServerOrdner, "Dokumente"));
            File.WriteAllText(Path.Combine(m_ServerOrdner, CStandInWebServer.BenutzerDatei), Benutzer);
            File.WriteAllText(Path.Combine(m_ServerOrdner, "Elemente", "Windsog.XELEM"), "<Server/>");
            File.WriteAllText(Path.Combine(m_ServerOrdner, "Dokumente", "Plan.pdf"), "%PDF-1.4\n");
            // Tests never assume a port; they reach the server only through m_Server.BaseUrl.
            m_Server.Start(m_ServerOrdner, 0);
            // This is the same call the restart test uses to simulate a new process, so every test
            // begins like a fresh app launch.
            AppStartTests.NeuerProzess<CInfoUeberDatenstand>();
            // The phone is rooted in the temp folder, so app files land under its AppData
            // subfolder, as Lokal and the cache path in SonstigeDateien show.
            m_Phone = new Phone(m_Daten.Pfad);
            m_Phone.Start();
        }

        public void Dispose()
        {
            // Phone and server are stopped before the credentials are restored, and the folder
            // both of them use is deleted last.
            m_Phone.Stop();
            m_Server.Stop();
            var Zd = CZugangsdaten.Current;
            (Zd.m_VerbindungsTyp, Zd.m_Url1, Zd.m_Url2, Zd.m_Login, Zd.m_Password) = m_Vorher;
            m_Daten.Dispose();
        }

        /// <summary>
        /// Example: Lokal("Windsog.XELEM") gives &lt;temp&gt;/AppData/Elemente/Windsog.XELEM, the
        /// local copy of a downloaded element library.
        /// </summary>
        string Lokal(string Name) => Path.Combine(m_Daten.Pfad, "AppData", "Elemente", Name);

        /// <summary>
        /// Returns null for a missing key, which lets a test assert that nothing has been persisted
        /// yet.
        /// </summary>
        static string Gespeichert(string Key) => Application.Current.Properties.TryGetValue(Key, out var Wert) ? (string)Wert : null;

        /// <summary>Der Assistent von der Startseite aus; true, wenn der Verbindungstest gelang.</summary>
        bool Zugangsdaten(string Passwort)
        {
            // Die Handler der App laufen wie am Telefon im Kontext der Hauptschleife, nicht in dem des Test-Runners
            // (der sonst am Ende auf noch laufende async-void-Handler wartet).
            AndroidHostRuntime.EnterMainThread();
            // Wizard order: choose type "MF WebServer", next; field 1 login, field 2 password,
            // next; field 1 server URL, next to start the connection test.
            Assert.True(m_Phone.Tap("Zugangsdaten"));
            Assert.True(m_Phone.Tap("MF WebServer"));
            Assert.True(m_Phone.Tap("img:rechts.png"));
            Assert.True(m_Phone.Type(1, "max"));
            Assert.True(m_Phone.Type(2, Passwort));
            Assert.True(m_Phone.Tap("img:rechts.png"));
            Assert.True(m_Phone.Type(1, m_Server.BaseUrl));
            Assert.True(m_Phone.Tap("img:rechts.png"));
            Assert.Contains("Verbindungstest", m_Phone.Screen());
            string Screen = null;
            // Screen is assigned inside the lambda so that a timeout reports the last screen seen;
            // the wait ends on either outcome.
            Assert.True(m_Phone.WaitFor(() => (Screen = m_Phone.Screen()).Contains("beendet.") || Screen.Contains("fehlgeschlagen.")), Screen);
            Assert.True(m_Phone.Tap("img:rechts.png"));
            // Only the text "erfolgreich beendet." counts as success; any other ending returns
            // false.
            return Screen.Contains("erfolgreich beendet.");
        }

        /// <summary>
        /// Menü "Aktualisieren" der Startseite, bis die Seite der Aktualisierung sich wieder schließt; gibt den Dialog
        /// davor zurück.
        /// </summary>
        string Aktualisieren()
        {
            Assert.True(m_Phone.Tap("img:menu.png"));
            Assert.True(m_Phone.Tap("Aktualisieren"));
            // The confirmation dialog is captured before confirming, because it shows the "Letzte
            // Aktualisierung" value that the date-state test checks.
            var Dialog = m_Phone.Screen();
            Assert.Contains("Letzte Aktualisierung", Dialog);
            Assert.True(m_Phone.Tap("Aktualisieren"));
            Assert.IsType<CAssistentMainPage_Aktualisierung>(m_Phone.Page);
            string Screen = null;
            // The update counts as finished once the start page is back and no "Bitte warten"
            // remains.
            Assert.True(m_Phone.WaitFor(() => (Screen = m_Phone.Screen()).Contains("== PageStart ==") && !Screen.Contains("Bitte warten")), Screen);
            return Dialog;
        }

        void AlteZugangsdaten()
        {
            var Zd = CZugangsdaten.Current;
            (Zd.m_VerbindungsTyp, Zd.m_Url1, Zd.m_Url2, Zd.m_Login, Zd.m_Password) = (T_VerbindungsTyp.WebServer, "http://127.0.0.1:9/", "", "alt", "altpw");
            Zd.SaveNow();
        }

        [Fact]
        public void Zugangsdaten_FalschesPasswort_BehaeltAlteWerte()
        {
            AlteZugangsdaten();
            Assert.False(Zugangsdaten("falsch"));
            // A failed connection test makes the wizard refuse to save; OK dismisses that message.
            Assert.Contains("Ein erfolgreicher Verbindungstest ist notwendig", m_Phone.Screen());
            Assert.True(m_Phone.Answer("OK"));
            var Zd = CZugangsdaten.Current;
            // Both the in-memory and the persisted values must still be the old ones.
            Assert.Equal(("http://127.0.0.1:9/", "alt", "altpw"), (Zd.m_Url1, Zd.m_Login, Zd.m_Password));
            Assert.Equal(("http://127.0.0.1:9/", "alt", "altpw"), (Gespeichert("ZgnData.U1"), Gespeichert("ZgnData.Usr"), Gespeichert("ZgnData.Pwd")));
        }

        [Fact]
        public void Zugangsdaten_RichtigesPasswort_Speichert()
        {
            AlteZugangsdaten();
            Assert.True(Zugangsdaten("geheim"));
            Assert.Contains("== PageStart ==", m_Phone.Screen());
            var Zd = CZugangsdaten.Current;
            // After a successful test the wizard input replaces both copies; Url2 is not checked.
            Assert.Equal((T_VerbindungsTyp.WebServer, m_Server.BaseUrl, "max", "geheim"), (Zd.m_VerbindungsTyp, Zd.m_Url1, Zd.m_Login, Zd.m_Password));
            Assert.Equal((m_Server.BaseUrl, "max", "geheim"), (Gespeichert("ZgnData.U1"), Gespeichert("ZgnData.Usr"), Gespeichert("ZgnData.Pwd")));
        }

        [Fact]
        public void Aktualisieren_BringtZugangsrechteUndGeaenderteDatei()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Lokal("Windsog.XELEM")));
            // The local copy has different content and an old write time, so the update must
            // replace it with the server version.
            File.WriteAllText(Lokal("Windsog.XELEM"), "<Alt/>");
            File.SetLastWriteTime(Lokal("Windsog.XELEM"), new DateTime(2020, 1, 1));
            // Drain.XELEM exists only on the server and therefore has to be newly downloaded.
            File.WriteAllText(Path.Combine(m_ServerOrdner, "Elemente", "Drain.XELEM"), "<Drain/>");
            Assert.True(Zugangsdaten("geheim"));
            // No permissions are stored before the first update.
            Assert.Null(Gespeichert("Permission.MaterialMainZugang"));

            Aktualisieren();
            Assert.Equal(("1", "1", "1"), (Gespeichert("Permission.DatenVonWebServer"), Gespeichert("Permission.MaterialMainZugang"), Gespeichert("Permission.DokumentMainZugang")));
            Assert.Equal("<Server/>", File.ReadAllText(Lokal("Windsog.XELEM")));
            Assert.Equal("<Drain/>", File.ReadAllText(Lokal("Drain.XELEM")));
        }

        [Fact]
        public void Aktualisieren_ZweiterLaufOhneAenderung_LaedtNichts()
        {
            Assert.True(Zugangsdaten("geheim"));
            Aktualisieren();
            var Zeit = File.GetLastWriteTimeUtc(Lokal("Windsog.XELEM"));

            Aktualisieren();
            // An unchanged server file is not downloaded again, so its write time stays the same.
            Assert.Equal(Zeit, File.GetLastWriteTimeUtc(Lokal("Windsog.XELEM")));
            // Elemente holds exactly one file because the server offers only Windsog.XELEM in this
            // test.
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(Lokal("Windsog.XELEM"))));
        }

        [Fact]
        public void SonstigeDateien_OeffnetDateiVomServer()
        {
            Assert.True(Zugangsdaten("geheim"));
            Aktualisieren();
            Assert.True(m_Phone.Tap("Sonstige Dateien"));
            Assert.True(m_Phone.Tap("Plan.pdf"));
            // An opened document is cached under FileCache/Dok, and its content must match the
            // server file byte for byte.
            var Cache = Path.Combine(m_Daten.Pfad, "AppData", "FileCache", "Dok", "Plan.pdf");
            Assert.True(m_Phone.WaitFor(() => m_Phone.Screen().Contains("== PageShowImagesRenderedFromPDF ==")), m_Phone.Screen());
            Assert.Equal("%PDF-1.4\n", File.ReadAllText(Cache));
        }

        [Fact]
        public void Aktualisieren_DatenstandBleibtNachNeustart_FehlschlagAendertIhnNicht()
        {
            Assert.True(Zugangsdaten("geheim"));
            Assert.DoesNotContain("Stand:", m_Phone.Screen());
            // With no earlier update, the dialog shows "n.v.".
            Assert.Contains("Letzte Aktualisierung: n.v.", Aktualisieren());
            var Heute = DateTime.Now.ToString("dd.MM.yyyy");
            // Afterwards the start page shows today's date in dd.MM.yyyy format, and so does the
            // next dialog.
            Assert.Contains("Stand: " + Heute, m_Phone.Screen());
            Assert.Contains("Letzte Aktualisierung: " + Heute, Aktualisieren());

            m_Phone.Stop();
            // Simulated restart: the date state must survive a new process.
            AppStartTests.NeuerProzess<CInfoUeberDatenstand>();
            m_Phone.Start();
            Assert.Contains("Stand: " + Heute, m_Phone.Screen());
            // ein früherer Stand, dann schlägt die Aktualisierung fehl (Server aus): der Stand bleibt
            CInfoUeberDatenstand.Current.m_Elemente.m_LastSuccessfulTryZeitstempel.m_DateTime = new DateTime(2026, 1, 2, 3, 4, 0);
            // With the server stopped, the next update can only fail.
            m_Server.Stop();
            Assert.True(m_Phone.Tap("img:menu.png"));
            Assert.True(m_Phone.Tap("Aktualisieren"));
            // The dialog shows the timestamp that was just set, formatted as dd.MM.yyyy HH:mm.
            Assert.Contains("Letzte Aktualisierung: 02.01.2026 03:04", m_Phone.Screen());
            Assert.True(m_Phone.Tap("Aktualisieren"));
            Assert.True(m_Phone.WaitFor(() => m_Phone.Screen().Contains("Verbindung zum Server fehlgeschlagen.")), m_Phone.Screen());
            Assert.True(m_Phone.Tap("img:links.png"));
            // The back arrow leaves the error page, and the start page still shows the earlier
            // timestamp rather than today's.
            Assert.Contains("Stand: 02.01.2026 03:04", m_Phone.Screen());
        }
    }
}
