using System;
using System.IO;

namespace PlattformSpecific.GalleryAccess
{
    public abstract class CGalleryPictureItemBase : CGalleryItemPictDirBase
    {
        //----------
        // ueberschreibt auch diese Methoden, falls nicht die Basisimplementierung verwendet wird:
        // - virtual int CompareTo(CGalleryItemPictDirBase _Other)
        //----------
        public DateTime m_Date;
        public bool m_bSelected = false;

        private static string CompareTextHelper = "";
        private static DateTime CompareDateHelper = DateTime.Now;

        //----------
        // liefert ein fuer die volle Aufloesung verkleinertes Bild.
        // m_Name soll als Name fuer das Bild abgelegt werden
        //----------
        public abstract bool WriteTo(Stream outstream);

        /// <summary>
        /// Subclasses must supply the thumbnail bytes; the base version returned null.
        /// </summary>
        protected abstract override byte[] GetThumbnailData();

        public bool IsValid_Kurzname()
        {
            try
            {
                // Zugriff provozieren
                CompareTextHelper.CompareTo(GetNameShort());
                // A failure here is repaired in Add before the item reaches the sorted insert.
                GetNameShort().CompareTo(CompareTextHelper);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        public bool IsValid_Date()
        {
            try
            {
                // Zugriff provozieren
                CompareDateHelper.CompareTo(m_Date);
                m_Date.CompareTo(CompareDateHelper);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        public override int CompareTo(CGalleryItemPictDirBase _Other)
        {
            // Sortierung nach Zeit bevorzugt
            var Other = _Other as CGalleryPictureItemBase;
            int diff = 0;
            if (Other != null)
            {
                // neuere Bilder zuerst
                diff = m_Date.CompareTo(Other.m_Date);
                // Negated, so a later date sorts first; equal dates fall through to the name
                // comparison.
                if (diff != 0) return -diff;
            }
            // Dateinamenvergleichung
            return base.CompareTo(_Other);
        }
    }
}
