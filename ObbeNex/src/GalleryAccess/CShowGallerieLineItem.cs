/*
 * Abstract base for one row of a Xamarin.Forms gallery list, with up to three cells named Left,
 * Center and Right. Each public read-only property forwards to a protected virtual getter, so a
 * subclass overrides only the getters it needs and the binding reads the results. The defaults
 * describe an empty row: no images, not selectable, empty texts, null thumbnail factories and a
 * size of 128. The header text comes from m_ZeitStempel. Because the properties are computed, a
 * binding sees a changed value only after DoNotifyPropertyChangedNow raises PropertyChanged for
 * that property name.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.GalleryAccess
{
    public abstract class CShowGallerieLineItem : IItemMitZeitstempel, INotifyPropertyChanged
    {
        /// <summary>
        /// Set to the moment of construction; it is public, so code outside can reassign it, and
        /// both GetZeitstempel and the default header text read it.
        /// </summary>
        public DateTime m_ZeitStempel = DateTime.Now;
        /// <summary>
        /// Backing value for m_IstUeberschriftSichtbar; after changing it, call
        /// DoNotifyPropertyChangedNow("m_IstUeberschriftSichtbar") so a bound view picks it up.
        /// </summary>
        public bool _IstUeberschriftSichtbar = true;

        // Properties
        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime GetZeitstempel()
        {
            return(m_ZeitStempel);
        }

        /// <summary>
        /// Pass the property name exactly as declared, because the name is sent unchanged in the
        /// event args.
        /// </summary>
        public void DoNotifyPropertyChangedNow(string strPropertyName)
        {
            // Falls nötig, einen PropertyChanged Event auslösen
            if(PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(strPropertyName);
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Maps a cell index to its suffix name: 0 gives "Left", 1 "Center" and 2 "Right"; any
        /// other value, negative ones included, falls through to "????".
        /// </summary>
        public static string GetLCR(int SubIndex) {
            if(0 == SubIndex) { return "Left"; }
            else if(1 == SubIndex) { return "Center"; }
            else if(2 == SubIndex) { return "Right"; }
            return "????";
        }

        public bool HasErrorTextLine {
            get { return(GetHasErrorTextLine()); }
        }

        public string ErrorTextLine {
            get { return(GetErrorTextLine()); }
        }

        public bool HasImageLine {
            get { return(GetHasImageLine()); }
        }

        public FontAttributes FontAttribute_TextLine_Left {
            get { return(GetFontAttribute_TextLine_Left()); }
        }

        public FontAttributes FontAttribute_TextLine_Center {
            get { return(GetFontAttribute_TextLine_Center()); }
        }

        public FontAttributes FontAttribute_TextLine_Right {
            get { return(GetFontAttribute_TextLine_Right()); }
        }

        public string ImageTextLine_Left {
            get { return(GetImageTextLine_Left()); }
        }

        public string ImageTextLine_Center {
            get { return(GetImageTextLine_Center()); }
        }

        public string ImageTextLine_Right {
            get { return(GetImageTextLine_Right()); }
        }

        /// <summary>
        /// Despite the m_ prefix these are properties, and each returns a factory rather than
        /// bytes; by default it is null, so callers must check for null before invoking it.
        /// </summary>
        public Func<byte[]> m_ThumbnailData_Left {
            get { return(GetThumbnailData_Left()); }
        }

        public Func<byte[]> m_ThumbnailData_Center {
            get { return(GetThumbnailData_Center()); }
        }

        public Func<byte[]> m_ThumbnailData_Right {
            get { return(GetThumbnailData_Right()); }
        }

        /// <summary>
        /// One value serves as both width and height of a cell; it defaults to 128 unless a
        /// subclass overrides GetWidthHeightRequest.
        /// </summary>
        public int m_WidthHeightRequest {
            get { return(GetWidthHeightRequest()); }
        }
 
        public bool HasImage_Left {
            get { return(GetHasImage_Left()); }
        }

        public bool HasImage_Center {
            get { return(GetHasImage_Center()); }
        }

        public bool HasImage_Right {
            get { return(GetHasImage_Right()); }
        }

        public string m_UeberschriftText {
            get { return(GetUeberschriftText()); }
        }

        public bool m_IstUeberschriftSichtbar {
            get { return(IstUeberschriftSichtbar()); }
        }

        public bool IsSelectable_Left {
            get { return(GetIsSelectable_Left()); }
        }

        public bool IsSelectable_Center {
            get { return(GetIsSelectable_Center()); }
        }

        public bool IsSelectable_Right {
            get { return(GetIsSelectable_Right()); }
        }

        public bool IsSelected_Left {
            get { return(GetIsSelected_Left()); }
        }

        public bool IsSelected_Center {
            get { return(GetIsSelected_Center()); }
        }

        public bool IsSelected_Right {
            get { return(GetIsSelected_Right()); }
        }

        // Methods

        public static string GetUeberschriftText(DateTime ZeitStempel)
        {
            // The timestamp is turned into a T_Datum so CDatumKlassifikation can test it against
            // today and yesterday.
            ObbeNex.Base.T_Datum LocDatum = new ObbeNex.Base.T_Datum();
            LocDatum.InitFrom(ZeitStempel);
            ObbeNex.Base.CDatumKlassifikation LocDatumKlassifikation = new ObbeNex.Base.CDatumKlassifikation(LocDatum);
            // The checks run in order: "heute" is returned first, then "gestern", and only when
            // neither matches is the date formatted.
            if(LocDatumKlassifikation.GetKlassifikation_Heute()) {
                return("heute");
            }
            else if(LocDatumKlassifikation.GetKlassifikation_Gestern()) {
                return("gestern");
            }
            // The dots are literal in this pattern, so the result is a two-digit day and month
            // followed by a four-digit year.
            return(string.Format("{0:dd.MM.yyyy}", ZeitStempel));
        }

        /// <summary>
        /// Override to show a different header; by default it classifies m_ZeitStempel through the
        /// static overload.
        /// </summary>
        protected virtual string GetUeberschriftText()
        {
            return(GetUeberschriftText(m_ZeitStempel));
        }

        private bool IstUeberschriftSichtbar()
        {
            return(_IstUeberschriftSichtbar);
        }

        /// <summary>
        /// From here on every getter returns a neutral default, so a row that overrides nothing
        /// shows no error line, no image line and no selectable cell.
        /// </summary>
        protected virtual bool GetHasErrorTextLine() {
            return(false);
        }

        protected virtual string GetErrorTextLine() {
            return("");
        }

        protected virtual bool GetHasImageLine() {
            return(false);
        }

        protected virtual string GetImageTextLine_Left() {
            return("");
        }

        protected virtual string GetImageTextLine_Center() {
            return("");
        }

        protected virtual string GetImageTextLine_Right() {
            return("");
        }

        protected virtual FontAttributes GetFontAttribute_TextLine_Left() {
            return(FontAttributes.None);
        }

        protected virtual FontAttributes GetFontAttribute_TextLine_Center() {
            return(FontAttributes.None);
        }

        protected virtual FontAttributes GetFontAttribute_TextLine_Right() {
            return(FontAttributes.None);
        }

        /// <summary>
        /// A null result means the cell has no thumbnail source.
        /// </summary>
        protected virtual Func<byte[]> GetThumbnailData_Left() {
            return(null);
        }

        protected virtual Func<byte[]> GetThumbnailData_Center() {
            return(null);
        }

        protected virtual Func<byte[]> GetThumbnailData_Right() {
            return(null);
        }

        protected virtual int GetWidthHeightRequest() {
            return(128);
        }

        /// <summary>
        /// This flag is not derived from the thumbnail getter; nothing here ties the two together,
        /// so each must be overridden on its own.
        /// </summary>
        protected virtual bool GetHasImage_Left() {
            return(false);
        }

        protected virtual bool GetHasImage_Center() {
            return(false);
        }

        protected virtual bool GetHasImage_Right() {
            return(false);
        }

        protected virtual bool GetIsSelectable_Left() {
            return(false);
        }

        protected virtual bool GetIsSelectable_Center() {
            return(false);
        }

        protected virtual bool GetIsSelectable_Right() {
            return(false);
        }

        /// <summary>
        /// Selection state is kept apart from selectability; both default to false for every cell.
        /// </summary>
        protected virtual bool GetIsSelected_Left() {
            return(false);
        }

        protected virtual bool GetIsSelected_Center() {
            return(false);
        }

        protected virtual bool GetIsSelected_Right() {
            return(false);
        }
    }
}
