/*
 * Builds a tree of named nodes from paths given as lists of strings, reusing a child whose name
 * matches case-insensitively and creating one only when none does. Each new node gets a level one
 * deeper than its parent and a running number from a counter passed by ref through every Add call.
 * The tree can be flattened depth-first or rendered as separator-joined text, and a subtree's
 * running numbers can be set in a bit array. Match tests whether an item lies under a node, using
 * either the item's bit array or its path strings.
 */
using System;
using System.Collections.Generic;

namespace ObbeNex.Base
{
	public class CStrukturbaumItem : CListViewItem
    {
        /// <summary>
        /// Put between the names of successive levels by GetAsText.
        /// </summary>
        static public char Trenner = '\\';
        private CStrukturbaumItem m_Parent;
        private int m_Stufe;

        private List<CStrukturbaumItem> m_Children = new List<CStrukturbaumItem>();

        public int m_LfdNr;
        public string m_Bezeichnung;
        /// <summary>
        /// Indents by three dots per level, so a node at level 2 shows six dots before its name.
        /// </summary>
        public string m_ListItem { get { return new string('.', 3 * m_Stufe) + m_Bezeichnung; } }

        public CStrukturbaumItem(CStrukturbaumItem _Parent, int _Stufe, string _Bezeichnung, int _LfdNr)
        {
            m_Bezeichnung = _Bezeichnung;
            m_Parent = _Parent;
            m_Stufe = _Stufe;
            m_LfdNr = _LfdNr;
        }

        private int Compare(CStrukturbaumItem rhs)
        {
            return CCompare.CompareNoCase(m_Bezeichnung, rhs.m_Bezeichnung);
        }

        private CStrukturbaumItem Find(string Text, bool bSorted)
        {
            foreach (CStrukturbaumItem curChild in m_Children)
            {
                if (CCompare.CompareNoCase(Text, curChild.m_Bezeichnung) == 0)
                {
                    return curChild;
                }
            }
            return null;
        }

        protected CStrukturbaumItem AddOrCreate(string Text, bool bSorted, ref int NextLfdNr)
        {
            CStrukturbaumItem Result = Find(Text, bSorted);
            if (Result == null)
            {
                // Post-increment: the new node takes the current counter value and the caller's
                // counter moves on by one.
                Result = new CStrukturbaumItem(this, m_Stufe + 1, Text, NextLfdNr++);
                Insert(Result, bSorted);
            }
            return Result;
        }

        private void Insert(CStrukturbaumItem NewItem, bool bSorted)
        {
            if (bSorted)
            {
                // Inserts before the first child that compares greater, so equal names go after
                // existing ones and the order is ascending only if every insert was sorted.
                for (int N = 0; N < m_Children.Count; N++)
                {
                    CStrukturbaumItem Item = m_Children[N];
                    if (NewItem.Compare(Item) < 0)
                    {
                        m_Children.Insert(N, NewItem);
                        return;
                    }
                }
            }
            m_Children.Add(NewItem);
        }
        /// <summary>
        /// Recurses one path element per level; from this node, ["A","B"] finds or creates A here,
        /// then B under A.
        /// </summary>
        public void Add(int CurIndex, List<string> TextArray, bool bSorted, ref int NextLfdNr)
        {
            if (CurIndex >= TextArray.Count)
            {
                return;
            }
            CStrukturbaumItem Item = AddOrCreate(TextArray[CurIndex], bSorted, ref NextLfdNr);
            Item.Add(CurIndex + 1, TextArray, bSorted, ref NextLfdNr);
        }
        public virtual string GetAsText()
        {
            string Result = "";
            if (m_Parent != null)
            {
                Result = m_Parent.GetAsText();
                // A parent whose text is empty, such as a nameless root, adds no leading
                // separator.
                if (Result.Length > 0)
                {
                    Result += Trenner;
                }
            }
            return Result + m_Bezeichnung;
        }
        public void GetAsLinearArray(List<CStrukturbaumItem> Array)
        {
            Array.Add(this);
            foreach (CStrukturbaumItem curChild in m_Children)
            {
                curChild.GetAsLinearArray(Array);
            }
        }
        public virtual bool IstGesamtliste()
        {
            return false;
        }
        public void InitBitArray(CBitArray ResultBitArray)
        {
            ResultBitArray.SetBit(m_LfdNr, true);
            foreach (CStrukturbaumItem curChild in m_Children)
            {
                curChild.InitBitArray(ResultBitArray);
            }
        }
        public bool Match(IItemMitStrukturbaum Item, CBitArray SelStrukturbaumBitArray)
        {
            if (IstGesamtliste())
            {
                return true;
            }
            CBitArray ItemStrukturbaumBitArray = Item.GetBitArray();
            if (ItemStrukturbaumBitArray != null)
            {
                // When the item carries a bit array, the tree walk below is skipped and the result
                // depends on the bit array's AND against the selection.
                return ItemStrukturbaumBitArray.AND(SelStrukturbaumBitArray);
            }
            List<string> ItemStrukturbaumText = new List<string>();
            Item.GetStrukturbaumZuordnung(ItemStrukturbaumText);
            // An item whose path is shorter than this node's level cannot lie under it.
            if (m_Stufe > ItemStrukturbaumText.Count)
            {
                return false;
            }
            CStrukturbaumItem curSelItem = this;
            // Walks up from this node while stepping back through the path. For a level-2 node B
            // under A, path ["A","B","C"] compares B with entry 1, A with entry 0, and the final
            // ancestor must be the whole-list node.
            for(int N = m_Stufe - 1; N >= 0; N--)
            {
                if (curSelItem==null)
                {
                    return false;
                }
                if (CCompare.CompareNoCase(curSelItem.m_Bezeichnung, ItemStrukturbaumText[N]) != 0)
                {
                    return false;
                }
                curSelItem = curSelItem.m_Parent;
            }
            return curSelItem.IstGesamtliste();

        }
    }
}
