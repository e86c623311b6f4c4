/*
 * Page that shows a polygon set on a canvas. Tapping it can open an information dialog about the
 * tapped objects. The page uses a helper subclass whose canvas forwards touches back to the page's
 * optional info provider. The page adds the canvas, touch selection and dimension toggle to its
 * layout and toolbar.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using FenbeVan.Pages;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
  internal class CShowInfo : CDialogBaseCtrl
  {
    public CShowInfo()
      : base("Information", true)
    {
    }


    /// <summary>
    /// Information-only dialog, so it has no OK button.
    /// </summary>
    public override bool HasOKButton()
    {
      return false;
    }
  }
  public class PolygonSetCanvas_PagePolygonSet : PolygonSetCanvas
  {
    protected PagePolygonSet m_Parent;
    public PolygonSetCanvas_PagePolygonSet(T_ShowBemassung _ShowBemassung, PagePolygonSet _Parent)
      : base(_ShowBemassung, _Parent.GetUeberschriftLabel())
    {
      m_Parent = _Parent;
    }

    protected override void OnTouchPressed(List<CBaseGrafikObject> Found)
    {
      // Without an info provider, touches do nothing. The dialog is shown only when the provider
      // reports that it added content for the found objects.
      if (m_Parent.m_GetObjectInfo != null)
      {
        var Dialog = new CShowInfo();
        if (m_Parent.m_GetObjectInfo.BuildObjectInfos(Dialog, Found))
        {
          m_Parent.ShowDialog(Dialog);
        }
      }
    }
  }
  public class PagePolygonSetHelper_PagePolygonSet : PagePolygonSetHelper
  {
    protected PagePolygonSet m_Parent;
    public PagePolygonSetHelper_PagePolygonSet(CPolygonSet _PolygonSet, PagePolygonSet _Parent)
      : base(_PolygonSet, _Parent)
    {
      m_Parent = _Parent;
    }
    /// <summary>
    /// Uses the page-aware canvas so touches reach PagePolygonSet.
    /// </summary>
    protected override PolygonSetCanvas CreateSkiaCtrl()
    {
      return new PolygonSetCanvas_PagePolygonSet(T_ShowBemassung.AutoPos, m_Parent);
    }
  }
  public class PagePolygonSet : CBaseView
    {
        public PagePolygonSetHelper m_Helper;
        private string m_Title;
    public IGetObjectInfoPagePolygonSet m_GetObjectInfo;
    public PagePolygonSet(CPolygonSet _PolygonSet, string _Title, IGetObjectInfoPagePolygonSet _GetObjectInfo = null)
        {
            m_Title = _Title;
            m_Helper = new PagePolygonSetHelper_PagePolygonSet(_PolygonSet, this);
      m_GetObjectInfo = _GetObjectInfo;
        }

        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
    // Reading m_Skia here creates the canvas if it does not exist yet, so the provider receives
    // the same canvas that is added below.
    if (m_GetObjectInfo != null)
      m_GetObjectInfo.Init(m_Helper.m_Skia);
            // Clears touch effects from any earlier AddContent call before adding the canvas and
            // re-enabling selection.
            m_Helper.RemoveAllTouchEffekte();
            Parent.Children.Add(m_Helper.GetMainView());
            m_Helper.AddTouchEffekt_Selection();
        }

        protected override void AddShortcutMenueEintraege()
        {
            base.AddShortcutMenueEintraege();

            m_Helper.AddShortcutMenueEintraege();
        }

        public override string GetPageTitle()
        {
            // An empty or null title falls back to the base page title.
            if (string.IsNullOrEmpty(m_Title))
                return base.GetPageTitle();
            return m_Title;
        }
    }
}
