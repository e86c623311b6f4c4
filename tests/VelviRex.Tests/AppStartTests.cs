using System;
using System.Reflection;
using AndroidHost;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Pages;
using Xunit;

namespace VelviRex.Tests
{
    /// <summary>
    /// The app started from its Android head on the phone stand-in, driven by taps as a user would.
    /// </summary>
    public class AppStartTests : IDisposable
    {
        readonly TempDataFolder m_Daten = new TempDataFolder();
        readonly Phone m_Phone;

        /// <summary>
        /// Each xUnit test runs in a new instance, so every test starts with an empty data folder.
        /// </summary>
        public AppStartTests()
        {
            m_Phone = new Phone(m_Daten.Pfad);
            m_Phone.Start();
        }

        public void Dispose()
        {
            // Stops the phone first, while its data folder still exists.
            m_Phone.Stop();
            m_Daten.Dispose();
        }

        /// <summary>What a restarted process does not keep: settings of type T, loaded once per process (its lazy Current).</summary>
        internal static void NeuerProzess<T>()
        {
            // Swaps in a new Lazy that calls the private static CreateCurrent, so the next read of
            // Current loads the settings again.
            var Create = typeof(T).GetMethod("CreateCurrent", BindingFlags.NonPublic | BindingFlags.Static);
            typeof(T).GetField("_Current", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new Lazy<T>(() => (T)Create.Invoke(null, null)));
        }

        [Fact]
        public void Startseite_ZeigtKachelnUndMenue()
        {
            var Screen = m_Phone.Screen();
            Assert.Contains("== PageStart ==", Screen);
            Assert.Contains("[Konfiguration]", Screen);
            Assert.Contains("[Programminformation]", Screen);
            Assert.True(m_Phone.Tap("img:menu.png"));
            Assert.Contains("[Info]", m_Phone.Screen());
            Assert.True(m_Phone.Tap("Info"));
            Assert.Contains("== PageProgrammInformation ==", m_Phone.Screen());
        }

        [Fact]
        public void Programminformation_NameVersion_ZweiTapsSchaltenTrace()
        {
            bool Vorher = CTraceFile.Current.UseTraceFile;
            Assert.True(m_Phone.Tap("Programminformation"));
            var Screen = m_Phone.Screen();
            Assert.True(Screen.Contains("VelviRex 1.0"), Screen);
            Assert.Contains("[Datenschutz]", Screen);

            // A single tap leaves the trace setting unchanged; only the second tap toggles it.
            Assert.True(m_Phone.Tap("VelviRex 1.0"));
            Assert.Equal(Vorher, CTraceFile.Current.UseTraceFile);
            Assert.True(m_Phone.Tap("VelviRex 1.0"));
            Assert.NotEqual(Vorher, CTraceFile.Current.UseTraceFile);
            Assert.Contains(Vorher ? "(toast) Trace ausgeschaltet" : "(toast) Trace eingeschaltet", m_Phone.Screen());

            m_Phone.Back();
            Assert.True(m_Phone.Tap("img:menu.png"));
            // The menu shows a Trace entry only while tracing is on, which after the toggle means
            // !Vorher.
            Assert.Equal(!Vorher, m_Phone.Screen().Contains("[Trace]"));
            m_Phone.Back();
            // Toggles tracing back so the shared CTraceFile.Current keeps its starting value for
            // later tests.
            Assert.True(m_Phone.Tap("Programminformation"));
            Assert.True(m_Phone.Tap("VelviRex 1.0"));
            Assert.True(m_Phone.Tap("VelviRex 1.0"));
            Assert.Equal(Vorher, CTraceFile.Current.UseTraceFile);
        }

        [Fact]
        public void Textgroesse_BleibtNachNeustartEingestellt()
        {
            Assert.True(m_Phone.Tap("Konfiguration"));
            Assert.Contains(" 100%", m_Phone.Screen());
            Assert.True(m_Phone.Tap("150% groß"));
            Assert.Contains(" 150%", m_Phone.Screen());

            // Stop, reset and Start act like a process restart, so 150% must come from the stored
            // settings.
            m_Phone.Stop();
            NeuerProzess<CProgrammKonfigurationBase>();
            m_Phone.Start();
            Assert.True(m_Phone.Tap("Konfiguration"));
            Assert.Contains(" 150%", m_Phone.Screen());
            Assert.Equal(150, CProgrammKonfigurationBase.m_ProzentFaktorAnzeigeGroesse);
        }

        class CSperrSeite : PageBaseWithProgress
        {
            /// <summary>
            /// Each page holds a document lock with its own name.
            /// </summary>
            public CSperrSeite(string Sperre) { m_strDocumentLockObject = Sperre; }
        }

        // Zurück in der App kann die untere von zwei Seiten ihre Sperre nicht wieder holen (inzwischen anderswo geöffnet):
        // die App kehrt zur Startseite zurück, und die obere Seite gibt ihre wieder geholte Sperre frei.
        [Fact]
        public void Wiederaufnahme_SperreVergeben_ZurStartseiteUndSperrenFrei()
        {
            // New GUIDs give lock names that no other test uses.
            string A = Guid.NewGuid().ToString(), B = Guid.NewGuid().ToString();
            var Start = (PageBaseWithProgress)m_Phone.Page;
            var Unten = new CSperrSeite(A);
            var Oben = new CSperrSeite(B);
            Start.StartNewPage(Unten);
            m_Phone.Settle();
            Unten.StartNewPage(Oben);
            m_Phone.Settle();
            Unten.OnSleep();
            Oben.OnSleep();
            Oben.OnResume();
            // Unten gave up A when it went to sleep, so this call can take A and keep it.
            Assert.True(CDocumentLock.Current.TryAquireLock(A));
            // Unten cannot get A back, so the app returns to the start page.
            Unten.OnResume();
            m_Phone.Settle();
            Assert.Contains("(toast) Seite kann nicht reaktiviert werden", m_Phone.Screen());
            Assert.Same(Start, m_Phone.Page);
            // B is free again only if Oben gave up the lock it took back on resume.
            Assert.True(CDocumentLock.Current.TryAquireLock(B));
            CDocumentLock.Current.ReleaseLock(A);
            CDocumentLock.Current.ReleaseLock(B);
        }
    }
}
