/*
 * Downloads a URL into a temporary file under the app-data subdirectory "TempDownload", keeps the
 * last error text, and deletes that file on disposal. DoDownloadToTempFileAsync creates the file
 * and hands its name to DoDownloadAsync. DoDownloadAsync runs an optional initialization hook on a
 * background thread, checks whether there is anything to update, builds POST data and calls
 * CDownloadImmediate with the configured timeout. Subclasses change this flow through the virtual
 * hooks. Callers read the result with OpenTempFileForRead before calling Dispose.
 */
using System;
using System.IO;
using Xamarin.Forms;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Acr.IO;

using PlattformSpecific.Download;

using ObbeNex.Base;

namespace ObbeNex.Download
{
    public class CDownloadTask
        : IDisposable
    {
        //-------------------------------------------


        public const string TempDownload_RelAppDataSubDir = "TempDownload";

        /// <summary>
        /// Set together with m_TempFileName by DoDownloadToTempFileAsync; Dispose and
        /// OpenTempFileForRead use both fields.
        /// </summary>
        public IDirectory m_TempDir = null;
        public string m_TempFileName = null;

        /// <summary>
        /// Empty until an initialization or download failure writes a message; a later success does
        /// not clear it.
        /// </summary>
        public string m_LetzteFehlermeldung = "";

        public bool bResetAll = false;


        //-------------------------------------------

        ~CDownloadTask()
        { Dispose(); }


        //-------------------------------------------

        public Task<bool> DoDownloadToTempFileAsync(string urlToDownload, string strFingerabdruckZertifikat,
                                                    IDownloadImmediateProgress progress)
            //---------------
        {
            // Uses CancellationToken.None, so this overload cannot be cancelled.
            return DoDownloadToTempFileAsync(urlToDownload, strFingerabdruckZertifikat, CancellationToken.None, progress);
        }

        public async Task<bool> DoDownloadToTempFileAsync(string urlToDownload, string strFingerabdruckZertifikat,
                                                          CancellationToken cancellationToken, IDownloadImmediateProgress progress)
            //---------------
        {
            IFile TempFile;
            // Each call replaces the stored directory and name, so only the most recent temp file
            // is deleted by Dispose.
            CTempFileHelper.CreateTempFile(TempDownload_RelAppDataSubDir, "tmp", out m_TempDir, out m_TempFileName, out TempFile);

            // Passes the same subdirectory and the generated name as the download target.
            return await DoDownloadAsync(urlToDownload, strFingerabdruckZertifikat, TempDownload_RelAppDataSubDir, m_TempFileName,
                                                    cancellationToken, progress);
        }

        //-------------------------------

        protected virtual bool HabeInitAktualisierenTask()
              //-----------
        {
            // With the default false, InitAktualisierenTask returns success without calling
            // InitAktualisierenTask_CanLock.
            return false;
        }

        protected virtual CSuccessResult InitAktualisierenTask_CanLock()
              //-------------------------
        {
            return CSuccessResult.OK(null);
        }

        protected async Task<bool> InitAktualisierenTask()
              //-------------------------
        {
            if (!HabeInitAktualisierenTask())
            {
              // Diese Überschreib-Methode macht NICHTS ...
                return true;          // => da lasse ich die Sache OK sein.
            }

            CSuccessResult InitSuccess = null;

            // The hook runs on a thread-pool thread, and its result is captured in InitSuccess. It
            // is read only after the await completes.
            await Task.Run(() =>
              {
                  InitSuccess = InitAktualisierenTask_CanLock();
              });

            if (CSuccessResult.Success(InitSuccess))
            {
                return true;
            }
            // DoDownloadAsync reacts to this false by returning false itself, leaving this message
            // for the caller.
            m_LetzteFehlermeldung = CSuccessResult.GetFehlermeldung(InitSuccess);

            return false;
        }

        //--------------------------

        protected virtual TimeSpan GetDefaultHttpClientTimeout()
          //-----------
        {
            return CDownloadImmediate.DefaultHttpClientTimeout;
        }

        //-------------------------

        protected virtual bool HabeDatenZumAktualisieren()
          //-----------
        {
            // An override returning false makes DoDownloadAsync report success without sending any
            // request.
            return true;
        }

        //-------------------------------

        public async Task<bool> DoDownloadAsync(string urlToDownload, string strFingerabdruckZertifikat,
                                                string RelAppDataSubDir, string filename, CancellationToken cancellationToken,
                                                IDownloadImmediateProgress progress)
            //---------------
        {
            //--------------
            if (!await InitAktualisierenTask())
            {
                // The reason for the failure is already stored in m_LetzteFehlermeldung.
                return false;
            }
            //--------------

            if (!HabeDatenZumAktualisieren())
            {
                return true;
            }

            //----------------------

            CHttpPostDataEntityArray HttpPostDataEntityArray = GetHttpPostDataEntityArray();

            //--------------
            CDownloadImmediate DownloadImmediate = new CDownloadImmediate();
            //-------

            CSuccessResult DownloadResult = await DownloadImmediate.DownloadImmediate(urlToDownload, 
                                                                                     strFingerabdruckZertifikat,
                                                                                     RelAppDataSubDir, filename,
                                                                                     HttpPostDataEntityArray,
                                                                                     cancellationToken,
                                                                                     progress, GetDefaultHttpClientTimeout());

            if (CSuccessResult.Success(DownloadResult))
            {
                return true;
            }
            // Keeps the downloader's message so the caller can show why the bool result is false.
            m_LetzteFehlermeldung = DownloadResult.Fehlermeldung;
            //-------
            return false;
        }


        public CHttpPostDataEntityArray GetHttpPostDataEntityArray() 
             //------------------------
        {
            CHttpPostDataEntityArray HttpPostDataEntityArray = new CHttpPostDataEntityArray();
            // The default InitHttpPostData adds nothing, so the array stays empty unless a
            // subclass fills it.
            InitHttpPostData(HttpPostDataEntityArray);

            return HttpPostDataEntityArray;
        }


        protected virtual void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
             //------------------------
        {
        }

        //---------------

        public void Dispose()
        {
            // Clearing the name after the delete makes a second call, including the one from the
            // finalizer, do nothing.
            if (m_TempDir != null && m_TempFileName != null)
            {
                m_TempDir.GetFile(m_TempFileName).DeleteIfExists();
                m_TempFileName = null;
            }
        }

        //---------------

        public Stream OpenTempFileForRead()
        {
            // Needs a prior DoDownloadToTempFileAsync and no Dispose in between, because either
            // field being null makes this call fail.
            return m_TempDir.GetFile(m_TempFileName).OpenRead();
        }
    }
}
