/*
 * Provides a rectangular sample for previewing and choosing a polygon hatch style.
 * CSkiaPolygonStyle draws that rectangle with the properties of a given polygon, copied in at each
 * paint. Its OnClickedStyle fills a CPolygonStyleWahl dialog with one rectangle per hatch style
 * and reports the picked style and color through a T_Changed callback.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
  /// <summary>
  /// Polygon set holding one Breite×Hoehe rectangle, 10×3 by default. Its edges chain
  /// v1→v2→v3→v4→v1, and the polygon holds the same edge objects as the set, in that order.
  /// </summary>
  public class CRechteckHelper : CPolygonSet
  {
    internal CVertex v1, v2, v3, v4;
    internal CEdge e1, e2, e3, e4;
    internal CPolygon Rechteck;
    public CRechteckHelper(double Breite=10, double Hoehe=3)
    {
      Vertices.Add(v1 = new CVertex(0, 0, 0));
      Vertices.Add(v2 = new CVertex(Breite, 0, 0));
      Vertices.Add(v3 = new CVertex(Breite, Hoehe, 0));
      Vertices.Add(v4 = new CVertex(0, Hoehe, 0));
      Edges.Add(e1 = new CEdge(v1, v2));
      Edges.Add(e2 = new CEdge(v2, v3));
      Edges.Add(e3 = new CEdge(v3, v4));
      Edges.Add(e4 = new CEdge(v4, v1));
      Polygone.Add(Rechteck = new CPolygon());
      Rechteck.Edges.AddRange(Edges);
      
    }
  }
  public class CSkiaPolygonStyle : FenbeVan.BasePolygon.PolygonSetCanvas
  {
    public FenbeVan.BasePolygon.CPolygon m_Cur;
    CRechteckHelper m_RechteckHelper;
    internal bool m_bShowAsSelected = false;
    public CSkiaPolygonStyle(FenbeVan.BasePolygon.CPolygon _Cur, View _XamarinFormsViewForDPI)
      : base(FenbeVan.BasePolygon.T_ShowBemassung.Ohne, _XamarinFormsViewForDPI)
    {
      m_PolygonSet = m_RechteckHelper = new CRechteckHelper();
      HeightRequest = 2 * CCommon.DefaultCtrlFontSize;
      m_Cur = _Cur;
    }

    protected override Xamarin.Forms.Color GetBKColor()
    {
      if (m_bShowAsSelected) return MFColors.m_MFBlau;
      return base.GetBKColor();
    }
    protected override void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
    {
      // Copying at paint time lets the preview follow later changes to m_Cur after a redraw.
      m_RechteckHelper.Rechteck.CopyEigenschaftenFrom(m_Cur);
      base.SkiaCtrl_PaintSurface(sender, args);
    }

    public delegate void T_Changed(T_HatchStyle s, Color c);
    public void OnClickedStyle(ObbeNex.Pages.PageBaseWithProgress Parent, Color Clr, T_Changed  OnChanged)
    {
      // Transparent or white becomes black. This substituted color is used for the samples and is
      // also the color OnChanged receives.
      if (Color.Transparent.Equals(Clr) || Color.White.Equals(Clr))
        Clr = Color.Black;
      List<CPolygon> Auswahl = new List<CPolygon>();
      // One sample per hatch style, from HatchStyle_NORMAL to HatchStyle_DIAGONAL_RECHTS. The
      // samples carry only color and style, not m_Cur's other properties.
      for (var i=T_HatchStyle.HatchStyle_NORMAL; i <= T_HatchStyle.HatchStyle_DIAGONAL_RECHTS; i++)
      {
        var f = new CRechteckHelper();
        f.Rechteck._ForegroundColor = Clr;
        f.Rechteck.Style = i;
        Auswahl.Add(f.Rechteck);
      }
      CPolygonStyleWahl Dlg = new CPolygonStyleWahl(Parent, m_Cur.Style, Auswahl, (p) => { OnChanged(p.Style, Clr); });
      Parent.ShowDialog(Dlg);
    }
  }
  internal class CPolygonStyleWahl : ObbeNex.Base.CDialogBaseCtrl
  {
    public CPolygonStyleWahl(ObbeNex.Pages.PageBaseWithProgress Parent, T_HatchStyle CurStyle, List<CPolygon > Auswahl, Action < CPolygon> Action) : base("Auswahl", true)
    {
      foreach (var e in Auswahl)
      {
        var sl = new CSkiaPolygonStyle(e, Parent.GetUeberschriftLabel());
        // Only the hatch style decides which entry is highlighted. Tapping closes the dialog
        // before Action runs.
        sl.m_bShowAsSelected = e.Style == CurStyle;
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
}
