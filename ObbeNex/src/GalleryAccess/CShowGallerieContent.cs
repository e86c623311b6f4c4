/*
 * Turns one gallery directory into a flat list of display rows, recursing into subdirectories with
 * their own content objects. BuildListen first adds error rows for pictures whose names or dates
 * had to be repaired or that could not be added. It then has the parent item fill picture and
 * directory lists. A returned error item replaces the normal layout with wrapped error text.
 * Otherwise, directories that have items are packed three per row, and pictures are packed into
 * rows of up to three that start afresh whenever the heading text derived from the date changes.
 */
using PlattformSpecific.GalleryAccess;
using System;
using System.Collections.Generic;
using System.Text;

namespace ObbeNex.GalleryAccess
{
    /// <summary>
    /// Owns the rows for one directory plus one child content per non-empty subdirectory, so the
    /// whole tree is built by a single BuildListen call on the root.
    /// </summary>
    public class CShowGallerieContent
    {
        public CGalleryDirectoryItemBase m_ParentItem;
        /// <summary>
        /// Rows in display order: repair and error rows first, then subdirectory rows, then picture
        /// rows.
        /// </summary>
        public List<CShowGallerieLineItem> m_ShowItemArray = new List<CShowGallerieLineItem>();
        public List<CShowGallerieContent> m_SubGallerieArray = new List<CShowGallerieContent>();
        public CShowGallerieContent(CGalleryDirectoryItemBase _ParentItem)
        {
            m_ParentItem = _ParentItem;
        }

        /// <summary>
        /// Searches only direct children and matches the item by reference. A deeper descendant or
        /// an unknown item gives null.
        /// </summary>
        public CShowGallerieContent Find(CGalleryDirectoryItemBase Item)
        {
            foreach(CShowGallerieContent Content in m_SubGallerieArray)
            {
                if (Content.m_ParentItem == Item)
                    return Content;
            }

            return null;
        }

        /// <summary>
        /// Appends to the existing lists without clearing them, so a second call on the same
        /// instance duplicates rows and children.
        /// </summary>
        public void BuildListen()
        {
            List<CGalleryPictureItemBase> PictureItemArray = new List<CGalleryPictureItemBase>();
            List<CGalleryDirectoryItemBase> DirectoryItemArray = new List<CGalleryDirectoryItemBase>();

            // These counts are read before Append runs, so the repair rows always come before any
            // other row.
            int FailedDurchDateinamen = m_ParentItem.CountSubPictureArraySortedAddFailed_RepairDurchName();
            int FailedDurchAufnahmedatum = m_ParentItem.CountSubPictureArraySortedAddFailed_RepairDurchDatum();
            int FailedUnmoeglich = m_ParentItem.CountSubPictureArraySortedAddFailed_RepairUnmoeglich();

            if (FailedDurchDateinamen > 0)
                CShowGallerieLineItem_ErrorItem.AddToShowItemArray_H(m_ShowItemArray, $"{FailedDurchDateinamen} Bildnamen zu \"Unbekannt\" repariert");

            if (FailedDurchAufnahmedatum > 0)
                CShowGallerieLineItem_ErrorItem.AddToShowItemArray_H(m_ShowItemArray, $"{FailedDurchAufnahmedatum} Bilder Aufnahmedatum zu 1.1.1990 repariert");

            if (FailedUnmoeglich > 0)
                CShowGallerieLineItem_ErrorItem.AddToShowItemArray_H(m_ShowItemArray, $"{FailedUnmoeglich} Bilder nicht aufgenommen");


            // Append fills both lists. A non-null result means the directory could not be listed;
            // only error rows are added and no subdirectory is visited.
            var GalleryErrorItem = m_ParentItem.Append(PictureItemArray, DirectoryItemArray);
            if (GalleryErrorItem != null)
            {
                CShowGallerieLineItem_ErrorItem.BuildShowItemArray_H(m_ShowItemArray, GalleryErrorItem);

                return;
            }

            CShowGallerieLineItem_SubDir ShowLineItem_SubDir = null;

            foreach (var DirItem in DirectoryItemArray)
            {
                if (DirItem.HasItems() == true)
                {
                    // Starts a new row for the first directory and after every third one. For
                    // example, seven non-empty directories give rows of 3, 3 and 1.
                    if (ShowLineItem_SubDir == null || ShowLineItem_SubDir.m_Items.Count >= 3)
                        m_ShowItemArray.Add(ShowLineItem_SubDir = new CShowGallerieLineItem_SubDir());

                    ShowLineItem_SubDir._IstUeberschriftSichtbar = false;
                    ShowLineItem_SubDir.m_Items.Add(DirItem);
                    CShowGallerieContent SubContent = new CShowGallerieContent(DirItem);
                    // Each child builds its own rows before it is stored, so the entire subtree is
                    // built eagerly here.
                    SubContent.BuildListen();
                    m_SubGallerieArray.Add(SubContent);
                }
            }


            CShowGallerieLineItem_Pictures ShowLineItem_Pictures = null;

            bool UeberschriftIstSichtbar = true;
            foreach (var PictureItem in PictureItemArray)
            {
                // A new heading is needed when the current row's heading text differs from this
                // picture's. For example, dates A, A, A, A, B give rows [A A A] with heading, [A]
                // without heading because the row was full, and [B] with heading.
                UeberschriftIstSichtbar = ShowLineItem_Pictures == null || CShowGallerieLineItem.GetUeberschriftText(ShowLineItem_Pictures.m_ZeitStempel).CompareTo(CShowGallerieLineItem.GetUeberschriftText(PictureItem.m_Date)) != 0;

                if (UeberschriftIstSichtbar || ShowLineItem_Pictures.m_Items.Count >= 3)
                {
                    m_ShowItemArray.Add(ShowLineItem_Pictures = new CShowGallerieLineItem_Pictures(PictureItem.m_Date));

                    ShowLineItem_Pictures._IstUeberschriftSichtbar = UeberschriftIstSichtbar;
                    UeberschriftIstSichtbar = false;
                }

                ShowLineItem_Pictures.m_Items.Add(PictureItem);
            }
        }

