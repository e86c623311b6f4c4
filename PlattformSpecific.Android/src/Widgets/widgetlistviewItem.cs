/*
 * Carries one widget row's data (text, reference, bold flag and icon id) and can be written to and
 * rebuilt from an Android Parcel. WriteToParcel writes four fields in a fixed order, and the
 * Parcel constructor reads them back in that same order. Both methods must stay in step, or fields
 * would be read into the wrong place. The exported CREATOR field is what Android looks up to
 * rebuild instances through WidgetListViewItemCreator.
 */
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using PlattformSpecific.Android;
using PlattformSpecific.Android.Base;

namespace PlattformSpecific.Android.Widgets
{
    //https://stackoverflow.com/questions/16046013/how-to-pass-custom-object-in-bundle
    //https://stackoverflow.com/questions/7181526/how-can-i-make-my-custom-objects-parcelable
    public class WidgetListViewItem : Java.Lang.Object, IParcelable
    {
        public CWidgetData m_Data;

        //https://developer.android.com/reference/android/os/Parcelable.Creator
        [Java.Interop.ExportField("CREATOR")]
        public static WidgetListViewItemCreator InititalizeCreator()
        {
            return new WidgetListViewItemCreator();
        }

        public WidgetListViewItem(CWidgetData _Data)
        {
            m_Data = _Data;
        }

        protected WidgetListViewItem(Parcel source)
        {
            // The data object is created empty and then filled field by field, in the order
            // WriteToParcel writes them.
            m_Data = new CWidgetData(null, null, false);
            m_Data.Textzeile = source.ReadString();
            m_Data.ItemRefData = source.ReadString();
            // The bool travels as an int, since the parcel is written with WriteInt; any non-zero
            // value reads as true.
            m_Data.bBold = source.ReadInt() != 0;
            m_Data.m_IconID = source.ReadInt();
        }

        public int DescribeContents()
        {
            // 0 means the parcel contains no file descriptors.
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(m_Data.Textzeile);
            dest.WriteString(m_Data.ItemRefData);
            dest.WriteInt(m_Data.bBold?1:0);
            dest.WriteInt(m_Data.m_IconID);
        }
        
        public class WidgetListViewItemCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                return new WidgetListViewItem(source);
            }

            public Java.Lang.Object[] NewArray(int size)
            {
                // Returns an array of nulls of the given size for Android to fill.
                return new WidgetListViewItem[size];
            }
        }
    }
}
