/*
 * Holds one documentation entry made of a text line, a Base64 image and a Base64 sound recording,
 * each with an optional type string, as XML values that the base class loads and saves. The
 * read-only properties expose the payloads together with flags that are true only when a payload
 * is non-empty, so a list item can show or hide its text, image and sound parts. Search matching
 * looks at the text alone, and IsEqual compares all five values field by field. Playing the sound
 * first decodes it into a temporary file and then opens a playback page on that file.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using ObbeNex.XMLHelper;
using Acr.IO;
using Plugin.Media.Abstractions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObbeNex.AlmeNo
{
    public class XmlElement_ReSyncVonPC_FotoDoku_SingleItem : CStammdatenListViewItem
    {
        /// <summary>
        /// The five values are registered under the short XML tags given here. "DT" and "ST" carry
        /// the file types of the image and sound payloads, and the GetExtension methods fall back
        /// to a default when these are empty.
        /// </summary>
        public XmlElementDataValueString m_XmlSingleText = new XmlElementDataValueString("T");
        public XmlElementDataValueString m_XmlFotoDirektBase64 = new XmlElementDataValueString("D");
        public XmlElementDataValueString m_XmlFotoDirektBase64Type = new XmlElementDataValueString("DT");
        public XmlElementDataValueString m_XmlSoundRecordFileBase64 = new XmlElementDataValueString("S");
        public XmlElementDataValueString m_XmlSoundRecordFileBase64Type = new XmlElementDataValueString("ST");

        public XmlElement_ReSyncVonPC_FotoDoku_SingleItem() : base("")
        {

        }

        public string m_TextZeile
        {
            get { return m_XmlSingleText.Value; }
        }
        public bool m_TextZeileIsVisible
        {
            // True for any non-null, non-empty text; the image and sound flags below follow the
            // same rule for their Base64 strings.
            get { return !String.IsNullOrEmpty(m_TextZeile); }
        }
        public string m_ImageBase64
        {
            get { return m_XmlFotoDirektBase64.Value; }
        }
        public bool m_ImageCtrlVisible
        {
            get { return !String.IsNullOrEmpty(m_ImageBase64); }
        }
        public string m_SoundBase64
        {
            get { return m_XmlSoundRecordFileBase64.Value; }
        }
        public bool m_SoundCtrlVisible
        {
            get { return !String.IsNullOrEmpty(m_SoundBase64); }
        }

        /// <summary>
        /// Only the text line is passed to CCommon.Contains; image and sound content is not
        /// searched.
        /// </summary>
        public override bool Match(string Suchbegriff)
        {
            if (CCommon.Contains(m_XmlSingleText.Value, Suchbegriff))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Registers the same five elements whether loading or saving and whatever the version, so
        /// both directions work on an identical element set.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            this.AddXmlElement(m_XmlSingleText);
            this.AddXmlElement(m_XmlFotoDirektBase64);
            this.AddXmlElement(m_XmlFotoDirektBase64Type);
            this.AddXmlElement(m_XmlSoundRecordFileBase64);
            this.AddXmlElement(m_XmlSoundRecordFileBase64Type);
        }

        /// <summary>
        /// An empty or null type yields "3gp"; otherwise the stored type is returned as is and
        /// becomes the temporary file's extension in OnSoundClicked.
        /// </summary>
        public string GetExtensionSound()
        {
            if (String.IsNullOrEmpty(m_XmlSoundRecordFileBase64Type.Value))
            {
                return "3gp";
            }
            return m_XmlSoundRecordFileBase64Type.Value;
        }
        public string GetExtensionImage()
        {
            if ( String.IsNullOrEmpty(m_XmlFotoDirektBase64Type.Value))
            {
                return "jpg";
            }
            return m_XmlFotoDirektBase64Type.Value;
        }

        public override void GetStrukturbaumZuordnung(List<string> Array)
        {
        }

        /// <summary>
        /// Always 0, so every entry compares equal to any other and sorting gives them no order
        /// among themselves.
        /// </summary>
        public override int Compare( ICompareItem rhs)
        {
            return 0;
        }
        /// <summary>
        /// Identical references are equal at once; otherwise the result is false at the first of
        /// the five values that CCompare finds different.
        /// </summary>
        public bool IsEqual( XmlElement_ReSyncVonPC_FotoDoku_SingleItem Other )
        {
            if ( this == Other)
            {
                return true;
            }

            if ( CCompare.Compare( m_XmlSingleText , Other.m_XmlSingleText) != 0 ) { return false; }
            if (CCompare.Compare(m_XmlFotoDirektBase64, Other.m_XmlFotoDirektBase64) != 0) { return false; }
            if (CCompare.Compare(m_XmlFotoDirektBase64Type, Other.m_XmlFotoDirektBase64Type) != 0) { return false; }
            if (CCompare.Compare(m_XmlSoundRecordFileBase64, Other.m_XmlSoundRecordFileBase64) != 0) { return false; }
            if (CCompare.Compare(m_XmlSoundRecordFileBase64Type, Other.m_XmlSoundRecordFileBase64Type) != 0) { return false; }

            return true;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; any exception inside the try block is
        /// caught here and only shows a short "nicht gestartet" toast.
        /// </summary>
        public async void OnSoundClicked( PageBaseWithProgress Parent )
        {
            try
            {
                string TempFileName = ObbeNex.SoundRecording.CSoundRecording.GetTempFileForPlayback(GetExtensionSound());
                using (Stream StreamDestSound = await Acr.IO.FileSystem.Current.GetFile(TempFileName).OpenWriteAsync())
                {
                    using (MemoryStream srcStream = ObbeNex.Base.MemoryStreamFromBase64.Create(m_XmlSoundRecordFileBase64.Value)) { await srcStream.CopyToAsync(StreamDestSound); }
                }
                // Runs only after both using blocks have closed their streams, so the playback
                // page receives a fully written temporary file.
                await Parent.StartNewPage(new PageSoundPlayback(TempFileName), true);
            }
            catch (System.Exception)
            {
                PlattformSpecific.NotificationImpl.CNotificator.DoShowToast("nicht gestartet", PlattformSpecific.NotificationImpl.ToastNotificatorDuration.Short);
            }
        }

        /// <summary>
        /// Sums string lengths in characters, so the image and sound count as their Base64 text,
        /// not decoded bytes; e.g. 4 Base64 characters plus a 10-character text give 14.
        /// </summary>
        public Int64 CalcSizeDokuItem()
        {
            return 0 + m_ImageBase64.Length + m_SoundBase64.Length + m_TextZeile.Length;
        }
    }
}