        /// <summary>
        /// Asks the parent item for a fresh picture list and resets each picture's cache.
        /// Subdirectories and the stored rows are left untouched.
        /// </summary>
        public void ResetCache()
        {
            List<CGalleryPictureItemBase> PictureItemArray = new List<CGalleryPictureItemBase>();
            List<CGalleryDirectoryItemBase> DirectoryItemArray = new List<CGalleryDirectoryItemBase>();

            m_ParentItem.Append(PictureItemArray, DirectoryItemArray);

            foreach (CGalleryItemPictDirBase Picture in PictureItemArray)
            {
                Picture.ResetCache();
            }
        }
    }

    public class CShowGallerieLineItem_ErrorItem : CShowGallerieLineItem
    {
        string m_SubText;

        /// <summary>
        /// One display row carrying a single line of error or info text with no heading.
        /// </summary>
        public CShowGallerieLineItem_ErrorItem(string _SubText)
        {
            m_SubText = _SubText;
        }
        protected override bool GetHasErrorTextLine()
        {
            return true;
        }
        protected override string GetErrorTextLine()
        {
            return m_SubText;
        }

        public static void AddToShowItemArray_H(List<CShowGallerieLineItem> ShowItemArray, string _SubText)
        {
            var Item = new CShowGallerieLineItem_ErrorItem(_SubText);
            Item._IstUeberschriftSichtbar = false;
            ShowItemArray.Add(Item);
        }

        /// <summary>
        /// Adds a fixed heading row, then splits the error item's name into rows at each newline or
        /// once a chunk passes 30 characters.
        /// </summary>
        public static void BuildShowItemArray_H(List<CShowGallerieLineItem> ShowItemArray, CGalleryErrorItem ErrorItem)
        {
            AddToShowItemArray_H(ShowItemArray, $"Fehler beim Aufbau der Galerie");

            StringBuilder Text = new StringBuilder(ErrorItem.m_Name);
            StringBuilder ShowLite = new StringBuilder();

            while(Text.Length>0)
            {
                char NewChar = Text[0];
                Text.Remove(0, 1);

                if (NewChar != '\n')
                    ShowLite.Append(NewChar);

                // A newline is not copied into the row. Two newlines in a row therefore produce an
                // empty row. Example: a 40-character text without a newline gives rows of 31 and 9
                // characters.
                if (NewChar == '\n' || ShowLite.Length > 30)
                {
                    AddToShowItemArray_H(ShowItemArray, ShowLite.ToString());
                    ShowLite.Clear();
                }
            }

            // Flushes the rest of the text when it does not end with a newline.
            if (ShowLite.Length > 0)
                AddToShowItemArray_H(ShowItemArray, ShowLite.ToString());
        }
    }
}
