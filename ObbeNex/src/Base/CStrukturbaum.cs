/*
 * Keeps a tree of text lists under a hidden root item and can flatten it into a list. Each Add
 * starts at level 0 and passes the running number by reference, so the callee can advance it
 * across calls.
 */
using System;
using System.Collections.Generic;

namespace ObbeNex.Base
{
public class CStrukturbaum
    {
    private CStrukturbaumItem_Gesamtliste m_Gesamt = new();
    private int m_LfdNr = 0;

    public CStrukturbaum()
        {
        }

    public void Add(List<string> TextArray, bool bSorted = true)
        {
        m_Gesamt.Add(0, TextArray, bSorted, ref m_LfdNr);
        }

    public void GetAsLinearArray(List<CStrukturbaumItem> Array)
        {
        m_Gesamt.GetAsLinearArray(Array);
        }

    /// <summary>
    /// The root node: it has empty text and reports true from IstGesamtliste, which lets the rest
    /// of the code tell it apart from normal items.
    /// </summary>
    class CStrukturbaumItem_Gesamtliste : CStrukturbaumItem
        {
        public CStrukturbaumItem_Gesamtliste()
            : base(null, 0, "Gesamtliste", -1)
            {}

        public override string GetAsText()
            {
            return "";
            }

        public override bool IstGesamtliste()
            {
            return true;
            }
        }

    }
}
