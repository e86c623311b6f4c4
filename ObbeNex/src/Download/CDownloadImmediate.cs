/*
 * Sends form data by HTTP POST and writes the response body into a file under AppData, with
 * optional certificate pinning by fingerprint. DownloadImmediate stores the expected fingerprint
 * on the instance before the request, so the certificate callback it registers can compare the
 * server certificate's hash against it and record that hash for error messages. A static counter,
 * shared by all instances, adds up the sizes of the downloaded files until it is reset.
 */
using System.Threading.Tasks;
using System.Net;
using ObbeNex.Controls;
using System.Threading;
using ObbeNex.Base;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System;
using System.Text;
using System.Dynamic;
using System.IO;
using PlattformSpecific.Download;
using Acr.IO;

namespace ObbeNex.Download
{
    public class CDownloadImmediate
    {
        public static TimeSpan DefaultHttpClientTimeout = TimeSpan.FromSeconds(999.0);
        public static TimeSpan HttpClientTimeoutVerbidnungstest = TimeSpan.FromSeconds(10.0);
        /// <summary>
        /// This counter is shared by every instance and is only touched through Interlocked, so
        /// concurrent downloads add to it atomically.
        /// </summary>
        private static long m_LengthContentDatenDownload = 0;

        public const string UrlStartHTTP = "http://";
        public const string UrlStartHTTPS = "https://";

        string m_CurFingerabdruckZertifikat;
        private string LastCertHash = null;

        public static void ResetLengthContentDatenDownload()
        {
            System.Threading.Interlocked.Exchange(ref m_LengthContentDatenDownload, 0);
        }
        public static long GetLengthContentDatenDownload()
        {
            // Adding zero returns the current value as one atomic 64-bit read, which a plain read
            // of a long does not guarantee on 32-bit platforms.
            return System.Threading.Interlocked.Add(ref m_LengthContentDatenDownload, 0);
        }

        private static bool StartsWithKlein(string Val, string Start)
        {
            if(string.IsNullOrEmpty(Val))
            {
                return false;
            }
            return Val.ToLower().StartsWith(Start);
        }
        public static bool IsHttp(string Val)
        {
            return StartsWithKlein(Val, UrlStartHTTP);
        }
        public static bool IsHttps(string Val)
        {
            return StartsWithKlein(Val, UrlStartHTTPS);
        }

        /// <summary>
        /// Called during the TLS handshake. It records the server certificate's hash, then accepts
        /// the certificate when that hash equals the expected fingerprint ignoring case, even if
        /// policy errors were reported. Otherwise it accepts only when there were no errors, which
        /// alone decides when no fingerprint is set.
        /// </summary>
        public bool MyRemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            var HashString = certificate.GetCertHashString();
            LastCertHash = HashString;
            if(string.IsNullOrEmpty(HashString) == false)
            {
                if(string.IsNullOrEmpty(m_CurFingerabdruckZertifikat) == false)
                {
                    if(CCompare.CompareNoCase(HashString, m_CurFingerabdruckZertifikat) == 0)
                    {
                        return true;
                    }
                }
            }
           
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        public async Task<CSuccessResult> DownloadImmediate(string strUri, string strFingerabdruckZertifikat, string RelAppDataSubDir, string filename, CHttpPostDataEntityArray_PlattformSpecific PostData, CancellationToken cancellationToken, IDownloadImmediateProgress progress, TimeSpan HttpClientTimeout)
        {
            // This must be set before the request starts, because the validation callback reads it
            // during the handshake.
            m_CurFingerabdruckZertifikat = strFingerabdruckZertifikat;
            CSuccessResult LclResult;
            try
            {
                var dir = Acr.IO.FileSystem.Current.AppData.CreateSubdirectory(RelAppDataSubDir);
                var File = dir.GetFile(filename);
                var httpWebRequest = WebRequest.CreateHttp(strUri);
                httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(MyRemoteCertificateValidationCallback);
                httpWebRequest.Method = "POST";
                httpWebRequest.AllowAutoRedirect = true;
                // Adding 0.5 before the cast rounds to whole milliseconds. For example, 999 s
                // gives 999000.5, which is truncated to 999000 ms.
                httpWebRequest.Timeout = (int) (0.5 + HttpClientTimeout.TotalMilliseconds );
                httpWebRequest.ReadWriteTimeout = (int) (0.5 + HttpClientTimeout.TotalMilliseconds );

                var encoding = new UTF8Encoding();
                // The body is the UTF-8 encoding of the post data's query string, and
                // ContentLength is set to its byte count before the body is written.
                byte[] bytes = encoding.GetBytes(PostData.getQuery());
                httpWebRequest.ContentType = "application/text";
                httpWebRequest.ContentLength = bytes.Length;
                var newStream = httpWebRequest.GetRequestStream();
                newStream.Write(bytes, 0, bytes.Length);
                newStream.Close();
                int ProgressProzent = -1;
                using (WebResponse response = httpWebRequest.GetResponse())
                {
                    using (var streamUrl = response.GetResponseStream())
                    {
                        using (var fileStream = await File.OpenWriteAsync())
                        {
                            progress?.SetProgress(ProgressProzent, "Schreibe Antwort");
                            // Only this copy receives the cancellation token; the request and the
                            // wait for the response above do not.
                            await streamUrl.CopyToAsync(fileStream, 4096, cancellationToken);
                        }
                        // The file length is read after the write stream has been disposed, and it
                        // is then added to the shared counter.
                        System.Threading.Interlocked.Add(ref m_LengthContentDatenDownload, File.Length);
                    }
                }
                LclResult = CSuccessResult.OK();
            }
            catch (Exception ex)
            {
                string ex_str = ex.Message;
                if (ex.InnerException != null)
                {
                    ex_str = ex.Message;

                    // For an HTTPS failure that has an inner exception, and when a server hash was
                    // captured, the message is prefixed with a German hint. The hint either shows
                    // both values on a fingerprint mismatch or, when they match, advises
                    // installing the certificate or entering its fingerprint.
                    if (IsHttps(strUri))
                    {
                        if (!string.IsNullOrEmpty(LastCertHash))
                        {
                            var TestExpiring = "";
                            if (!string.IsNullOrEmpty(LastCertHash) && CCompare.CompareNoCase(LastCertHash, strFingerabdruckZertifikat) != 0)
                            {
                                TestExpiring = "Fingerabdruck Server-Zertifikat 'S' stimmt nicht mit dem eingegebenen Fingerabdruck 'E' überein.\n" +
                                    "S: " + LastCertHash + "\n" +
                                    "E: " + strFingerabdruckZertifikat;
                            }
                            else
                            {
                                TestExpiring = "Vermutlich Fehler mit dem Zertifikat / der Zertifikatkette.\n" +
                                    "1) Versuchen Sie das Zertifikat auf dem Gerät zu installieren.\n" +
                                    "2) Prüfen Sie den Fingerabdruck des Zertifikates und geben Sie diesen bei den Zugangsdaten ein.\n" +
                                    "Fingerabdruck Zertifikat Server: " + LastCertHash;
                            }
                            ex_str = TestExpiring + "\nFehlermeldung:\n" + ex_str;
                        }
                    }
                }
                LclResult = CSuccessResult.Fehler(ex_str);
            }
            return LclResult;
        }


    }
}
