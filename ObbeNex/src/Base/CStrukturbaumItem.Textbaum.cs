/*
 * Builds a tree of text nodes from lists of strings, where each list element is one level deeper
 * than the one before it. Add walks down the tree, reusing or creating inner nodes by matching
 * their text. It always appends a new leaf for the last element, and it numbers every node it
 * creates through a shared ref counter. Sort reorders each child list recursively,
 * GetAsLinearArray flattens the tree in pre-order, and GetAsOneStringWithLinebreaks joins the
 * texts with optional hide markers on leaves and padding spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ObbeNex.Base
{
public class CStrukturbaumItem
    {
    public CStrukturbaumItem Parent;

    public List<CStrukturbaumItem> m_Childs;
    private string Text;
    private int m_Level;
    private int m_LfdNr;

    public CStrukturbaumItem(CStrukturbaumItem _Parent, int _Level, string _Text, int _LfdNr)
        {
        Parent = _Parent;
        Text = _Text;
        m_Level = _Level;
        m_LfdNr = _LfdNr;
        m_Childs = new List<CStrukturbaumItem>();
        }

    public virtual string GetAsText()
        {
        return Text;
        }

    public virtual bool IstGesamtliste()
        {
        return false;
        }

    public void RemoveLineBreaks()
        {
        bool bMarkExt = LineBreakHelper.ContainsMarker(Text);

        if (bMarkExt)
            LineBreakHelper.RemoveLineBreaks(ref Text);
        }

    /// <summary>
    /// Example: on the root, Add(0, ["A","B","C"], ...) finds or creates "A", then "B" under it,
    /// then adds "C" under "B". Repeating the call reuses "A" and "B" but gives "B" a second "C"
    /// leaf. LfdNr is raised once for each node created.
    /// </summary>
    public void Add(int Level, List<String> TextArray, bool bSorted, ref int LfdNr)
        {
        // Once Level reaches the last path element, that element is added as a leaf and the
        // recursion ends.
        if (Level >= TextArray.Count - 1)
            {//Element einsortieren
            ObbeNex.Base.CStrukturbaumItem TreeElement = this;
            var Text = TextArray[Level];

            LfdNr++;
            AddOneElement(Text, TreeElement, bSorted, LfdNr);

            return;
            }

        var Str = TextArray[Level];

        CStrukturbaumItem LastItem = null;

        foreach (var t in m_Childs)
            {
            // Inner levels reuse the first child whose text compares equal, so one path element
            // never produces two sibling inner nodes.
            if (t.Text.CompareTo(Str) == 0)
                {
                LastItem = t;
                break;
                }
            }

        if (LastItem == null)
            {
            LfdNr++;
            LastItem = AddOneElement(Str, this, bSorted, LfdNr);
            }

        //es geht in der Ausprägung eine Ebene weiter

        LastItem.Add(Level + 1, TextArray, bSorted, ref LfdNr);
        }


    public void GetAsLinearArray(List<CStrukturbaumItem> Array)
        {
        // Pre-order: a node comes before its subtree, so the node this is called on is the first
        // entry.
        Array.Add(this);

        foreach (var v in m_Childs)
            v.GetAsLinearArray(Array);
        }

    public void Sort()
        {
        bool bCompareCreator = false;
        bool bCompareCustomer = false;

        // Children are sorted before their own list, so the whole tree is sorted bottom-up. One
        // child text containing a marker picks the comparer for all siblings, and
        // c_SchraegerStrich takes precedence over the two-part marker.
        foreach (var v in m_Childs)
            {
            v.Sort();

            if (v.Text.Contains("" + CLanguageHelper.c_SchraegerStrich))
                bCompareCreator = true;
            else if (v.Text.Contains("" + CLanguageHelper.c_BinnenZeichen_Min + CLanguageHelper.c_BinnenZeichen_Doubledot))
                bCompareCustomer = true;
            }

        if (bCompareCreator)
            m_Childs.Sort((a, b) => { return CreatorCompare(a.Text, b.Text); });
        else if (bCompareCustomer)
            m_Childs.Sort((a, b) => { return CustomerCompare(a.Text, b.Text); });
        else
            m_Childs.Sort((a, b) => { return a.Text.CompareTo(b.Text); });
        }

    /// <summary>
    /// Texts are compared from the first c_SchraegerStrich onwards, marker included, so whatever
    /// comes before the marker has no effect on the order. A text without the marker is compared as
    /// a whole.
    /// </summary>
    public static int CreatorCompare(String a, String b)
        {
        var Pos = a.IndexOf("" + CLanguageHelper.c_SchraegerStrich);
        if (Pos >= 0)
            {
            a = a.Substring(Pos);
            }

        Pos = b.IndexOf("" + CLanguageHelper.c_SchraegerStrich);
        if (Pos >= 0)
            {
            b = b.Substring(Pos);
            }

        return a.CompareTo(b);
        }

    public static int CustomerCompare(String a, String b)
        {
        var Pos = a.IndexOf(CLanguageHelper.c_BinnenZeichen_Min + CLanguageHelper.c_BinnenZeichen_Doubledot);
        if (Pos >= 0)
            {
            a = a.Substring(Pos);
            }

        Pos = b.IndexOf(CLanguageHelper.c_BinnenZeichen_Min + CLanguageHelper.c_BinnenZeichen_Doubledot);
        if (Pos >= 0)
            {
            b = b.Substring(Pos);
            }

        return a.CompareTo(b);
        }

    public void GetAsOneStringWithLinebreaks(StringBuilder builder, ref int iFilterCntid, bool bWithLineBreaks)
        {
        foreach (var v in m_Childs)
            {
            // Padding is 8 spaces per level above 1, e.g. level 3 gives 16 spaces. At level 1 or
            // lower the padding loop adds nothing.
            int iLen = 4 * (v.m_Level - 1) * 2;

            builder.Append(v.GetAsText());

            v.GetAsOneStringWithLinebreaks(builder, ref iFilterCntid, bWithLineBreaks);

            // Only leaves get a hide marker with the running counter; passing a negative
            // iFilterCntid switches the markers off.
            if (v.m_Childs.Count == 0 && iFilterCntid >= 0)
                {
                builder.Append(CMeta.c_MetaHideEntryMarker_Start + iFilterCntid + CMeta.c_MetaHideEntryMarker_End);
                iFilterCntid++;
                }

            if (bWithLineBreaks)
                {
                for (int i = 0; i < iLen; i++)
                    builder.Append(' ');
                }
            }
        }

    private CStrukturbaumItem AddOneElement(string NewText, CStrukturbaumItem Parent, bool bSorted, int LfdNr = -1)
        {
        var Pos = 0;

        // A sorted insert goes before the first child with a greater text, so an equal text lands
        // after its existing equals.
        if (bSorted)
            {
            while (Pos < m_Childs.Count)
                {
                if (NewText.CompareTo(m_Childs[Pos].Text) < 0)
                    break;
                Pos++;
                }
            }
        else
            Pos = m_Childs.Count;


        var Item = new CStrukturbaumItem(Parent, Parent.m_Level + 1, NewText, LfdNr);

        Parent.m_Childs.Insert(Pos, Item);

        return Item;
        }


    }


}
