/*
 * Keeps a list item's background color and raises PropertyChanged when it is set, while subclasses
 * may override how the background and text colors are read.
 */
using System.ComponentModel;

using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class CListViewItem : IListViewItem, INotifyPropertyChanged
    {
        //
        // Public constants
        //
        public const string PropertyName_ListViewItemBkColor = "BkColor";

        //
        // Public members
        //
        public Color m_TextColor => GetTextColor();

        public event PropertyChangedEventHandler PropertyChanged;

        public Color BkColor { 
            // Reads through the virtual getter, so an override can return a color other than the
            // stored one.
            get => GetBkColor();
            set
			{
                _BkColor = value;
                // Raised after storing, so a bound view sees the new value.
                InvokePropertyChange(PropertyName_ListViewItemBkColor);
            }
        }

        //
        // Protected members
        //
        protected virtual Color GetBkColor()
        {
            return _BkColor;
        }

        protected void InvokePropertyChange(string strName)
        {
            // Does nothing when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(strName));
        }

        protected virtual Color GetTextColor()
        {
            return MFColors.m_ColorForeground;
        }

        //
        // Private members
        private Color _BkColor = Color.White;
    }
}
