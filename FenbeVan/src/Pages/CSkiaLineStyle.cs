/*
 * Lets the user edit one polygon edge: its length, its angles to the preceding edge, the
 * horizontal and the vertical, and its color, line thickness and dash style. The edits go to a
 * working edge that shares the original's start vertex but has its own copied end vertex. The
 * original is changed only when OnUpdateData copies the end point and the style back. Thickness
 * and style rows show a CSkiaLineStyle preview. Tapping one opens a CEdgeStyleWahl dialog of
 * sample edges, and picking a sample writes its value into the working edge and calls the change
 * callback.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
  /// <summary>
  /// Preview canvas that draws a fixed horizontal sample edge styled like m_CurEdge, and opens the
  /// pickers that change m_CurEdge.
  /// </summary>
  public class CSkiaLineStyle : FenbeVan.BasePolygon.PolygonSetCanvas
  {
    protected FenbeVan.BasePolygon.CEdge m_Edge;
    public FenbeVan.BasePolygon.CEdge m_CurEdge;
    internal bool m_bShowAsSelected = false;
    public CSkiaLineStyle(FenbeVan.BasePolygon.CEdge _CurEdge, View _XamarinFormsViewForDPI)
      : base(FenbeVan.BasePolygon.T_ShowBemassung.Ohne, _XamarinFormsViewForDPI)
    {
      // The sample runs from (0,0,0) to (10,0,0) and is the only edge in the canvas's own polygon
      // set.
      m_Edge = new FenbeVan.BasePolygon.CEdge(new FenbeVan.BasePolygon.CVertex(), new FenbeVan.BasePolygon.CVertex(10, 0, 0));
      m_PolygonSet = new FenbeVan.BasePolygon.CPolygonSet();
      m_PolygonSet.Edges.Add(m_Edge);
      HeightRequest = 2 * CCommon.DefaultCtrlFontSize;
      m_CurEdge = _CurEdge;
    }

    protected override Xamarin.Forms.Color GetBKColor()
    {
      if (m_bShowAsSelected) return MFColors.m_MFBlau;
      return base.GetBKColor();
    }
    protected override void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
    {
      // Properties are copied right before drawing, so a later change to m_CurEdge shows after
      // InvalidateSurface without rebuilding the canvas.
      m_Edge.CopyEigenschaftenFrom(m_CurEdge);
      base.SkiaCtrl_PaintSurface(sender, args);
    }
    public void OnClickedThickness(ObbeNex.Pages.PageBaseWithProgress Parent, Color Clr, Action OnChanged)
    {
      List<FenbeVan.BasePolygon.CEdge> Auswahl = new List<FenbeVan.BasePolygon.CEdge>();
      // These are the thickness choices. Each sample copies the current edge's other properties
      // and the given color, so the entries differ only in thickness.
      foreach (var i in new int[] { 0, 2, 3, 4, 5, 6, 8 })
      {
        var f = new FenbeVan.BasePolygon.CEdge(new FenbeVan.BasePolygon.CVertex(), new FenbeVan.BasePolygon.CVertex(10, 0, 0));
        f.CopyEigenschaftenFrom(m_CurEdge);
        f._ForegroundColor = Clr;
        f.Liniendicke = i;
        Auswahl.Add(f);
      }
      // Only the thickness is taken from the picked sample, not its color or style.
      WaehleLinie(Parent, Auswahl, (e) =>
      {
        m_CurEdge.Liniendicke = e.Liniendicke;
        OnChanged();
      });
    }
    public void OnClickedStyle(ObbeNex.Pages.PageBaseWithProgress Parent, Color Clr, Action OnChanged)
    {
      List<FenbeVan.BasePolygon.CEdge> Auswahl = new List<FenbeVan.BasePolygon.CEdge>();
      // Increments the enum from DL_SOLID to DL_SAEGEZAHN, so every numeric value between the two
      // becomes a sample.
      for (var i = FenbeVan.BasePolygon.CDashLine.T_DashTyp.DL_SOLID; i <= FenbeVan.BasePolygon.CDashLine.T_DashTyp.DL_SAEGEZAHN; i++)
      {
        var f = new FenbeVan.BasePolygon.CEdge(new FenbeVan.BasePolygon.CVertex(), new FenbeVan.BasePolygon.CVertex(10, 0, 0));
        f.CopyEigenschaftenFrom(m_CurEdge);
        f._ForegroundColor = Clr;
        f.m_LinienStyle = i;
        Auswahl.Add(f);
      }
      WaehleLinie(Parent, Auswahl, (e) =>
      {
        m_CurEdge.m_LinienStyle = e.m_LinienStyle;
        OnChanged();
      });
    }
    private void WaehleLinie(ObbeNex.Pages.PageBaseWithProgress Parent, List<FenbeVan.BasePolygon.CEdge> Auswahl, Action<FenbeVan.BasePolygon.CEdge> cmd)
    {
      CEdgeStyleWahl Dlg = new CEdgeStyleWahl(m_CurEdge, Parent, Auswahl, cmd);
      Parent.ShowDialog(Dlg);
    }
  }
  /// <summary>
  /// Dialog with one framed CSkiaLineStyle per sample edge. Tapping a frame closes the dialog and
  /// then passes that sample to Action.
  /// </summary>
  internal class CEdgeStyleWahl : ObbeNex.Base.CDialogBaseCtrl
  {
    public CEdgeStyleWahl(FenbeVan.BasePolygon.CEdge CurEdge, ObbeNex.Pages.PageBaseWithProgress Parent, List<FenbeVan.BasePolygon.CEdge> Auswahl, Action<FenbeVan.BasePolygon.CEdge> Action) : base("Auswahl", true)
    {
      foreach (var e in Auswahl)
      {
        var sl = new CSkiaLineStyle(e, Parent.GetUeberschriftLabel());
        // An entry is highlighted only if both thickness and style match CurEdge. Because each
        // sample copied the other property from it, one property decides in practice.
        sl.m_bShowAsSelected = (e.Liniendicke == CurEdge.Liniendicke) && (e.m_LinienStyle == CurEdge.m_LinienStyle);
        var f = new Frame() { Content = sl };
        f.BorderColor = sl.m_bShowAsSelected ? MFColors.m_MFBlau : MFColors.m_GetGrayColor;
        f.BackgroundColor = MFColors.m_ColorWindowBackground;
        f.CornerRadius = 5;
        f.Padding = 5;
        CCommon.AddTapGesture(f, () => { Parent.CloseDialog(false); Action(e); }, null);
        Add(f);
      }
    }
  }
  public class CTabHeaderCtrlItem_BearbeitenEdge_MainTab : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab
  {
    FenbeVan.BasePolygon.CEdge m_Edge;
    FenbeVan.BasePolygon.CEdge m_Vorgaenger;
    FenbeVan.BasePolygon.CEdge m_Horizontal;
    FenbeVan.BasePolygon.CEdge m_Vertikal;
    /// <summary>
    /// Direction vector of the original predecessor edge. SetLaenge resets the reference edge to it
    /// before each rescale.
    /// </summary>
    double m_VorgaengerDX, m_VorgaengerDY;
    /// <summary>
    /// Copy of the edited edge's end vertex. Length and angle edits move only this copy, and
    /// OnUpdateData writes it back.
    /// </summary>
    FenbeVan.BasePolygon.CVertex m_p2;
    internal FenbeVan.BasePolygon.CEdge m_CurEdge;
    CSkiaLineStyle m_SkiaThickness;
    CSkiaLineStyle m_SkiaStyle;
    public CTabHeaderCtrlItem_BearbeitenEdge_MainTab(ObbeNex.Pages.CTabbedDialogBaseView _Parent, FenbeVan.BasePolygon.CEdge _Edge, FenbeVan.BasePolygon.CPolygonSet _PolygonSet) : base(_Parent, _Edge, _PolygonSet)
    {
      m_Edge = _Edge;
      m_p2 = m_Edge.p2.CreateCopy();
      // The working edge shares the original p1 object but ends at m_p2, so its length and angle
      // follow every move of m_p2.
      m_CurEdge = new FenbeVan.BasePolygon.CEdge(m_Edge.p1, m_p2);
      m_CurEdge.CopyEigenschaftenFrom(m_Edge);
      // The predecessor is the edge before _Edge in a polygon that contains it, wrapping from
      // index 0 to the last edge. If a second polygon also contains the edge, no predecessor is
      // used and its angle row is omitted.
      foreach (var p in _PolygonSet.Polygone)
      {
        var index = p.Edges.IndexOf(_Edge);
        if (index >= 0)
        {
          index--;
          if (index < 0)
            index = p.Edges.Count - 1;
          if (m_Vorgaenger != null)
          {
            m_Vorgaenger = null;      // alle vorgänger unterschiedlich ==> führt zu Fehler
            break;
          }
          else
            m_Vorgaenger = p.Edges[index];
        }
      }
      if (m_Vorgaenger != null)
      {
        m_VorgaengerDX = m_Vorgaenger.p2.x - m_Vorgaenger.p1.x;
        m_VorgaengerDY = m_Vorgaenger.p2.y - m_Vorgaenger.p1.y;
        // The predecessor is replaced by a reference edge from this edge's p1 with the
        // predecessor's direction, then scaled by the length ratio. For example, a predecessor
        // vector (3,4) of length 5 and an edge of length 10 give a ratio of 2.
        m_Vorgaenger = new FenbeVan.BasePolygon.CEdge(m_Edge.p1, new FenbeVan.BasePolygon.CVertex(m_Edge.p1.x + m_VorgaengerDX, m_Edge.p1.y + m_VorgaengerDY, 0));
        m_Vorgaenger.p2.CopyKoordinaten(m_Vorgaenger.GetPointOnEdge(m_Edge.GetLaenge() / m_Vorgaenger.GetLaenge()));
      }

      // The horizontal (toward +x) and vertical (toward −y) references also start at p1 and take
      // the edge's length. This keeps their ends on the same circle as m_p2, which GetWinkel and
      // SetWinkel depend on.
      m_Horizontal = new FenbeVan.BasePolygon.CEdge(m_Edge.p1, new FenbeVan.BasePolygon.CVertex(m_Edge.p1.x + m_Edge.GetLaenge(), m_Edge.p1.y, 0));
      m_Vertikal = new FenbeVan.BasePolygon.CEdge(m_Edge.p1, new FenbeVan.BasePolygon.CVertex(m_Edge.p1.x, m_Edge.p1.y - m_Edge.GetLaenge(), 0));
    }
    private double GetLaenge()
    {
      return m_Edge.p1.GetLaenge(m_p2);
    }

    private void SetLaenge(double L)
    {
      // The new end lies on the line of the original m_Edge at fraction L over its length. For
      // example, L=5 on an edge of length 10 gives fraction 0.5. The direction comes from m_Edge,
      // not m_CurEdge.
      FenbeVan.BasePolygon.CVertex NewP2 = m_Edge.GetPointOnEdge(L / m_Edge.GetLaenge());
      m_p2.CopyKoordinaten(NewP2);
      // The references are brought to the new working length so that they keep matching m_p2's
      // radius.
      m_Horizontal.p2.x = m_Edge.p1.x + m_CurEdge.GetLaenge();
      m_Vertikal.p2.y = m_Edge.p1.y - m_CurEdge.GetLaenge();
      if (m_Vorgaenger != null)
      {
        // The predecessor reference is reset to its stored vector before scaling to L, so each
        // rescale starts from the same base rather than the previous length.
        m_Vorgaenger.p2.x = m_Edge.p1.x + m_VorgaengerDX;
        m_Vorgaenger.p2.y = m_Edge.p1.y + m_VorgaengerDY;
        NewP2 = m_Vorgaenger.GetPointOnEdge(L / m_Vorgaenger.GetLaenge());
        m_Vorgaenger.p2.CopyKoordinaten(NewP2);
      }
    }
    protected string GetTextWinkel(double Val, bool bMitEinheit = true)
    {
      string r = CCommon.FormatLocale_OhneNullenAmEnde(Val, 2, false);
      if (bMitEinheit)
        r += " °";
      return r;
    }

    /// <summary>
    /// Returns the signed angle in degrees between reference e and the working edge. The unsigned
    /// Delta is applied both ways around e.p1, and the sign comes from whichever rotated end lies
    /// closer to m_p2. For example, Delta π/2 yields +90 or −90.
    /// </summary>
    private double GetWinkel(FenbeVan.BasePolygon.CEdge e)
    {
      double Delta = m_CurEdge.GetAngle(e);
      var p1 = FenbeVan.BasePolygon.CVertex.DrehePunkt2D(e.p1, e.p2, e.GetLaenge(), Delta);
      var p2 = FenbeVan.BasePolygon.CVertex.DrehePunkt2D(e.p1, e.p2, e.GetLaenge(), -Delta);

      double L1 = p1.GetLaenge(m_p2), L2 = p2.GetLaenge(m_p2);
      if (L1 < L2)
        return (180 * Delta / Math.PI);
      else
        return (-180 * Delta / Math.PI);
    }

    /// <summary>
    /// Converts w degrees to radians and rotates e's end about e.p1 into m_p2. Because p1 is
    /// shared, the working edge takes that direction and e's length.
    /// </summary>
    private void SetWinkel(double w, FenbeVan.BasePolygon.CEdge e)
    {
      var Neu = FenbeVan.BasePolygon.CVertex.DrehePunkt2D(e.p1, e.p2, e.GetLaenge(), Math.PI * w / 180);
      m_p2.CopyKoordinaten(Neu);
    }
    /// <summary>
    /// Adds a row that shows the angle to e and edits it. A null reference or one shorter than 0.1
    /// gets no row.
    /// </summary>
    private void AddWinkel(String Title, FenbeVan.BasePolygon.CEdge e)
    {
      if (e == null)
        return;
      if (Math.Abs(e.GetLaenge()) < 0.1)    // falls Randlinien hier auch auftauchen
        return;
      m_MainGrid.AddInput(Title,
      () => { return GetTextWinkel(GetWinkel(e), true); },
      () => { OnClickedMoveVal(Title, GetWinkel(e), (v) => { SetWinkel(v, e); }, 2); });
    }

    protected override void AddInput()
    {
      base.AddInput();
      // Length and angle rows appear only when editing is not limited to color and style. The
      // color row and both preview rows are always added.
      if (!m_bNurFarbeStil)
      {
        m_MainGrid.AddInput("Länge",
        () => { return GetTextMoveVal(GetLaenge(), true); },
                () => { OnClickedMoveVal("Länge", GetLaenge(), SetLaenge, 3); });
        AddWinkel("zum Vorgänger", m_Vorgaenger);
        AddWinkel("zur Horizontalen", m_Horizontal);
        AddWinkel("zur Vertikalen", m_Vertikal);
      }
      AddCtrlFarbe();
      // Both previews draw m_CurEdge itself, so their pickers and redraws act on the working edge.
      m_SkiaThickness = new CSkiaLineStyle(m_CurEdge, ((ObbeNex.Pages.PageBaseWithProgress)m_Parent).GetUeberschriftLabel());
      m_SkiaStyle = new CSkiaLineStyle(m_CurEdge, ((ObbeNex.Pages.PageBaseWithProgress)m_Parent).GetUeberschriftLabel());

      m_MainGrid.AddInput("Stärke",
      () => { return ""; },
      () => { OnClickedThickness(); },
      null, m_SkiaThickness);
      m_MainGrid.AddInput("Stil",
      () => { return ""; },
      () => { OnClickedStyle(); },
      null, m_SkiaStyle);
    }
    protected override void OnChangedNow()
    {
      base.OnChangedNow();
      // The color row's value goes into the working edge first, so the redrawn previews show it.
      m_CurEdge._ForegroundColor = m_Foreground;
      m_SkiaThickness.InvalidateSurface();
      m_SkiaStyle.InvalidateSurface();
    }
    private void OnClickedThickness()
    {
      m_SkiaThickness.OnClickedThickness(m_Parent, m_Foreground, OnChanged);
    }
    private void OnClickedStyle()
    {
      m_SkiaStyle.OnClickedStyle(m_Parent, m_Foreground, OnChanged);
    }

    /// <summary>
    /// Only CEdge objects are updated; any other graphic object passed here is left unchanged.
    /// </summary>
    public override void OnUpdateDataNurFarbeStil(FenbeVan.BasePolygon.CBaseGrafikObject o)
    {
      if (o is FenbeVan.BasePolygon.CEdge)
        OnUpdateDataNurFarbeStil(o as FenbeVan.BasePolygon.CEdge);
    }
    private void OnUpdateDataNurFarbeStil(FenbeVan.BasePolygon.CEdge e)
    {
      e._ForegroundColor = m_Foreground;
      e.Liniendicke = m_CurEdge.Liniendicke;
      e.m_LinienStyle = m_CurEdge.m_LinienStyle;
    }    

    public override void OnUpdateData()
    {
      base.OnUpdateData();
      // Only the coordinates of the existing p2 object change; the vertex object itself is kept.
      m_Edge.p2.CopyKoordinaten(m_p2);
      OnUpdateDataNurFarbeStil(m_Edge);
    }
  }
}
