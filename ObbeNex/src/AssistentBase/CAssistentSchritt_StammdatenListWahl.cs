/*
 * Abstract wizard step that lets the user pick one master-data item from a list tab, which can be
 * preceded by a structure-tree tab. AddTabs creates both tabs and wires the tree's selection event
 * so that choosing a node switches to the list tab, stores that node and restarts the search. The
 * nested list tab passes data loading, templates, execution and selection callbacks on to the
 * step. On its first successful data load it builds the tree from the same items. Its filtering
 * applies the step's extra filter first and then keeps only the items that match the selected tree
 * node.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public abstract class CAssistentSchritt_StammdatenListWahl<T> : CAssistentSchritt_MitTabs where T : IMatchSuchbegriff, IItemMitStrukturbaum, ICompareItem
    {
        protected CTabHeaderCtrlItem_Strukturbaum m_TabStrukturbaum;
        protected CTabHeaderCtrlItem_Daten m_TabDaten;
        public string? m_InitialValue = null;

        protected abstract List<T>? GetDataArray();
        protected abstract IStammdatenBase GetStammdaten();
        protected abstract DataTemplate CreateDataTemplate();
        protected virtual void AfterUpdateUIListView() { }

        public virtual List<T> AnwendenZusatzfilter(List<T> Array, CancellationToken cancelToken) { return Array; }

        public CAssistentSchritt_StammdatenListWahl(CAssistentMainPage _Parent, string _Kurzbezeichnung) : base(_Parent, _Kurzbezeichnung)
        {
        }

        protected virtual void OnItemSelected(T Item) { }
        public T? GetSelectedItem()
        {
            // An item is returned only while the list tab is the current tab; with no tab control,
            // or with the tree tab showing, the result is default(T).
            if (m_TabHeaderCtrl != null && m_TabHeaderCtrl.m_CurTab == m_TabDaten)
            {
                return m_TabDaten.GetSelectedItem();
            }

            return default(T);
        }
        protected virtual CTabHeaderCtrlItem_Daten CreateDatenTab()
        {
            return new CTabHeaderCtrlItem_Daten(this);
        }

        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array)
        {
            // The tree tab is created even when HabeStrukturBaum is false, because InitDataBk
            // writes the built tree into m_TabStrukturbaum and needs it to exist.
            m_TabStrukturbaum = new CTabHeaderCtrlItem_Strukturbaum();
            m_TabStrukturbaum.OnSelChanged += OnSelChangedStrukturbaum;
            m_TabDaten = CreateDatenTab();
            if (HabeStrukturBaum())
            {
                Array.Add(m_TabStrukturbaum);
            }
            Array.Add(m_TabDaten);

            return m_TabDaten;
        }

        protected virtual void OnSelChangedStrukturbaum(object sender, CStrukturbaumItem SelItem)
        {
            // The order matters: the node must be stored before StarteSuche so that the search
            // filters by the newly chosen node.
            m_TabHeaderCtrl.OnTabChanged(m_TabDaten);
            m_TabDaten.m_CurSelStrukturBaum = SelItem;
            m_TabDaten.StarteSuche();
        }

        protected virtual bool HabeStrukturBaum()
        {
            return false;
        }

        protected virtual bool NeedSortGeleseneStammdaten()
        {
            return true;
        }

        protected virtual void Execute(T Item) { }

        protected virtual void InitStrukturbaum(CStrukturbaum Strukturbaum)
        {
            List<T>? Array = GetDataArray();
            // With no data, the tree stays empty.
            if (Array == null)
            {
                return;
            }

            foreach (T Item in Array)
            {
                List<string> a = new List<string>();
                // Each item fills its own path of tree levels, which Add merges into the tree.
                Item.GetStrukturbaumZuordnung(a);
                Strukturbaum.Add(a, true);
            }
        }


        public class CTabHeaderCtrlItem_Daten : CTabHeaderCtrlItem_StammdatenListView<T>
        {
            protected CAssistentSchritt_StammdatenListWahl<T> m_Parent;
            public CStrukturbaumItem? m_CurSelStrukturBaum = null;

            public CTabHeaderCtrlItem_Daten(CAssistentSchritt_StammdatenListWahl<T> _Parent) : base("Liste", null)
            {
                m_Parent = _Parent;
            }
            protected override DataTemplate CreateDataTemplate()
            {
                return m_Parent.CreateDataTemplate();
            }

            protected override void Execute(T Item)
            {
                m_Parent.Execute(Item);
            }

            private class CStammdatenItemComperator : IComparer<T>
            {
                /// <summary>
                /// The sort order comes entirely from the items' own Compare method.
                /// </summary>
                public int Compare(T x, T y)
                {
                    return x.Compare(y);
                }
            }
            public override void UpdateUI()
            {
                base.UpdateUI();

                m_Parent.AfterUpdateUIListView();
            }

            protected virtual bool NeedSortGeleseneStammdaten()
            {
                return m_Parent.NeedSortGeleseneStammdaten();   
            }

            protected override IList<T>? GetBaseDataArray()
            {
                List<T>? Array = m_Parent.GetDataArray();
                if (Array != null && NeedSortGeleseneStammdaten())
                {
                    // List.Sort works in place, so the list that GetDataArray returned is itself
                    // reordered.
                    Array.Sort(new CStammdatenItemComperator());
                }

                return Array;
            }
            protected override string? GetInitialValue()
            {
                return m_Parent.m_InitialValue;
            }

            protected override void ClearInitialValue()
            {
                // After this, GetInitialValue returns null until the step's field is set again.
                m_Parent.m_InitialValue = null;
            }
            protected override IStammdatenBase GetStammdaten()
            {
                return m_Parent.GetStammdaten();
            }

            protected override void OnItemSelected(T Item)
            {
                m_Parent.OnItemSelected(Item);
            }

            protected virtual void InitStrukturbaum(CStrukturbaum Strukturbaum)
            {
                m_Parent.InitStrukturbaum(Strukturbaum);
            }
            public override void InitDataBk()
            {
                // This is read before the base call, so the tree is built only on the load where
                // m_Stammdaten was still null, and only if HabeDatenGeladen reports success.
                bool NochKeineStammdaten = (m_Stammdaten == null);

                base.InitDataBk();

                if (NochKeineStammdaten && HabeDatenGeladen().Success())
                {
                    CStrukturbaum Strukturbaum = new CStrukturbaum();
                    InitStrukturbaum(Strukturbaum);
                    m_Parent.m_TabStrukturbaum.m_Strukturbaum = Strukturbaum;
                }
            }

            protected override List<T> AnwendenZusatzfilter(List<T> Array, CancellationToken cancelToken)
            {
                Array = m_Parent.AnwendenZusatzfilter(Array, cancelToken);
                // When no tree node is selected, only the step's extra filter applies.
                if (m_CurSelStrukturBaum != null)
                {
                    CBitArray BitArrayStrukturbaum = new CBitArray();
                    // The node's bit array is built once per filter run and reused for every Match
                    // call.
                    m_CurSelStrukturBaum.InitBitArray(BitArrayStrukturbaum);
                    List<T> MatchArray = new List<T>();
                    foreach (T Item in Array)
                    {
                        // Checked for each item, so a long filter run stops with
                        // OperationCanceledException as soon as cancellation is requested.
                        cancelToken.ThrowIfCancellationRequested();

                        if (m_CurSelStrukturBaum.Match(Item, BitArrayStrukturbaum))
                        {
                            MatchArray.Add(Item);
                        }
                    }

                    Array = MatchArray;
                }

                return Array;
            }

        }
    }
}
