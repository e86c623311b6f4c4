/*
 * Builds the gallery's directory tree, where each directory keeps a sorted picture list, a sorted
 * subdirectory list and an optional error item. CreateSubDirJahrMonatBeiBedarf splits any
 * directory holding more than MaxItems pictures into year subdirectories, and recursing downward
 * into month and then day ones. AlleinstehendeUnterverzeichnisseVereinfachen then removes empty
 * directories bottom-up and pulls the contents of a lone subdirectory into its parent. Pictures
 * with an unreadable name or date are repaired in Add and counted, and the Count methods sum these
 * counters over the subtree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace PlattformSpecific.GalleryAccess
{
    //----------
    // mit je einem Unterverzeichnis fuer
    // - Jahr
    // - (Jahr)-Monat
    // - (Jahr)-(Monat)-Tag
    // eine gleichmässige Verteilungstiefe im Gesamtverzeichnisbaum ist dabei NICHT gewährleistet.
    //----------
    public abstract class CGalleryDirectoryItem_TagMonatJahrBaseItem : CGalleryDirectoryItemBase
    {
        public DateTime m_Zeitstempel;  // z.B. von Jahr nur der Wert 2016 ist in diesem Feld wirklich benutzt worden

        protected abstract override CGalleryDirectoryItem_TagMonatJahrBaseItem CreateJahrMonatItemSubDir(DateTime Zeitstempel); // als Unterverzeichnis fuer das "gröbere Verzeichnis" (falls gewünscht)

        public abstract int GetValueVonZeitstempel(DateTime Zeitstempel); // die für den Vergelich verwendete Einheit

        /// <summary>
        /// The directory name is the timestamp formatted with the given pattern; for example
        /// "{0:yyyy}" gives "2016" for a date in that year.
        /// </summary>
        public CGalleryDirectoryItem_TagMonatJahrBaseItem(DateTime _Zeitstempel, String strFmtDate) :
            base(String.Format(strFmtDate, _Zeitstempel))
        {
            m_Zeitstempel = _Zeitstempel;
        }

        public int GetValueVonZeitstempel()
        {
            return GetValueVonZeitstempel(m_Zeitstempel);
        }

        /// <summary>
        /// Date directories sort in descending order of their unit value, so year 2016 comes before
        /// 2015. Equal values, or an Other that is not a date directory, fall back to the name
        /// comparison.
        /// </summary>
        public override int CompareTo(CGalleryItemPictDirBase _Other)
        {
            var Other = _Other as CGalleryDirectoryItem_TagMonatJahrBaseItem;
            if (Other != null)
            {
                int my = this.GetValueVonZeitstempel();
                int other = Other.GetValueVonZeitstempel();
                if (my < other) return 1;
                if (my > other) return -1;
            }
            // Dateinamenvergleichung
            return base.CompareTo(_Other);
        }
    }
    
    public class CGalleryDirectoryItemBase : CGalleryItemPictDirBase
    {
        List<CGalleryPictureItemBase> m_SubPictureArray = new List<CGalleryPictureItemBase>();
        List<CGalleryDirectoryItemBase> m_SubDirectoryArray = new List<CGalleryDirectoryItemBase>();

        /// <summary>
        /// There is at most one error item, and Set replaces it. When present, it counts as one
        /// item, makes Append return it instead of contents, and stops this directory from being
        /// merged away.
        /// </summary>
        private CGalleryErrorItem m_ErrorItem = null;

        public CGalleryDirectoryItemBase(String _Name = "")
        {
            m_Name = _Name;
        }

        /// <summary>
        /// These are per-directory repair counters raised by Add; the Count methods below add each
        /// counter over this directory and all its descendants, so called on the root they give the
        /// tree total.
        /// </summary>
        public int m_SubPictureArraySortedAddFailed_RepairDurchName = 0;
        public int m_SubPictureArraySortedAddFailed_RepairDurchDatum = 0;
        public int m_SubPictureArraySortedAddFailed_RepairUnmoeglich = 0;


        public int CountSubPictureArraySortedAddFailed_RepairDurchName()
        {
            var iResult = m_SubPictureArraySortedAddFailed_RepairDurchName;
            
            foreach (var Cur in m_SubDirectoryArray)
                iResult += Cur.CountSubPictureArraySortedAddFailed_RepairDurchName();

            return iResult;
        }

        public int CountSubPictureArraySortedAddFailed_RepairDurchDatum()
        {
            var iResult = m_SubPictureArraySortedAddFailed_RepairDurchDatum;

            foreach (var Cur in m_SubDirectoryArray)
                iResult += Cur.CountSubPictureArraySortedAddFailed_RepairDurchDatum();

            return iResult;
        }

        public int CountSubPictureArraySortedAddFailed_RepairUnmoeglich()
        {
            var iResult = m_SubPictureArraySortedAddFailed_RepairUnmoeglich;

            foreach (var Cur in m_SubDirectoryArray)
                iResult += Cur.CountSubPictureArraySortedAddFailed_RepairUnmoeglich();

            return iResult;
        }

        /// <summary>
        /// Shared by every directory item: the resource image is loaded on first use and reused
        /// afterwards.
        /// </summary>
        private static byte[] m_ThumbnailData = null;

        public byte[] GetThumbnailData_H()
        {
            try
            {
                var Assembly = typeof(CGalleryDirectoryItemBase).GetTypeInfo().Assembly;
                byte[] Data = null;
                // Reads the embedded directory image into a byte array; a missing resource or any
                // exception yields null.
                using (Stream resFilestream = Assembly.GetManifestResourceStream("PlattformSpecific.Images.directory.png"))
                if (resFilestream != null)
                {
                    using (MemoryStream ms = new MemoryStream()) 
                    {
                        resFilestream.CopyTo(ms);
                        Data = ms.ToArray();
                    }
                }
                return Data;
            }
            catch (Exception)
            {
            }
            return null;
        }

        protected override byte[] GetThumbnailData()
        {
            // A null result is not kept, so a missing resource is looked up again on each call.
            if (m_ThumbnailData == null)
                m_ThumbnailData = GetThumbnailData_H();
            return m_ThumbnailData;
        }

        public int CountSubItems()
        {
            int iCount = 0;
            // Counts the error item, this directory's pictures and, recursively, the contents of
            // subdirectories, but not the subdirectories themselves, so a tree of only empty
            // directories counts 0.
            iCount += (m_ErrorItem == null) ? 0 : 1;
            iCount += m_SubPictureArray.Count;
            foreach (var Cur in m_SubDirectoryArray)
                iCount += Cur.CountSubItems();
            return iCount;
        }

        public bool HasItems()
        {
            return 0 < CountSubItems();
        }

        public void Set(CGalleryErrorItem ErrorItem)
        {
            m_ErrorItem = ErrorItem;
        }

        public void Add(CGalleryPictureItemBase Item)
        {
            // Robustheitsprüfungen, falls mangelhafte Daten im Gerät vorhanden sind:
            if (!Item.IsValid_Kurzname())
            {
                Item.SetNewNameShort("Unbekannt");
                m_SubPictureArraySortedAddFailed_RepairDurchName++;
            }
            if (!Item.IsValid_Date())
            {
                // An invalid date is set to 1 January 1990, so with newest-first ordering the
                // picture sorts after any newer one.
                Item.m_Date = new DateTime(1990, 1, 1);
                m_SubPictureArraySortedAddFailed_RepairDurchDatum++;
            }

            // If the sorted insert still throws, the picture is not added and only this counter
            // records it.
            if (!CGalleryItemPictDirBase.SortedAdd(m_SubPictureArray, Item, CGalleryItemPictDirBase.Comparer))
                m_SubPictureArraySortedAddFailed_RepairUnmoeglich++;
        }

        public void Add(CGalleryDirectoryItemBase Item)
        {
            // The insert result is ignored; a failed insert leaves the directory out.
            CGalleryItemPictDirBase.SortedAdd(m_SubDirectoryArray, Item, CGalleryItemPictDirBase.Comparer);
        }

        public CGalleryErrorItem Append(List<CGalleryPictureItemBase> PictArray, List<CGalleryDirectoryItemBase> SubDirArray)
        {
            // A directory with an error hands over nothing and returns its error item instead.
            // Only direct children are copied, not deeper levels.
            if (m_ErrorItem != null)
                return m_ErrorItem;

            PictArray.AddRange(m_SubPictureArray);
            SubDirArray.AddRange(m_SubDirectoryArray);

            return null;
        }

        /// <summary>
        /// A plain directory creates year subdirectories. Date directories override this to go one
        /// level finer, and the day level returns null.
        /// </summary>
        protected virtual CGalleryDirectoryItem_TagMonatJahrBaseItem CreateJahrMonatItemSubDir(DateTime Zeitstempel)
        {
            return new CGalleryDirectoryItem_Jahr(Zeitstempel);
        }

        private static CGalleryDirectoryItem_TagMonatJahrBaseItem Find(List<CGalleryDirectoryItem_TagMonatJahrBaseItem> Array, DateTime Zeitstempel)
        {
            // A linear search that compares only this level's unit, such as the month number. This
            // is enough because all pictures placed under one year directory share that year.
            foreach(var Cur in Array)
                if (Cur.GetValueVonZeitstempel() == Cur.GetValueVonZeitstempel(Zeitstempel))
                    return Cur;
            return null;
        }

        public void AlleinstehendeUnterverzeichnisseVereinfachen()
        {
            // Children are simplified first, so the emptiness and single-child checks below see
            // their final state.
            foreach (var Cur in m_SubDirectoryArray)
                Cur.AlleinstehendeUnterverzeichnisseVereinfachen();

            // manche haben nach einem sammelnden Durchlauf keine Bilder
            for(int i = m_SubDirectoryArray.Count - 1; 0 <= i; i--)
                if (!m_SubDirectoryArray[i].HasItems())
                    m_SubDirectoryArray.RemoveAt(i);

            // wenn es ein Unterverzeichnis gibt, kann das entfernt werden
            if ((m_SubDirectoryArray.Count == 1) && (m_SubPictureArray.Count == 0) && (m_ErrorItem == null))
            {
                // Example: a root whose only remaining subdirectory is the year 2016 ends up
                // holding that year's months directly; the child's own name and repair counters
                // are dropped.
                var Item = m_SubDirectoryArray[0];
                if (Item.m_ErrorItem == null)
                {
                    m_SubDirectoryArray.Clear();
                    m_SubDirectoryArray.AddRange(Item.m_SubDirectoryArray);
                    // This list is empty and the child's list is already sorted, so plain
                    // appending keeps the sort order.
                    m_SubPictureArray.AddRange(Item.m_SubPictureArray);
                }
            }
        }

        public void CreateSubDirJahrMonatBeiBedarf(int MaxItems)
        {
            // Only directories with more than MaxItems pictures are split. For example, with
            // MaxItems 100, a root of 250 pictures from two years becomes two year directories,
            // and the recursion then splits by month each year holding over 100.
            if (MaxItems < m_SubPictureArray.Count)
            {
                // New subdirectories are collected here and appended only after all pictures are
                // placed, after any existing subdirectories rather than merged into their sort
                // order.
                var SubDirByDate = new List<CGalleryDirectoryItem_TagMonatJahrBaseItem>();

                // Unterverzeichnisse beim Einsortieren erstellen
                foreach (var Cur in m_SubPictureArray)
                {
                    var SubDir = Find(SubDirByDate, Cur.m_Date);
                    if (SubDir == null)
                    {
                        SubDir = CreateJahrMonatItemSubDir(Cur.m_Date);
                        // At the day level the method returns at once. The partly filled
                        // subdirectories are discarded, the pictures stay in this directory, and
                        // the recursion into existing subdirectories is skipped.
                        if (SubDir == null)
                            return; // Abbruch
                        else
                            SortedAdd(SubDirByDate, SubDir, CGalleryItemPictDirBase.Comparer);
                    }
                    SubDir.Add(Cur);
                }
                
                // einmalig nach der Füllung die komplette Liste in die Untervereichnisse überführen
                m_SubDirectoryArray.AddRange(SubDirByDate);
                // alle Bilder in das Jahr/Monat/Tag-Unterverzeichnis einsortiert
                m_SubPictureArray.Clear();   
            }

            // Aufruf nach unten weiterreichen für die Subdirektoren
            foreach (var Cur in m_SubDirectoryArray)
                Cur.CreateSubDirJahrMonatBeiBedarf(MaxItems);
        }
    }

    /// <summary>
    /// Year level: named like "2016", groups by Year and creates month subdirectories.
    /// </summary>
    internal class CGalleryDirectoryItem_Jahr : CGalleryDirectoryItem_TagMonatJahrBaseItem
    {
        public CGalleryDirectoryItem_Jahr(DateTime _Zeitstempel) : base (_Zeitstempel, "{0:yyyy}")
        {
        }

        protected override CGalleryDirectoryItem_TagMonatJahrBaseItem CreateJahrMonatItemSubDir(DateTime Zeitstempel)
        {
            return new CGalleryDirectoryItem_Monat(Zeitstempel);
        }

        public override int GetValueVonZeitstempel(DateTime Zeitstempel)
        {
            return Zeitstempel.Year;
        }
    }

    /// <summary>
    /// Month level: named with the full month name in the current culture followed by the year,
    /// groups by Month and creates day subdirectories.
    /// </summary>
    internal class CGalleryDirectoryItem_Monat : CGalleryDirectoryItem_TagMonatJahrBaseItem
    {
        public CGalleryDirectoryItem_Monat(DateTime _Zeitstempel) : base(_Zeitstempel, "{0:MMMM yyyy}")
        {
        }

        protected override CGalleryDirectoryItem_TagMonatJahrBaseItem CreateJahrMonatItemSubDir(DateTime Zeitstempel)
        {
            return new CGalleryDirectoryItem_Tag(Zeitstempel);
        }

        public override int GetValueVonZeitstempel(DateTime Zeitstempel)
        {
            return Zeitstempel.Month;
        }
    }

    /// <summary>
    /// Day level: named as two-digit day and month plus the year, separated by dots, groups by Day
    /// and creates no further level.
    /// </summary>
    internal class CGalleryDirectoryItem_Tag : CGalleryDirectoryItem_TagMonatJahrBaseItem
    {
        public CGalleryDirectoryItem_Tag(DateTime _Zeitstempel) : base(_Zeitstempel, "{0:dd.MM.yyyy}")
        {
        }

        protected override CGalleryDirectoryItem_TagMonatJahrBaseItem CreateJahrMonatItemSubDir(DateTime Zeitstempel)
        {
            // Unterverzeichnis möchte ich hier nicht, also null erstellen!
            return null;
        }

        public override int GetValueVonZeitstempel(DateTime Zeitstempel)
        {
            return Zeitstempel.Day;
        }
    }
}
