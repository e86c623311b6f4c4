/*
 * Tests for the ObbeNex library: compact XML string forms and arithmetic of the date, time and
 * time span types, the formula evaluator, number formatting, the keyed lock manager, parsing of
 * XML number elements, table cell padding, saving and loading documents with file locks, and
 * trimming of the trace file. Tests that write files wrap their work in a TempDataFolder, so
 * documents land under its AppData/Dokumente subfolder and traces in a fresh directory. No state
 * is shared between test classes except that process-wide environment variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ObbeNex;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.Tabelle;
using ObbeNex.XMLHelper;
using Xunit;

namespace VelviRex.Tests
{
    /// <summary>
    /// Sets VELVIREX_DATA to a fresh temp folder; Dispose restores the old value and deletes the folder.
    /// </summary>
    sealed class TempDataFolder : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the previous value
        /// before the constructor overwrites it; it may be null, and Dispose then removes the
        /// variable again.
        /// </summary>
        readonly string m_Alt = Environment.GetEnvironmentVariable("VELVIREX_DATA");
        /// <summary>
        /// The "N" format gives a GUID without hyphens, so every instance gets its own directory;
        /// FullName makes the path absolute.
        /// </summary>
        public readonly string Pfad = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "velvirex-test-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// The environment variable is process-wide, so any code that reads it while this object
        /// lives sees the temp folder.
        /// </summary>
        public TempDataFolder() { Environment.SetEnvironmentVariable("VELVIREX_DATA", Pfad); }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("VELVIREX_DATA", m_Alt);
            // Recursive delete also removes everything the tested code wrote inside the folder.
            Directory.Delete(Pfad, true);
        }
    }

    public class ObbeNexDatumZeitTests
    {
        // Datum in seiner XML-Form lesen, Tage addieren (Monats-, Jahres- und Schaltjahresgrenzen), wieder schreiben.
        [Theory]
        [InlineData("20240228", 2, "20240301")]
        [InlineData("20231231", 1, "20240101")]
        [InlineData("20230301", -1, "20230228")]
        [InlineData("20240229", 365, "20250228")]
        public void Datum_AddiertTageUeberGrenzen_XmlFormRundreise(string Start, int Tage, string Erwartet)
        {
            // Constructor arguments are day, month, year, as the (29, 2, 2024) call below shows;
            // the start value is immediately replaced by the parsed string.
            var Datum = new T_Datum(1, 1, 2000);
            Assert.True(CSuccessResult.Success(Datum.InitFromXMLString(Start)));
            // Checks that parsing and writing the yyyyMMdd form round-trips before any arithmetic;
            // e.g. 20240229 + 365 lands on 20250228 because 2025 has no 29 February.
            Assert.Equal(Start, Datum.GetXMLString());
            Datum.Add(Tage);
            Assert.Equal(Erwartet, Datum.GetXMLString());
        }

        [Fact]
        public void Datum_Wochentag_Kalenderwoche_Zeit_Zeitspanne()
        {
            var Sonntag = new T_Datum(3, 3, 2024);
            // 3 March 2024 is a Sunday, and the expected 0 shows that Sunday maps to 0.
            Assert.Equal(0, Sonntag.GetWochenTag());
            // Steps back to Monday 26 February; ToString writes dd.MM.yyyy.
            Sonntag.DecrementUntilMonday();
            Assert.Equal("26.02.2024", Sonntag.ToString());
            // The date is now in February 2024, a leap year, hence 29 days.
            Assert.Equal(29, Sonntag.GetAnzahlTageMonat());
            // 1 January 2021 is a Friday, so under ISO numbering it belongs to week 53 of 2020.
            Assert.Equal(53, new T_Datum(1, 1, 2021).GetKalenderwoche());
            // Compare returns a positive value when this date is the later one.
            Assert.True(new T_Datum(1, 3, 2024).Compare(new T_Datum(29, 2, 2024)) > 0);

            // Ungültige gespeicherte Formen werden abgewiesen und lassen den Wert unverändert.
            Assert.False(CSuccessResult.Success(Sonntag.InitFromXMLString("20230229")));
            // 2023 is not a leap year, so "20230229" is rejected and the Monday set by
            // DecrementUntilMonday remains.
            Assert.Equal("20240226", Sonntag.GetXMLString());

            var Zeit = new T_Zeit();
            Assert.True(CSuccessResult.Success(Zeit.InitFromXMLString("093005")));
            Assert.Equal((9, 30, 5), (Zeit.Stunde, Zeit.Minute, Zeit.Sekunde));
            Assert.Equal("093005", Zeit.GetXMLString());
            // Hour 24 is out of range for a time of day.
            Assert.False(CSuccessResult.Success(Zeit.InitFromXMLString("240000")));
            Assert.True(Zeit.Compare(new T_Zeit(9, 30, 6)) < 0);

            var Spanne = new T_ZeitSpanne();
            // A time span's hours are not limited to two digits: "1250309" splits as 125 h, 03
            // min, 09 s, the last four digits always being minutes and seconds.
            Assert.True(CSuccessResult.Success(Spanne.InitFromXMLString("1250309")));
            Assert.Equal((125, 3, 9), (Spanne.Stunden, Spanne.Minuten, Spanne.Sekunden));
            Assert.Equal("1250309", Spanne.GetXMLString());
            Spanne = new T_ZeitSpanne(1, 59, 30);
            // 1:59:30 has its 30 seconds rounded up to a whole minute, which carries into the hour
            // and gives 2:00:00, written with two hour digits.
            Spanne.RundeSekundenAufGanzeMinuten();
            Assert.Equal("020000", Spanne.GetXMLString());
        }
    }

    public class ObbeNexFormelTests
    {
        // Fehler == null: gültige Formel mit diesem Wert; sonst liefert sie 0 und die Meldung beginnt mit Fehler.
        [Theory]
        [InlineData("2+3*4^2", 50.0, null)]
        [InlineData("2^3^2 - -2^2", 516.0, null)]
        [InlineData("2(3+1) + 3x4 + 10:4", 22.5, null)]
        [InlineData("1,5 + 2h30 + 3² + 2³", 21.0, null)]
        [InlineData("sin 30° + sqrt(16) + abs(-3) + ln(e) + log(1000)", 11.5, null)]
        [InlineData("max(2.5,4) + min(2.5,4) + 2*pi ; Kommentar", 12.783185307, null)]
        // in den Argumenten von max/min trennt das Komma die Argumente
        [InlineData("max(2,4) + min(2,4)", 6.0, null)]
        // so baut DalbeBex (CWindsogBerechnung) die Auflast-Formel:
        [InlineData("0,9 * cos(30°) * 45,00  * 9,81  / 1000,0", 0.344076223, null)]
        [InlineData("Aufrunden(2.3) * 10 + Aufrunden(2.0005)", 32.0, null)]
        [InlineData("Abrunden(-2.3) * 10 + Abrunden(2.99995)", -27.0, null)]
        [InlineData("Runden(2.5) * 10 + Runden(-2.5)", 27.0, null)]
        [InlineData("2+*3", 0.0, "Zahl erwartet")]
        [InlineData("1/0", 0.0, "Division durch Null")]
        [InlineData("(2", 0.0, ") erwartet")]
        [InlineData("2)", 0.0, "schließende Klammer ohne öffnende")]
        [InlineData("laenge+1", 0.0, "Undefinierter Name")]
        [InlineData("2 3", 0.0, "+ oder - erwartet")]
        [InlineData("max(1+2,3)", 0.0, ", erwartet")]
        public void Formel_Operatoren_Funktionen_Rundung_Fehler(string Formel, double Erwartet, string Fehler)
        {
            // The out overload reports success and the message; worked values: "2^3^2 - -2^2" =
            // 2^9 − (−4) = 516, so ^ is right-associative and binds tighter than unary minus;
            // "2(3+1) + 3x4 + 10:4" = 8 + 12 + 2.5, so juxtaposition and x multiply and : divides;
            // "2h30" is 2.5 and "1,5" is 1.5.
            bool Ok = CCommon.strtodFormel(Formel, out double Wert, out string Meldung);
            Assert.Equal(Fehler == null, Ok);
            // The single-argument overload returns 0 on error. Rounding cases: Aufrunden(2.3) = 3
            // but Aufrunden(2.0005) = 2; Abrunden(-2.3) = −3 but Abrunden(2.99995) = 3; Runden
            // rounds halves away from zero, 2.5 → 3 and −2.5 → −3.
            Assert.Equal(Erwartet, CCommon.strtodFormel(Formel), 9);
            if (Fehler == null)
                Assert.Equal(Erwartet, Wert, 9);
            else
                Assert.StartsWith(Fehler + ":", Meldung);
        }
    }

    public class ObbeNexZahlTextTests
    {
        // Nur Nachkommanullen fallen weg, Tausenderpunkte bleiben stehen.
        [Theory]
        [InlineData(1000.0, 0, "1.000")]
        [InlineData(1234.5, 3, "1.234,5")]
        public void Zahl_OhneNullenAmEnde(double Wert, int Nachkommastellen, string Erwartet)
        {
            // German grouping and decimal comma: 1234.5 with 3 places trims its trailing zeros to
            // "1.234,5", while the zeros of 1000 belong to the integer part and stay.
            Assert.Equal(Erwartet, CCommon.FormatLocale_OhneNullenAmEnde(Wert, Nachkommastellen));
        }
    }

    public class ObbeNexSperreTests
    {
        // Wird ein Schlüssel freigegeben, während ein zweiter Halter auf ihn wartet, bekommt ihn nur dieser; ein dritter
        // findet ihn belegt.
        [Fact]
        public void Sperre_FreigabeMitWartendem_NurEinHalter()
        {
            var Verwaltung = new CLockVerwaltungBase("gesperrt");
            // The first caller gets the free key at once.
            Assert.True(Verwaltung.TryAquireLock("K"));
            var Gestartet = new ManualResetEventSlim();
            // Setting the event before the call lets the main thread know the task is running; the
            // 20 ms pause then gives it time to enter TryAquireLock before the release.
            var Wartender = Task.Run(() => { Gestartet.Set(); return Verwaltung.TryAquireLock("K"); });
            Gestartet.Wait();
            Thread.Sleep(20);
            Verwaltung.ReleaseLock("K");
            // Result blocks until the waiting call returns; true means the released key was handed
            // to the waiter.
            Assert.True(Wartender.Result);
            // The waiter now holds the key, so a third attempt fails, and the message is the key
            // followed by the text given to the constructor.
            Assert.False(Verwaltung.TryAquireLock("K", out var Meldung));
            Assert.Equal("K gesperrt", Meldung);
        }
    }

    public class ObbeNexXmlTabelleTests
    {
        // Ein Zahlenelement, dessen Text keine Zahl seines Typs ist, lässt das Lesen scheitern.
        [Fact]
        public void Zahlenelement_MitFalschemText_LesenScheitert()
        {
            // Each element type is named "W" so the same XML fits all of them; "1x" is neither a
            // number nor an enum member name.
            var Elemente = new XmlElementDataValue[] { new XmlElementDataValueDouble("W"), new XmlElementDataValueInteger("W"),
                new XmlElementDataValueLong("W"), new XmlElementDataValueUnsignedInteger("W"), new XmlElementDataValueEnum<T_TableTextAusrichtung>("W") };
            foreach (var Element in Elemente)
                Assert.False(CSuccessResult.Success(Element.ReadFrom(1, XElement.Parse("<W>1x</W>"))), Element.GetType().Name);
        }

        // Auf die Spaltenbreite aufgefüllt steht links ausgerichteter Text links, rechts ausgerichteter rechts.
        [Theory]
        [InlineData(T_TableTextAusrichtung.Links, "ab   ")]
        [InlineData(T_TableTextAusrichtung.Rechts, "   ab")]
        public void Tabellenzelle_MitLeerzeichenAusgerichtet(T_TableTextAusrichtung Ausrichtung, string Erwartet)
        {
            // "ab" in a width of 5 gets three padding spaces on the side opposite its alignment.
            Assert.Equal(Erwartet, new CTabelleItem("ab") { m_Ausrichtung = Ausrichtung }.MitLeerzeichenAusrichten(5));
        }
    }

    public class ObbeNexDokumentTests
    {
        /// <summary>
        /// A minimal document with four stored elements and no view or assistant, enough to drive
        /// saving and opening.
        /// </summary>
        class CTestDokument : CDocument
        {
            public bool m_bSchreibfehler;
            public XmlElementDataValueString m_Name = new XmlElementDataValueString("Name");
            public XmlElementDataValueDouble m_Wert = new XmlElementDataValueDouble("Wert");
            public XmlElementDataValueDatum m_Datum = new XmlElementDataValueDatum("Datum");
            public XmlElementDataValueZeit m_Zeit = new XmlElementDataValueZeit("Zeit");

            public override string GetProjektTitle() => "Test";
            /// <summary>
            /// Files go to AppData/Dokumente inside the data folder, as the path checked after
            /// saving shows.
            /// </summary>
            public override string GetProjektFilesBasePath() => "Dokumente";
            public override string GetProjektFilesExtension() => ".xml";
            public override CView CreateView() => null;
            protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent() => null;

            /// <summary>
            /// Used for both load and save to register the elements; when the flag is set, the save
            /// throws before anything is registered.
            /// </summary>
            protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
            {
                if (bSave && m_bSchreibfehler)
                    throw new IOException("Schreibfehler");
                AddXmlElement(m_Name);
                AddXmlElement(m_Wert);
                AddXmlElement(m_Datum);
                AddXmlElement(m_Zeit);
            }
        }

        [Fact]
        public void Dokument_SpeichernLaden_MitSperre()
        {
            using (var Data = new TempDataFolder())
            {
                var Doc = new CTestDokument();
                Doc.m_Name.Value = "Erster Stand";
                // Marks the document modified; after a successful save IsModified must be false
                // again.
                Doc.SetModified();
                Assert.True(CSuccessResult.Success(Doc.OnSaveDocumentNow("Haus.xml")));
                // Zweites Speichern ersetzt die vorhandene Datei über die temporäre Datei.
                Doc.m_Name.Value = "Haus Müller <1>";
                Doc.m_Wert.Value = 1234.5;
                Doc.m_Datum.Value = new T_Datum(29, 2, 2024);
                Doc.m_Zeit.Value = new T_Zeit(7, 5, 9);
                Assert.True(CSuccessResult.Success(Doc.OnSaveDocumentNow("Haus.xml")));
                Assert.False(Doc.IsModified());
                var Ordner = Path.Combine(Data.Pfad, "AppData", "Dokumente");
                // Exactly one file remains, so saving over an existing file leaves no temporary or
                // extra file behind.
                Assert.Equal(new[] { "Haus.xml" }, Directory.GetFiles(Ordner).Select(Path.GetFileName));

                var Geladen = new CTestDokument();
                Assert.True(CSuccessResult.Success(Geladen.OnOpenDocumentNow("Haus.xml")));
                Assert.Equal("Haus Müller <1>", Geladen.m_Name.Value);
                Assert.Equal(1234.5, Geladen.m_Wert.Value);
                Assert.Equal("20240229", Geladen.m_Datum.Value.GetXMLString());
                Assert.Equal("070509", Geladen.m_Zeit.Value.GetXMLString());

                // Solange die Datei gesperrt ist (anderswo geöffnet), schlägt das Öffnen fehl; danach gelingt es wieder.
                var LockFileTyp = typeof(CDocument).Assembly.GetType("ObbeNex.DocView.CLockFile", true);
                // The lock type is reached through reflection and built with the document name;
                // while it is alive, opening that name fails with the "already open" message.
                using (var Sperre = (IDisposable)Activator.CreateInstance(LockFileTyp, "Haus.xml"))
                {
                    var Res = new CTestDokument().OnOpenDocumentNow("Haus.xml");
                    Assert.False(CSuccessResult.Success(Res));
                    Assert.Equal("Haus.xml gesperrt da bereits geöffnet", Res.Fehlermeldung);
                }
                Assert.True(CSuccessResult.Success(new CTestDokument().OnOpenDocumentNow("Haus.xml")));
                // Opening a name with no file behind it fails.
                Assert.False(CSuccessResult.Success(new CTestDokument().OnOpenDocumentNow("Fehlt.xml")));
            }
        }

        // Ein Fehler beim Schreiben meldet das Speichern als fehlgeschlagen, und die Datei behält den alten Stand;
        // eine leere Dokumentdatei öffnet sich ohne Daten.
        [Fact]
        public void Dokument_Schreibfehler_BehaeltAltenStand_LeereDateiOeffnetSich()
        {
            using (var Data = new TempDataFolder())
            {
                var Doc = new CTestDokument();
                Doc.m_Name.Value = "Alt";
                Assert.True(CSuccessResult.Success(Doc.OnSaveDocumentNow("Haus.xml")));
                Doc.m_Name.Value = "Neu";
                Doc.m_bSchreibfehler = true;
                // The exception from UpdateComponentsForLoadOrSave turns into a failed result
                // instead of escaping the save.
                Assert.False(CSuccessResult.Success(Doc.OnSaveDocumentNow("Haus.xml")));
                var Geladen = new CTestDokument();
                Assert.True(CSuccessResult.Success(Geladen.OnOpenDocumentNow("Haus.xml")));
                Assert.Equal("Alt", Geladen.m_Name.Value);

                // A zero-byte document file opens successfully and leaves the fields at their
                // defaults.
                File.WriteAllBytes(Path.Combine(Data.Pfad, "AppData", "Dokumente", "Leer.xml"), new byte[0]);
                Assert.True(CSuccessResult.Success(new CTestDokument().OnOpenDocumentNow("Leer.xml")));
            }
        }
    }

    public class ObbeNexTraceTests
    {
        class CTestTrace : CTraceFileBase
        {
            /// <summary>
            /// The trace writes to "Trace.txt" in the temp data folder, and GetUseTraceFile keeps
            /// tracing switched on.
            /// </summary>
            public CTestTrace() : base("Trace.txt") { }
            protected override bool GetUseTraceFile() => true;
            protected override void SetUseTraceFile(bool value) { }
        }

        // Ab mehr als 65536 Zeichen wird die Datei auf die letzten ganzen Zeilen der letzten 1024 Zeichen gekürzt.
        [Fact]
        public void Trace_WirdAufLetzteZeilenGekuerzt()
        {
            using (new TempDataFolder())
            {
                var Trace = new CTestTrace();
                // Each line is padded to 99 characters, and WriteLine adds '\n', so every line
                // takes exactly 100 characters.
                Func<int, string> Zeile = i => ("Zeile " + i.ToString("000")).PadRight(99, '.');
                for (int i = 1; i <= 700; i++)
                    Trace.WriteLine(Zeile(i));

                // Vor Zeile 657 standen 656 Zeilen zu je 100 Zeichen (65600) in der Datei: es bleiben 647..656.
                var Erwartet = new StringBuilder();
                for (int i = 647; i <= 700; i++)
                    Erwartet.Append(Zeile(i)).Append('\n');
                Assert.Equal(Erwartet.ToString(), Trace.ReadContent());
            }
        }
    }
}
