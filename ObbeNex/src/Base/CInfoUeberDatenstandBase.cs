/*
 * Persistent app properties under the key "InfoDatenstand" that record the last ten connections
 * and the state of each registered data area. When all ten connection slots are full, a new
 * connection shifts them down by one, dropping the oldest, and takes the last slot. Subclasses
 * register data areas with AddDatenstandInfo, and SetNow updates one of them and marks the object
 * as modified. SaveModifiedAsync writes only after such a mark. Locks on the instance guard the
 * slots and the modified flag; GetFrameContentList turns both into display texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Data;
using ObbeNex.DocView;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public abstract class CInfoUeberDatenstandBase : CAppProperties
    {
        public CInfoUeberDatenstandBase()
            : base("InfoDatenstand")
        {
            // Ten slots with indices 0 to 9, each stored under its own keys (LCT0, LCP0, LCF0 and
            // so on), ordered from oldest to newest.
            for (int i = 0; i < 10; i++)
            {
                m_ConnInfo.Add(new CLastConnectionInfo(this, i));
            }
        }
        /// <summary>
        /// Set whenever a connection or data state is recorded; SaveModifiedAsync saves only when
        /// it is set.
        /// </summary>
        private bool m_bModified;
        protected List<CLastConnectionInfo> m_ConnInfo = new List<CLastConnectionInfo>();
        protected List<CDatenstandInfo> m_DatenstandInfoArray = new List<CDatenstandInfo>();
        /// <summary>
        /// Hook for subclasses to refresh their displays after a data area changed; it does nothing
        /// here.
        /// </summary>
        protected virtual void UpdateWidgets(IDatenaktualisierungBase Datenaktualisierung)
        {

        }
        protected CDatenstandInfo AddDatenstandInfo(string _Title, string _Key, T_HasZugriffsRechtFct bHasZugriffsRechtFct)
        {
            var X = new CDatenstandInfo(_Title, this, _Key, bHasZugriffsRechtFct);
            m_DatenstandInfoArray.Add(X);
            return X;
        }

        /// <summary>
        /// If the last slot is in use, each slot takes the content of the next one: slot 1 goes to
        /// 0, 2 to 1, up to 9 to 8. Each source is then marked empty, so the oldest entry is lost
        /// and only slot 9 is free. The second loop writes the new connection into the first free
        /// slot.
        /// </summary>
        void SetNowAllgemeineVerbindung_H(string VerbindungUeber)
        {
            if (m_ConnInfo[m_ConnInfo.Count - 1].m_PropHasData.m_Value)
            {
                for (int i = 1; i < m_ConnInfo.Count; i++)
                {
                    CLastConnectionInfo Von = m_ConnInfo[i - 1];
                    CLastConnectionInfo Nach = m_ConnInfo[i];
                    Von.CopyFrom(Nach);
                    Nach.m_PropHasData.m_Value = false;
                }
            }

            for (int i = 0; i < m_ConnInfo.Count; i++)
            {
                CLastConnectionInfo XVar = m_ConnInfo[i];
                if (false == XVar.m_PropHasData.m_Value)
                {
                    XVar.m_PropHasData.m_Value = true;
                    XVar.m_PropLastConnectionTime.SetNow();
                    XVar.m_PropLastConnectionPath.m_Value = VerbindungUeber;
                    m_bModified = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Locks on the given instance so concurrent callers do not shift and fill the slots at the
        /// same time.
        /// </summary>
        public static void SetNowAllgemeineVerbindung(CInfoUeberDatenstandBase Current, string VerbindungUeber)
        {
            lock (Current)
            {
                Current.SetNowAllgemeineVerbindung_H(VerbindungUeber);
            }
        }
        /// <summary>
        /// Ignores a null info or one without a parent, and asserts that the info is registered
        /// with its parent. Displays are refreshed only when an update source is given. Only the
        /// modified flag is set under the lock.
        /// </summary>
        public static void SetNow(CDatenstandInfo Info, CSuccessResult Result, IDatenaktualisierungBase Datenaktualisierung)
        {
            if (Info == null)
            {
                return;
            }
            if (Info.m_Parent == null)
            {
                return;
            }
            CObject.ASSERT(Info.m_Parent.m_DatenstandInfoArray.IndexOf(Info) >= 0);

            Info.SetNow(Result);

            if (Datenaktualisierung != null)
            {
                Info.m_Parent.UpdateWidgets(Datenaktualisierung);
            }
            lock (Info.m_Parent)
            {
                Info.m_Parent.m_bModified = true;
            }
        }
        /// <summary>
        /// Adds a header line and then one "time path" line per used slot, oldest first, under the
        /// instance lock.
        /// </summary>
        public void AddConnectionInfo(List<string> Data)
        {
            Data.Add("Letzte Verbindung:");
            lock (this)
            {
                foreach (var X in m_ConnInfo)
                {
                    if (X.m_PropHasData.m_Value)
                    {
                        Data.Add(string.Format("{0} {1}", X.m_PropLastConnectionTime.GetContentString(), X.m_PropLastConnectionPath.m_Value));
                    }
                }
            }
        }
        /// <summary>
        /// Joins the lines with "\n" and adds no trailing line break.
        /// </summary>
        public string GetConnectionInfo()
        {
            var InfoArray = new List<string>();
            AddConnectionInfo(InfoArray);
            var InfoText = new StringBuilder();
            for (int i = 0; i < InfoArray.Count; i++)
            {
                if (i > 0)
                {
                    InfoText.Append("\n");
                }
                InfoText.Append(InfoArray[i]);
            }
            return InfoText.ToString();
        }
        /// <summary>
        /// One distinct info text together with the titles of all data areas that produced it.
        /// </summary>
        internal class CEqualContentInfo
        {
            internal string m_Content;
            internal List<string> m_Items = new List<string>();
            internal CEqualContentInfo(string _Content)
            {
                m_Content = _Content;
            }
        }
        internal class CEqualContentInfoList : List<CEqualContentInfo>
        {
            /// <summary>
            /// Linear search with an exact, case-sensitive string match.
            /// </summary>
            internal CEqualContentInfo FindContent(string Content)
            {
                foreach (var v in this)
                {
                    if (v.m_Content.Equals(Content))
                    {
                        return v;
                    }
                }
                return null;
            }
            /// <summary>
            /// Groups titles by identical content, keeping groups in order of first appearance.
            /// </summary>
            internal void AddContent(string Content, string Item)
            {
                var v = FindContent(Content);
                if (v == null)
                {
                    v = new CEqualContentInfo(Content);
                    Add(v);
                }
                v.m_Items.Add(Item);
            }
        }
        /// <summary>
        /// Adds one text block for the connection history, then one block per distinct info text.
        /// Data areas without access rights are skipped. For example, areas "A" and "B" with the
        /// same info "x" give the single block "A, B\nx".
        /// </summary>
        public void GetFrameContentList(PageBaseWithProgress Parent, List<CFrameContent> content)
        {
            var Info = new StringBuilder(GetConnectionInfo());
            var EqualContentInfoList = new CEqualContentInfoList();

            lock (this)
            {
                foreach (var X in m_DatenstandInfoArray)
                {
                    if (X.m_bHasZugriffsRecht)
                    {
                        EqualContentInfoList.AddContent(X.GetInfo(), X.m_Title);
                    }
                }
            }
            content.Add(new CFrameContent_SimpleText(Parent, "letzte Verbindung", Info.ToString()));

            foreach (var v in EqualContentInfoList)
            {
                Info = new StringBuilder();
                foreach (var x in v.m_Items)
                {
                    if (Info.Length > 0)
                    {
                        Info.Append(", ");
                    }
                    Info.Append(x);
                }
                Info.Append("\n");
                Info.Append(v.m_Content);
                content.Add(new CFrameContent_SimpleText(Parent, "", Info.ToString()));
            }
        }

        /// <summary>
        /// Path text that marks a connection attempt that did not connect; such slots do not count
        /// as a successful connection.
        /// </summary>
        public const string m_strKeineVerbindung = "keine Verbindung";
        /// <summary>
        /// Returns an already completed task when nothing changed, so callers can await either way.
        /// </summary>
        public static Task SaveModifiedAsync(CInfoUeberDatenstandBase Current)
        {
            if (Current.m_bModified)
            {
                return Current.SaveAsync();
            }
            return Task.FromResult(true);
        }
        /// <summary>
        /// Scans from the newest slot backwards and returns the time of the first used slot whose
        /// path is not the no-connection marker, or null if there is none.
        /// </summary>
        public static DateTime? GetLastSuccessfulConnectionTime(CInfoUeberDatenstandBase Current)
        {
            lock (Current)
            {
                for (int i = Current.m_ConnInfo.Count - 1; i >= 0; i--)
                {
                    var X = Current.m_ConnInfo[i];
                    if (X.m_PropHasData.m_Value
                        &&
                        (false == m_strKeineVerbindung.Equals(X.m_PropLastConnectionPath.m_Value))
                        )
                    {
                        return X.m_PropLastConnectionTime.m_DateTime;
                    }
                }
            }
            return null;
        }
    }

}
