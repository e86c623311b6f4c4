// Stand-in for the product's web server (the "MobilSchnittstelle" that WebServerBase talks to).
// It serves one folder for real over HTTP, bound to 127.0.0.1 only.
//
// Protocol as implemented (client side: WebServerBase CDownloadTaskWebServer*, ObbeNex CDownloadImmediate):
//  Request:  POST <BaseUrl>[any/path/]MobilSchnittstelle.html, body (Content-Type ignored) UTF-8
//            "name=value&name=value", both sides Uri.EscapeDataString-escaped ('+' stays '+'). Empty fields are
//            not sent by the client, so a missing field counts as "". Common fields: cmd, user, pwd, version.
//  Users:    <folder>/users.xml, read on every request:
//              <Benutzer>
//                <User Name="max" Pwd="geheim"> <Zugang>...rights as the client parses them...</Zugang> </User>
//              </Benutzer>
//            Name compares ignoring case, Pwd exactly (missing attribute = empty password). users.xml and
//            dot-files are never listed, served or overwritten.
//  Reply:    HTTP 200, <?xml version="1.0" encoding="utf-8"?>
//            <MFResult MainVersion="1"><Version>1</Version> ...command element... </MFResult>
//            Any failure (wrong user/password, unknown cmd, missing file, bad field):
//            <MFResult MainVersion="1"><Version>1</Version><Fehler><Desc>text</Desc></Fehler></MFResult>
//  Paths:    "subdir" and "doc" are relative to <folder>, '/' or '\' as separator; no way out of <folder>.
//            Files are looked up by "fname" (+ optional "subdir", optional "ext"): exact name first, else,
//            without "ext", the first file whose name without extension equals fname (ignoring case).
//  cmd=ServerDatum        -> <SR><DT>day</DT><DM>month</DM><DJ>year</DJ><X>1</X><R>1</R></SR>
//  cmd=Zugangsrecht       -> the <Zugang> element of the user in users.xml (empty <Zugang/> if none)
//  cmd=Dateiliste         fields subdir, HintNurDateienJuengerInTagen (0 = all), recursive (y|n), optional ext
//                         (only files with that extension)
//                         -> <Dateiliste><Item><FName/><Dir>0|1</Dir><Groesse/><Zeit>yyyyMMddHHmmss</Zeit>
//                            [nested <Item>s of a directory when recursive=y]</Item>...</Dateiliste>
//                            FName of a file is its name WITHOUT extension when ext is asked (the client adds
//                            ext to the bare name), else its full name;
//                            of a directory its full name; Zeit = last write time (local); directories first.
//  cmd=DateiContent       fields fname, optional subdir/ext (DokAnhang is accepted and ignored)
//                         -> <Datei><FName>bare name</FName><Groesse/><Zeit/><Content>Base64 of the file</Content></Datei>
//  cmd=SendeDateiContent  fields fname, content (Base64), fsize (checked when sent), optional subdir/ext
//                         -> writes the file (over the file found for fname, else <subdir>/<fname>[.<ext>]);
//                            reply is the bare envelope (no Fehler = success)
//  cmd=XmlDoc             fields fname, optional subdir/ext -> the file's XML: sent as is when its root is
//                         MFResult, else its root element is put into the envelope
//  cmd=XamFileLink        field doc (path of the file) -> <Result><URL>XamFile/<escaped path></URL>
//                            <LMT>yyyyMMddHHmmss</LMT><FL>bytes</FL></Result>
//  Raw download: any request to <BaseUrl>[any/]XamFile/<path> with the same body (user/pwd checked)
//                answers the bare file bytes (403 wrong user/password, 404 unknown file or page).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace WebServer
{
    public class CStandInWebServer
    {
        public const string SchnittstellenSeite = "MobilSchnittstelle.html";
        public const string DownloadPfad = "XamFile/";
        public const string BenutzerDatei = "users.xml";
        public const int VersionSchnittstelle = 1;

        private HttpListener m_Listener;

        public string Folder { get; private set; }
        public int Port { get; private set; }
        public string BaseUrl => "http://127.0.0.1:" + Port + "/";

        //---------------------------------------------

        /// <summary>
        /// Serves folder on 127.0.0.1:port; port 0 picks a free port (see Port / BaseUrl).
        /// </summary>
        public void Start(string folder, int port)
        {
            Folder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(folder));
            Directory.CreateDirectory(Folder);
            for (int Versuch = 0; ; Versuch++)
            {
                Port = (port != 0) ? port : FreierPort();
                m_Listener = new HttpListener();
                m_Listener.Prefixes.Add(BaseUrl);
                try
                {
                    m_Listener.Start();
                    break;
                }
                catch (HttpListenerException) when (port == 0 && Versuch < 5)
                {
                    // the free port was taken in between: try another one
                    m_Listener.Close();
                }
            }
            var Listener = m_Listener;
            Task.Run(() => Empfange(Listener));
        }

        public void Stop()
        {
            var Listener = m_Listener;
            m_Listener = null;
            if (Listener != null)
            {
                Listener.Stop();
                Listener.Close();
            }
        }

        private static int FreierPort()
        {
            var Tcp = new TcpListener(IPAddress.Loopback, 0);
            Tcp.Start();
            int Frei = ((IPEndPoint)Tcp.LocalEndpoint).Port;
            Tcp.Stop();
            return Frei;
        }

        private async Task Empfange(HttpListener Listener)
        {
            while (Listener.IsListening)
            {
                HttpListenerContext Ctx;
                try
                {
                    Ctx = await Listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;     // Stop()
                }
                _ = Task.Run(() => Bearbeite(Ctx));
            }
        }

        //---------------------------------------------

        private void Bearbeite(HttpListenerContext Ctx)
        {
            try
            {
                string Body;
                using (var Reader = new StreamReader(Ctx.Request.InputStream, Encoding.UTF8))
                    Body = Reader.ReadToEnd();
                var Felder = ParseBody(Body);
                string UrlPfad = Uri.UnescapeDataString(Ctx.Request.Url.AbsolutePath);

                if (UrlPfad.EndsWith("/" + SchnittstellenSeite, StringComparison.OrdinalIgnoreCase))
                    Antworte(Ctx, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(BearbeiteKommando(Felder)));
                else
                    SendeRohdatei(Ctx, UrlPfad, Felder);
            }
            catch (Exception ex)
            {
                try { Antworte(Ctx, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message)); }
                catch (Exception) { }
            }
        }

        private static Dictionary<string, string> ParseBody(string Body)
        {
            var Felder = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var Paar in Body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int iPos = Paar.IndexOf('=');
                if (iPos < 0)
                    Felder[Uri.UnescapeDataString(Paar)] = "";
                else
                    Felder[Uri.UnescapeDataString(Paar.Substring(0, iPos))] = Uri.UnescapeDataString(Paar.Substring(iPos + 1));
            }
            return Felder;
        }

        private static string Feld(Dictionary<string, string> Felder, string Name)
        {
            return Felder.TryGetValue(Name, out var Wert) ? Wert : "";
        }

        private static void Antworte(HttpListenerContext Ctx, int Status, string ContentType, byte[] Daten)
        {
            Ctx.Response.StatusCode = Status;
            Ctx.Response.ContentType = ContentType;
            Ctx.Response.ContentLength64 = Daten.Length;
            Ctx.Response.OutputStream.Write(Daten, 0, Daten.Length);
            Ctx.Response.Close();
        }

        //---------------------------------------------

        private string BearbeiteKommando(Dictionary<string, string> Felder)
        {
            try
            {
                var Benutzer = PruefeBenutzer(Felder);
                if (Benutzer == null)
                    return Fehler("Benutzer oder Passwort falsch");

                string Cmd = Feld(Felder, "cmd");
                switch (Cmd)
                {
                    case "ServerDatum":
                        var Jetzt = DateTime.Now;
                        return Ergebnis(new XElement("SR", new XElement("DT", Jetzt.Day), new XElement("DM", Jetzt.Month),
                            new XElement("DJ", Jetzt.Year), new XElement("X", VersionSchnittstelle), new XElement("R", 1)));

                    case "Zugangsrecht":
                        return Ergebnis(Benutzer.Elements().FirstOrDefault(e => IstName(e, "Zugang")) ?? new XElement("Zugang"));

                    case "Dateiliste":
                        return Dateiliste(Felder);

                    case "DateiContent":
                        var Datei = FindeDatei(Felder, out _);
                        if (Datei == null)
                            return Fehler("Datei nicht gefunden: " + Feld(Felder, "fname"));
                        return Ergebnis(new XElement("Datei", new XElement("FName", Path.GetFileNameWithoutExtension(Datei.Name)),
                            new XElement("Groesse", Groesse(Datei.Length)), new XElement("Zeit", Zeit(Datei.LastWriteTime)),
                            new XElement("Content", Convert.ToBase64String(File.ReadAllBytes(Datei.FullName)))));

                    case "SendeDateiContent":
                        return SendeDateiContent(Felder);

                    case "XmlDoc":
                        var XmlDatei = FindeDatei(Felder, out _);
                        if (XmlDatei == null)
                            return Fehler("Datei nicht gefunden: " + Feld(Felder, "fname"));
                        var Doc = XDocument.Load(XmlDatei.FullName);
                        if (IstName(Doc.Root, "MFResult"))
                            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + Doc.Root.ToString();
                        return Ergebnis(Doc.Root);

                    case "XamFileLink":
                        var Dok = new FileInfo(VollerPfad(Feld(Felder, "doc")));
                        if (Feld(Felder, "doc") == "" || !Dok.Exists || IstVersteckt(Dok.FullName))
                            return Fehler("Dokument nicht gefunden: " + Feld(Felder, "doc"));
                        string Url = DownloadPfad + string.Join("/", Path.GetRelativePath(Folder, Dok.FullName)
                            .Split(Path.DirectorySeparatorChar).Select(Uri.EscapeDataString));
                        return Ergebnis(new XElement("Result", new XElement("URL", Url),
                            new XElement("LMT", Zeit(Dok.LastWriteTime)), new XElement("FL", Groesse(Dok.Length))));

                    default:
                        return Fehler("Unbekanntes Kommando: " + Cmd);
                }
            }
            catch (Exception ex)
            {
                return Fehler(ex.Message);
            }
        }

        /// <summary>
        /// The User element of users.xml matching user/pwd, or null.
        /// </summary>
        private XElement PruefeBenutzer(Dictionary<string, string> Felder)
        {
            string Datei = Path.Combine(Folder, BenutzerDatei);
            if (!File.Exists(Datei))
                return null;
            string User = Feld(Felder, "user");
            string Pwd = Feld(Felder, "pwd");
            return XDocument.Load(Datei).Root.Elements().FirstOrDefault(u =>
                string.Equals((string)u.Attribute("Name") ?? "", User, StringComparison.OrdinalIgnoreCase) &&
                ((string)u.Attribute("Pwd") ?? "") == Pwd);
        }

        //---------------------------------------------

        private string Dateiliste(Dictionary<string, string> Felder)
        {
            string Dir = VollerPfad(Feld(Felder, "subdir"));
            if (!Directory.Exists(Dir))
                return Fehler("Verzeichnis nicht gefunden: " + Feld(Felder, "subdir"));

            int.TryParse(Feld(Felder, "HintNurDateienJuengerInTagen"), out int Tage);
            DateTime Ab = (Tage > 0) ? DateTime.Now.AddDays(-Tage) : DateTime.MinValue;
            string Ext = Feld(Felder, "ext");
            return Ergebnis(new XElement("Dateiliste", ListeItems(Dir, Ext, Ab, Feld(Felder, "recursive") == "y")));
        }

        private IEnumerable<XElement> ListeItems(string Dir, string Ext, DateTime Ab, bool bRekursiv)
        {
            var Info = new DirectoryInfo(Dir);
            foreach (var Sub in Info.GetDirectories().Where(d => !IstVersteckt(d.FullName)).OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase))
                yield return Item(Sub.Name, true, 0, Sub.LastWriteTime, bRekursiv ? ListeItems(Sub.FullName, Ext, Ab, true).ToList() : null);

            foreach (var Datei in Info.GetFiles().OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase))
            {
                if (IstVersteckt(Datei.FullName) || Datei.LastWriteTime < Ab)
                    continue;
                if (Ext != "" && !string.Equals(Datei.Extension, "." + Ext, StringComparison.OrdinalIgnoreCase))
                    continue;
                yield return Item((Ext == "") ? Datei.Name : Path.GetFileNameWithoutExtension(Datei.Name), false, Datei.Length, Datei.LastWriteTime, null);
            }
        }

        private static XElement Item(string FName, bool bDir, long Laenge, DateTime Zeitstempel, List<XElement> SubItems)
        {
            return new XElement("Item", new XElement("FName", FName), new XElement("Dir", bDir ? 1 : 0),
                new XElement("Groesse", Groesse(Laenge)), new XElement("Zeit", Zeit(Zeitstempel)), SubItems);
        }

        //---------------------------------------------

        private string SendeDateiContent(Dictionary<string, string> Felder)
        {
            if (Feld(Felder, "fname") == "")
                return Fehler("Dateiname (fname) fehlt");
            if (!Felder.ContainsKey("content"))
                return Fehler("Dateiinhalt (content) fehlt");

            byte[] Daten = Convert.FromBase64String(Feld(Felder, "content"));
            if (Feld(Felder, "fsize") != "" && Feld(Felder, "fsize") != Daten.Length.ToString(CultureInfo.InvariantCulture))
                return Fehler("Dateigröße (fsize) passt nicht zum Inhalt");

            var Datei = FindeDatei(Felder, out string Ziel);
            if (Datei != null)
                Ziel = Datei.FullName;
            if (IstVersteckt(Ziel))
                return Fehler("Datei darf nicht geschrieben werden: " + Feld(Felder, "fname"));

            Directory.CreateDirectory(Path.GetDirectoryName(Ziel));
            File.WriteAllBytes(Ziel, Daten);
            return Ergebnis();
        }

        /// <summary>
        /// Finds the file of fname (+ subdir, ext); Ziel is the exact path it would have.
        /// </summary>
        private FileInfo FindeDatei(Dictionary<string, string> Felder, out string Ziel)
        {
            string FName = Feld(Felder, "fname");
            string Ext = Feld(Felder, "ext");
            Ziel = VollerPfad(Feld(Felder, "subdir") + "/" + FName + ((Ext == "") ? "" : "." + Ext));
            if (FName == "")
                return null;
            if (File.Exists(Ziel) && !IstVersteckt(Ziel))
                return new FileInfo(Ziel);

            string Dir = Path.GetDirectoryName(Ziel);
            string Name = Path.GetFileName(Ziel);
            if (!Directory.Exists(Dir))
                return null;
            return new DirectoryInfo(Dir).GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal).FirstOrDefault(f => !IstVersteckt(f.FullName) &&
                (string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase) ||
                 (Ext == "" && string.Equals(Path.GetFileNameWithoutExtension(f.Name), Name, StringComparison.OrdinalIgnoreCase))));
        }

        //---------------------------------------------

        private void SendeRohdatei(HttpListenerContext Ctx, string UrlPfad, Dictionary<string, string> Felder)
        {
            int iPos = UrlPfad.IndexOf("/" + DownloadPfad, StringComparison.OrdinalIgnoreCase);
            if (iPos < 0)
            {
                Antworte(Ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Unbekannte Seite: " + UrlPfad));
                return;
            }
            if (PruefeBenutzer(Felder) == null)
            {
                Antworte(Ctx, 403, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Benutzer oder Passwort falsch"));
                return;
            }
            string Datei = VollerPfad(UrlPfad.Substring(iPos + DownloadPfad.Length + 1));
            if (!File.Exists(Datei) || IstVersteckt(Datei))
            {
                Antworte(Ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Datei nicht gefunden"));
                return;
            }
            Antworte(Ctx, 200, "application/octet-stream", File.ReadAllBytes(Datei));
        }

        //---------------------------------------------

        /// <summary>
        /// Full path of a path relative to the served folder ('/' or '\'); never leaves the folder.
        /// </summary>
        private string VollerPfad(string RelPfad)
        {
            string Rel = (RelPfad ?? "").Replace('\\', '/').Trim('/');
            string Voll = Path.TrimEndingDirectorySeparator(Path.GetFullPath(Path.Combine(Folder, Rel)));
            if (Voll != Folder && !Voll.StartsWith(Folder + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                throw new UnauthorizedAccessException("Pfad außerhalb des Server-Ordners: " + RelPfad);
            return Voll;
        }

        private bool IstVersteckt(string VollPfad)
        {
            return Path.GetFileName(VollPfad).StartsWith(".") ||
                string.Equals(VollPfad, Path.Combine(Folder, BenutzerDatei), StringComparison.OrdinalIgnoreCase);
        }

        private static bool IstName(XElement Element, string Name)
        {
            return string.Equals(Element.Name.LocalName, Name, StringComparison.OrdinalIgnoreCase);
        }

        private static string Zeit(DateTime Zeitstempel)
        {
            return Zeitstempel.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        private static int Groesse(long Laenge)
        {
            return (int)Math.Min(Laenge, int.MaxValue);
        }

        private static string Ergebnis(params object[] Inhalt)
        {
            var Root = new XElement("MFResult", new XAttribute("MainVersion", VersionSchnittstelle),
                new XElement("Version", VersionSchnittstelle), Inhalt);
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + Root.ToString();
        }

        private static string Fehler(string Text)
        {
            return Ergebnis(new XElement("Fehler", new XElement("Desc", Text)));
        }
    }
}
