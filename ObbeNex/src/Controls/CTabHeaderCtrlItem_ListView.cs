/*
 * Abstract tab header item that, on first entry, builds a vertical layout holding a typed list
 * view and a hidden empty-list label, leaving subclasses to supply the item template and fill the
 * items source. UpdateUI fills the list only while its ItemsSource is null, then shows either the
 * list or the label depending on whether data exists. OnReload and UpdateListView clear
 * ItemsSource first to force that refill. Until OnFirstEnterPage has run, m_ListView is null and
 * the other methods do nothing.
 */
using ObbeNex.Base;
using ObbeNex.DataTemplates;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
  public abstract class CTabHeaderCtrlItem_ListView<T> : CTabHeaderCtrlItem
  {
    public MFListView<T> m_ListView;

    protected Label m_EmptyCtrl;

    protected abstract DataTemplate CreateDataTemplate();
    protected abstract void SetItemSource();

    public CTabHeaderCtrlItem_ListView( string _Title, string _IconID = null) : base(_Title, _IconID)
    {
    }

    protected DataTemplate CreateSimpleListeDataTemplate( string NameBinding )
    {
      return DataTemplate_SimpleText.Create(NameBinding);
    }

    public override void OnReEnter()
    {
      object i = GetSelectedItem_H();
      
      if (i != null)
      {
        // Clearing first makes the reassignment a real change, so the selection is raised again
        // instead of being ignored as the same value.
        this.m_ListView.SelectedItem = null;
        this.m_ListView.SelectedItem = i;
        this.m_ListView.ScrollTo(
           i
          , ScrollToPosition.Center
          , false);
        return;
      }
    }

    protected virtual MFListView<T> CreateListView()
    {
      MFListView<T> Result = new MFListView<T>();
      return Result;
    }

    protected virtual void InitContent( StackLayout Content )
    {

    }

    public override void OnFirstEnterPage()
    {
      base.OnFirstEnterPage();

      m_ListView = CreateListView();
      m_ListView.HorizontalOptions = LayoutOptions.FillAndExpand;
      m_ListView.VerticalOptions = LayoutOptions.FillAndExpand;
      // Subclasses supply the template; CreateSimpleListeDataTemplate is a ready-made one bound to
      // a single name.
      m_ListView.ItemTemplate = CreateDataTemplate();

      m_ListView.ItemSelected += ListView_ItemSelected;
      m_ListView.m_OnItemsSourceChange += OnListViewItemsSourceChange;
      m_ListView.m_OnItemsSourceChanged += OnListViewItemsSourceChanged;

      m_EmptyCtrl = CCommon.CreateTextLabel(GetTextEmptyList());
      m_EmptyCtrl.HorizontalOptions = LayoutOptions.FillAndExpand;
      m_EmptyCtrl.VerticalOptions = LayoutOptions.FillAndExpand;
      m_EmptyCtrl.HorizontalTextAlignment = TextAlignment.Center;
      m_EmptyCtrl.VerticalTextAlignment = TextAlignment.Center;
      m_EmptyCtrl.IsVisible = false;

      StackLayout Content = new StackLayout()
      {
        Orientation = StackOrientation.Vertical,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.FillAndExpand
      };


      m_ListView.AddTo(Content);
      Content.Children.Add(m_EmptyCtrl);

      // Runs after both children are added, so anything a subclass adds comes below them.
      InitContent(Content);

      m_Content = Content;
    }

    protected virtual void OnListViewItemsSourceChange(object sender, IList<T> Data)
    {

    }

    protected virtual void OnListViewItemsSourceChanged(object sender, IList<T> Data)
    {

    }

    protected virtual void OnItemSelected(T Item) { }

    protected virtual string GetTextEmptyList() { return "Keine Daten gefunden"; }

    private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      // When OnReload or OnReEnter clears the selection, a reference-type T arrives here as null.
      OnItemSelected((T)e.SelectedItem);
    }

    private object GetSelectedItem_H()
    {
      if (m_ListView == null)
        return null;

      return m_ListView.SelectedItem;
    }

    public T GetSelectedItem()
    {
      object o = GetSelectedItem_H();
      // Returns default(T) both when nothing is selected and when the selected object is not a T.
      if (o != null && o is T)
      {
        T Result = (T)o;
        return Result;
      }

      return default(T);
    }

    public override void OnReload()
    {
      base.OnReload();

      if (m_ListView != null)
      {
        // The selection is cleared before the source, and the null source makes the following
        // UpdateUI refill the list.
        this.m_ListView.SelectedItem = null;
        this.m_ListView.ItemsSource = null;
      }

      UpdateUI();
    }

    public override void UpdateUI()
    {
      base.UpdateUI();

      // Once a source is set, this does nothing, so callers must null ItemsSource to get fresh
      // data.
      if (m_ListView != null && m_ListView.ItemsSource == null)
      {
        SetItemSource();
        bool habe_Daten = m_ListView.HabeDaten();
        // Exactly one of the label and the list is visible after a refill.
        m_EmptyCtrl.IsVisible = !habe_Daten;
        m_ListView.IsVisible = habe_Daten;
      }
    }

    public virtual void UpdateListView()
    {
      if (m_ListView == null)
        return;

      // Any exception thrown during the refill is discarded, which can leave the list without a
      // source.
      m_ListView.ItemsSource = null;
      try
      {
        UpdateUI();
      }
      catch ( Exception )
      {
      }
    }

  }
}
