/*
 * Carries the outcome of a download request: a success flag and an error message text, both set at
 * construction.
 */
using System;

namespace PlattformSpecific.Download
{
    public class CDownloadImmediateSuccess
    {
        public bool m_bSuccess;
        public String m_Fehlermeldung;

        public CDownloadImmediateSuccess(bool _bSuccess, String _Fehlermeldung)
        {
            m_bSuccess = _bSuccess;
            m_Fehlermeldung = _Fehlermeldung;
        }
    }
}
