/*
 * Edits which other polygons of the set are the deduction areas (Abzugsflaechen) of one polygon.
 * The list view shows a checkbox row for every other polygon, pre-checked from the current list,
 * and taps only toggle the rows. HasData rejects a choice that would let the polygon reach itself
 * through chained deduction areas. OnUpdateData then rebuilds the list from the checked rows.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;
using ObbeNex.DocView;
using ObbeNex.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using FenbeVan.BasePolygon;

namespace FenbeVan.Pages
{
  internal class CListViewEntry_AbzugVon : CListViewItemForSelection
  {
    internal CPolygon m_Polygon;

    public CListViewEntry_AbzugVon(CPolygon _Polygon) : base(null)
    {
      m_Polygon = _Polygon;
    }
    public override String GetText()
    {
      // A null or empty name shows as "unbenannt".
      if (!String.IsNullOrEmpty(m_Polygon.Name))
        return m_Polygon.Name;
      return "unbenannt";
    }
    internal static DataTemplate CreateDataTemplate()
    {
      return DataTemplate_SimpleTextMitCheckbox.Create();
    }
  }
  internal class CFrameContent_ListView_AbzugVon : CFrameContent_RealListView<CListViewEntry_AbzugVon>
  {
    protected CTabHeaderCtrlItem_BearbeitenPolygon_AbzugVon m_Tab;
    CPolygon m_Polygon;
    CPolygonSet m_PolygonSet;
    public List<CListViewEntry_AbzugVon> Zeilen = new List<CListViewEntry_AbzugVon>();
    public CFrameContent_ListView_AbzugVon(CTabHeaderCtrlItem_BearbeitenPolygon_AbzugVon _Tab, CPolygon _Polygon, CPolygonSet _PolygonSet) : base(_Tab.m_Parent as ObbeNex.Pages.PageBaseWithProgress, "", CListViewEntry_AbzugVon.CreateDataTemplate())
    {
      m_Tab = _Tab;
      m_PolygonSet = _PolygonSet;
      m_Polygon = _Polygon;
      foreach (var p in m_PolygonSet.Polygone)
      {
        // The edited polygon is skipped by reference, so it cannot be checked as its own deduction
        // area directly.
        if (ReferenceEquals(p, m_Polygon))
          continue;
        var pEntry = new CListViewEntry_AbzugVon(p);
        pEntry.m_ListItemChecked = m_Polygon.Abzugsflaechen.Contains(p);
        Zeilen.Add(pEntry);
      }
    }
    protected override List<CListViewEntry_AbzugVon> GetGesamtArray()
    {
      return Zeilen;
    }

    protected override void OnItemSelected(CListViewEntry_AbzugVon item)
    {
      // A tap only changes the row and marks the dialog modified. The polygon's list is rewritten
      // later, in OnUpdateData.
      item.SetCheck(T_SelectAll.SA_TOGGLE);
      m_Tab.m_Parent.m_OkCancelHelper.SetModified(true);
    }
  }
  internal class CTabHeaderCtrlItem_BearbeitenPolygon_AbzugVon : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab
  {
    CPolygon m_Polygon;
    CFrameContent_ListView_AbzugVon m_ListViewContent;

    public CTabHeaderCtrlItem_BearbeitenPolygon_AbzugVon(ObbeNex.Pages.CTabbedDialogBaseView _Parent, CPolygon _Polygon, CPolygonSet _PolygonSet) : base(_Parent, _Polygon, _PolygonSet, "Abzug von")
    {
      m_Polygon = _Polygon;
    }

    private void SetNeueAbzugsflaechen()
    {
      // Before GetFrameContentList has created the list view there are no rows, and the current
      // list stays as it is.
      if (m_ListViewContent == null)
        return;
      m_Polygon.Abzugsflaechen.Clear();
      foreach(var Item in m_ListViewContent.Zeilen)
      {
        if(Item.m_ListItemChecked)
          m_Polygon.Abzugsflaechen.Add(Item.m_Polygon);
      }
    }

    /// <summary>
    /// Applies the checked rows for a moment, collects the transitive closure of their deduction
    /// areas, then restores the old list so that validation leaves the data untouched. Returns
    /// false if the closure contains the edited polygon. For example, A checks B, B deducts C and C
    /// deducts A.
    /// </summary>
    private bool CanSetAbzugsflaechen()
    {
      List<CPolygon> OldAbzugsflaechen = new List<CPolygon>();
      OldAbzugsflaechen.AddRange(m_Polygon.Abzugsflaechen);
      SetNeueAbzugsflaechen();
      List<CPolygon> AllCheckedAbzugsflaechen = new List<CPolygon>();
      AllCheckedAbzugsflaechen.AddRange(m_Polygon.Abzugsflaechen);

      bool NewChecked = true;
      while(NewChecked)
      {
        NewChecked = false;
        // Count is reread on each step, so polygons appended during a pass are expanded in that
        // same pass. Contains keeps duplicates out, so the loop ends once no new polygon appears.
        for (int iCur = 0; iCur < AllCheckedAbzugsflaechen.Count; iCur++)
        {
          CPolygon Cur = AllCheckedAbzugsflaechen[iCur];
          foreach (var AufCur in Cur.Abzugsflaechen)
          {
            if(!AllCheckedAbzugsflaechen.Contains(AufCur))
            {
              NewChecked = true;
              AllCheckedAbzugsflaechen.Add(AufCur);
            }
          }
        }
      }
      m_Polygon.Abzugsflaechen.Clear();
      m_Polygon.Abzugsflaechen.AddRange(OldAbzugsflaechen);
      return !AllCheckedAbzugsflaechen.Contains(m_Polygon);
    }
    public override bool HasData(out string Fehlermeldung)
    {
      if(!CanSetAbzugsflaechen())
      {
        Fehlermeldung = "Es gibt eine Rekursion bei den Abzugsflächen.";
        return false;
      }
      Fehlermeldung = "";
      return true;
    }
    public override void OnUpdateData()
    {
      SetNeueAbzugsflaechen();
    }
    protected override void GetFrameContentList(List<CFrameContent> content)
    {
      m_ListViewContent = new CFrameContent_ListView_AbzugVon(this, m_Polygon, m_PolygonSet);
      content.Add(m_ListViewContent);
    }
  }
}
