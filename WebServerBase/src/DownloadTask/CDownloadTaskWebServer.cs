/*
 * Abstract base for download tasks that post to a fixed page under a base URL. Subclasses choose
 * the command, and may override the credentials and the interface version; the base class puts all
 * four into the POST fields after the fields of its own base class.
 */
using ObbeNex.Download;

using ObbeNex.Base;

namespace WebServerBase.DownloadTask
{
    public abstract class CDownloadTaskWebServer : CDownloadTask
    {
        protected abstract string GetCommand();

        public static string GetUrl(string MainUrl)
        {
            CPathHelper.AnhaengenDirEnde(ref MainUrl);
            // Backslashes become slashes, so a path-style base such as "a\b\" ends up as "a/b/"
            // before the page name is appended.
            MainUrl = MainUrl.Replace('\\', '/');
            return MainUrl + "MobilSchnittstelle.html";
        }

        /// <summary>
        /// Subclasses can override this to send a different value in the "version" field; the
        /// default is 1.
        /// </summary>
        protected virtual int GetVersionSchnittstelle() => 1;

        protected virtual string GetLogin()
        {
            return Zugangsdaten.CZugangsdaten.GetLogin();
        }

        protected virtual string GetPassword()
        {
            return Zugangsdaten.CZugangsdaten.GetPassword();
        }

        protected override void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
        {
            // Base fields go first.
            base.InitHttpPostData(HttpPostDataEntityArray);
            // The order of the POST fields is cmd, user, pwd, version, and they follow whatever
            // the base class added.
            HttpPostDataEntityArray.AddPostData("cmd", GetCommand());
            HttpPostDataEntityArray.AddPostData("user", GetLogin());
            HttpPostDataEntityArray.AddPostData("pwd", GetPassword());
            HttpPostDataEntityArray.AddPostData("version", GetVersionSchnittstelle());
        }
    }
}
