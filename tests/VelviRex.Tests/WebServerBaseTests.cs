/*
 * Feeds server responses through the WebServerBase download tasks. Lade places each response in a
 * temp file the task points to, then calls LadeXmlDaten, which parses the XML and checks version
 * and error parts. Theories cover the server date, the nested file list and the access rights. In
 * each case a null expectation picks the path: PruefeFehler checks the failure message, otherwise
 * the parsed values are compared.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Acr.IO;
using ObbeNex.Base;
using ObbeNex.Download;
using WebServerBase.DownloadTask;
using Xunit;

namespace VelviRex.Tests
{
    /// <summary>
    /// Antworten des Servers (MFResult) so, wie sie der Download in die temporäre Datei schreibt, durch die
    /// Aufgaben von WebServerBase lesen (LadeXmlDaten: Parsen, dann Version/Fehler prüfen).
    /// </summary>
    public class WebServerBaseAntwortTests
    {
        static CSuccessResult Lade(CDownloadTaskWebServer_XmlDoc Aufgabe, string Antwort)
        {
            // The out parameters set the task's m_TempDir and m_TempFileName, so LadeXmlDaten
            // reads exactly the file written next.
            CTempFileHelper.CreateTempFile(CDownloadTask.TempDownload_RelAppDataSubDir, "tmp", out Aufgabe.m_TempDir, out Aufgabe.m_TempFileName, out IFile Datei);
            // UTF8Encoding(false) writes no byte order mark, so the file holds only the response
            // text.
            File.WriteAllText(Datei.FullName, Antwort, new UTF8Encoding(false));
            return Aufgabe.LadeXmlDaten();
        }

        // Fehler endet mit "\n": nur der Anfang der Meldung ist festgelegt.
        static void PruefeFehler(string Fehler, CSuccessResult Res)
        {
            // For example, "Öffnen fehlgeschlagen:\n" must only prefix Res.Fehlermeldung, while
            // any other text must equal the whole message from GetFehlermeldung.
            Assert.False(CSuccessResult.Success(Res));
            if (Fehler.EndsWith("\n"))
                Assert.StartsWith(Fehler, Res.Fehlermeldung);
            else
                Assert.Equal(Fehler, CSuccessResult.GetFehlermeldung(Res));
        }

        const string Kopf = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";
        /// <summary>
        /// SR is a complete date element: DT, DM and DJ give day, month and year, X the interface
        /// version and R the success flag.
        /// </summary>
        const string SR = "<SR><DT>14</DT><DM>12</DM><DJ>2026</DJ><X>1</X><R>1</R></SR>";

        // Datum == null: die Antwort scheitert mit Fehler; sonst gelingt sie mit diesem Serverdatum.
        [Theory]
        [InlineData(Kopf + "<MFResult MainVersion=\"1\"><Version>1</Version>" + SR + "</MFResult>", "14.12.2026", 1, null)]
        // Namen ohne Rücksicht auf Groß-/Kleinschreibung, MainVersion fehlt, unbekannte Elemente zählen nicht.
        [InlineData("<mfresult><VERSION>1</VERSION><Neu>x</Neu><sr><dt>5</dt><Dm>3</Dm><dJ>2026</dJ><x>2</x><r>y</r></sr></mfresult>", "05.03.2026", 2, null)]
        [InlineData("<MFResult><SR><DT>1</DT><DM>2</DM><DJ>2027</DJ><R>J</R></SR><Fehler><Desc/></Fehler></MFResult>", "01.02.2027", 0, null)]
        // Fehler/Desc geht vor, auch wenn das Datum selbst als gelungen gemeldet wird.
        [InlineData("<MFResult><Version>1</Version><FEHLER><desc>Benutzer oder Passwort falsch</desc></FEHLER>" + SR + "</MFResult>", null, 0, "Benutzer oder Passwort falsch")]
        // Das Ergebnis-Flag R des Datums: 0 mit Text F, fehlend/leer (Vorgabe false), keine gültige Boolesche Form.
        [InlineData("<MFResult><SR><F>Datenbank nicht erreichbar</F><R>0</R></SR></MFResult>", null, 0, "Datenbank nicht erreichbar")]
        [InlineData("<MFResult><SR><DT>14</DT><R/></SR></MFResult>", null, 0, "<unbekannter Fehler>")]
        [InlineData("<MFResult><SR><DT>14</DT><R>true</R></SR></MFResult>", null, 0, "0/1/j/y/n erwartet. gefunden: true")]
        // Nur genau ein Wurzelelement MFResult.
        [InlineData("<Result>" + SR + "</Result>", null, 0, "Root-Element ist nicht MFRESULT")]
        public void ServerDatum_Antwort(string Antwort, string Datum, int Version, string Fehler)
        {
            using (new TempDataFolder())
            using (var Aufgabe = new CDownloadTaskWebServer_ServerDatum())
            {
                var Res = Lade(Aufgabe, Antwort);
                // A null Datum marks a failure case; Version is then ignored.
                if (Datum == null)
                {
                    PruefeFehler(Fehler, Res);
                    return;
                }
                Assert.True(CSuccessResult.Success(Res), CSuccessResult.GetFehlermeldung(Res));
                // The date is compared in its ToString form with zero-padded day and month, so DT
                // 5 and DM 3 appear as "05.03.".
                Assert.Equal(Datum, Aufgabe.m_XmlServerDatum.m_XmlDatumResult.m_Datum.ToString());
                // The version comes from X: X 2 gives 2, and a missing X leaves 0.
                Assert.Equal(Version, Aufgabe.m_XmlServerDatum.m_XmlDatumResult.m_XmlVersionXamarinSchnittstelle.Value);
            }
        }

        // Zweiter Eintrag der Liste; Zeit genau 14 Ziffern yyyyMMddHHmmss (Ortszeit), nur Item-Elemente.
        [Theory]
        [InlineData("<item><fname>Kunden</fname><GROESSE>77</GROESSE><zeit>20261214083000</zeit></item>", null)]
        [InlineData("<Item><FName>Kunden</FName><Zeit>202612140830</Zeit></Item>", "Zeitstempel 202612140830 hat nicht 14 Ziffern")]
        [InlineData("<Item><FName>Kunden</FName><Zeit>2026121408300X</Zeit></Item>", "Zeichenkette 2026121408300X hat ab 12 nicht 2 Ziffern")]
        [InlineData("<Item><FName>Kunden</FName><Zeit>20261314083000</Zeit></Item>", "Öffnen fehlgeschlagen:\n")]
        [InlineData("<Datei><FName>Kunden</FName></Datei>", "Liste darf nur ITEM-Elemente enthalten!")]
        public void Dateiliste_Antwort(string Eintrag, string Fehler)
        {
            using (new TempDataFolder())
            using (var Aufgabe = new CDownloadTaskWebServer_Dateiliste())
            {
                // The first Item is a directory whose child Item sits directly inside it. Eintrag
                // follows as the second top-level entry, so a good response yields two entries and
                // one subentry.
                var Res = Lade(Aufgabe, Kopf + "<MFResult MainVersion=\"1\"><Version>1</Version><Dateiliste>"
                    + "<Item><FName>Plaene</FName><Dir>1</Dir><Zeit>20261201120000</Zeit>"
                    + "<Item><FName>Dach</FName><Dir>0</Dir><Groesse>1234</Groesse><Zeit>20261130235959</Zeit></Item></Item>"
                    + Eintrag + "</Dateiliste></MFResult>");
                // Failures come from a 12-digit time, a non-digit at position 12, month 13 (an
                // opening error of which only the prefix is fixed) and a non-Item element in the
                // list.
                if (Fehler != null)
                {
                    PruefeFehler(Fehler, Res);
                    return;
                }
                Assert.True(CSuccessResult.Success(Res), CSuccessResult.GetFehlermeldung(Res));
                var Liste = Aufgabe.m_XmlDateiliste.m_XmlDateiliste.GetList();
                Assert.Equal(new[] { "Plaene", "Kunden" }, Liste.Select(i => i.m_XmlFName.Value));
                Assert.Equal((true, false), (Liste[0].m_XmlIsDirectory.Value, Liste[1].m_XmlIsDirectory.Value));
                // Zeit is read as yyyyMMddHHmmss, and the lowercase GROESSE still counts because
                // names ignore case.
                Assert.Equal(new DateTime(2026, 12, 14, 8, 30, 0), Liste[1].m_XmlZeitstempel.Value);
                Assert.Equal(77, Liste[1].m_XmlGroesse.Value);
                // Einträge eines Verzeichnisses stehen direkt (ohne Hülle) in seinem Item.
                var Unter = Liste[0].m_SubDirArray.GetList().Single();
                // The nested Item lands in the directory's m_SubDirArray, while the file entry's
                // array stays empty.
                Assert.Equal(("Dach", 1234, new DateTime(2026, 11, 30, 23, 59, 59)), (Unter.m_XmlFName.Value, Unter.m_XmlGroesse.Value, Unter.m_XmlZeitstempel.Value));
                Assert.Empty(Liste[1].m_SubDirArray.GetList());
            }
        }

        // Rechte: je Bereich ein Element, je Tupel ein Element; Fehlendes behält die Vorgabe.
        [Theory]
        [InlineData("<zugang><KUNDEN><mainzugang>1</mainzugang><Aendern>j</Aendern></KUNDEN><Dokument><ErlaubteTypen>KNT;REP</ErlaubteTypen><HabePreise>1</HabePreise></Dokument></zugang>", null)]
        [InlineData("<Zugang><Kunden><MainZugang>1</MainZugang><Aendern>true</Aendern></Kunden></Zugang>", "inkompatibler Parameter Zuweisung KundenAendern = true")]
        public void Zugangsrecht_Antwort(string Zugang, string Fehler)
        {
            using (new TempDataFolder())
            using (var Aufgabe = new CDownloadTaskWebServer_Zugangsrecht())
            {
                var Res = Lade(Aufgabe, Kopf + "<MFResult MainVersion=\"1\"><Version>1</Version>" + Zugang + "</MFResult>");
                // "true" is not an accepted boolean form here, and the message names the area and
                // field together as KundenAendern.
                if (Fehler != null)
                {
                    PruefeFehler(Fehler, Res);
                    return;
                }
                Assert.True(CSuccessResult.Success(Res), CSuccessResult.GetFehlermeldung(Res));
                var Recht = Aufgabe.m_XmlZugangsrecht.m_XmlZugangsrecht.m_Zugangsrecht;
                var Kunden = Recht.ZugangsInformation_StammdatenKunden;
                // "1" and "j" both read as true; the absent Loeschen element keeps its default
                // false.
                Assert.Equal((true, true, false), (Kunden.m_MainZugang, Kunden.m_HabeAendernZugang, Kunden.m_HabeLoeschenZugang));
                var Dok = Recht.ZugangsInformation_Dokument;
                // HabeZeitbedarf is true without appearing in the response. Type lookups match
                // "KNT;REP" regardless of case, so "rep" passes and "AUF" does not. The absent
                // Termine area leaves its main access false.
                Assert.Equal((true, true, true, false), (Dok.m_HabePreise, Dok.m_HabeZeitbedarf, Dok.HabeZugangTyp("rep"), Dok.HabeZugangTyp("AUF")));
                Assert.False(Recht.ZugangsInformation_Termine.m_MainZugang);
            }
        }
    }
}
