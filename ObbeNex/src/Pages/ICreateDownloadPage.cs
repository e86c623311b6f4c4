/*
 * Starts a download from a parent page for a subdirectory path list, and reports whether a
 * download exists.
 */
using System.Collections.Generic;

namespace ObbeNex.Pages
{
    public interface ICreateDownloadPage
    {
        void StarteDownload(PageBaseWithProgress Parent, List<string> CurSubDir);

        bool HasDownload();
    }
}
