/*
 * Abstract base for list view items that adds search matching, structure tree assignment, ordering
 * and change notification to XML complex data. Subclasses supply those three abstract members,
 * while background colour changes raise PropertyChanged so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;
using ObbeNex.XMLHelper;

namespace ObbeNex.Base
{
  public abstract class CStammdatenListViewItem : XmlElementComplexData, IMatchSuchbegriff, IItemMitStrukturbaum, IListViewItem, ICompareItem, INotifyPropertyChanged
  {
    public abstract bool Match(string Suchbegriff);
    public abstract void GetStrukturbaumZuordnung(List<string> Array);
    public abstract int Compare(ICompareItem rhs);

    public CStammdatenListViewItem(String _Name) : base(_Name) {  }

    public event PropertyChangedEventHandler PropertyChanged;

    private Color _BkColor = Color.Transparent;
    public Color BkColor
    {
      get { return _BkColor; }
      // The setter goes through the virtual method, so subclasses can intercept every colour
      // change.
      set { SetListViewItemBkColor(value); }
    }

    protected virtual void SetListViewItemBkColor(Color value)
    {
       _BkColor = value;
       // The event name must match the property name, or bindings will not update.
       PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("BkColor"));
    }

    public virtual CBitArray GetBitArray()
    {
      // The base returns null, so callers must handle items without a bit array.
      return null;
    }

  }
}
