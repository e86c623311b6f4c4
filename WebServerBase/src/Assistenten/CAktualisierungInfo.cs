/*
 * Supplies a list row that shows a text in bold or normal font, and a holder that keeps a status
 * and an error message for an update task so they can be applied to that task at a later point
 * through SetTaskStatusNow.
 */
using ObbeNex.Base;
using WebServerBase.Datenaktualisierung;
using Xamarin.Forms;

namespace WebServerBase.Assistenten
{
    public class CAktualisierungInfoZeile : CSimpleListEntry
    {
        string m_InfoText;
        bool m_bBold;

        public CAktualisierungInfoZeile(string _InfoText, bool _bBold) : base()
        {
            m_InfoText = _InfoText;
            m_bBold = _bBold;
        }

        protected override FontAttributes GetFontAttributes()
        {
            if (!m_bBold)
                return FontAttributes.None;
            return FontAttributes.Bold;
        }

        protected override string GetText()
        {
            return m_InfoText;
        }

        /// <summary>
        /// Compares the text with string.Equals, which is ordinal and case-sensitive, and then the
        /// bold flag; rows count as equal only when both match.
        /// </summary>
        internal bool IsEqual(CAktualisierungInfoZeile Other)
        {
            if (!m_InfoText.Equals(Other.m_InfoText))
                return false;
            if (m_bBold != Other.m_bBold)
                return false;
            return true;
        }
    }

    public class CTaskNewStatusInfo
    {
        public T_DatenaktualisierungStatus m_Status;
        public string m_Fehlermeldung;
        public CDatenaktualisierungBase m_DatenaktualisierungTask;

        public CTaskNewStatusInfo(
            CDatenaktualisierungBase _DatenaktualisierungTask,
            T_DatenaktualisierungStatus _Status,
            string _Fehlermeldung
            )
        {
            m_DatenaktualisierungTask = _DatenaktualisierungTask;
            m_Status = _Status;
            m_Fehlermeldung = _Fehlermeldung;
        }

        /// <summary>
        /// Nothing reaches the task until this call, so the object can be built first and the
        /// stored status and message applied later.
        /// </summary>
        public void SetTaskStatusNow()
        {
            m_DatenaktualisierungTask.SetTaskStatusNow(m_Status, m_Fehlermeldung);
        }
    }
}
