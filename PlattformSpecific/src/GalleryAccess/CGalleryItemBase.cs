using System;
using System.Collections.Generic;

using Xamarin.Forms;

namespace PlattformSpecific.GalleryAccess
{
    public class CGalleryItemBase
    {
        public string m_Name = "";

        public virtual FontAttributes GetFontAttribute_TextLine()
        {
            return FontAttributes.None;
        }

        public virtual string GetNameShort()
        {
            return m_Name;
        }

        public virtual void SetNewNameShort(string NewShortName)
        {
            m_Name = NewShortName;
        }

        /// <summary>
        /// Keeps List sorted under Comparer. Example: inserting 2 into [1,3] makes BinarySearch
        /// return -2, and ~(-2) = 1 is the insert index.
        /// </summary>
        public static bool SortedAdd<T>(List<T> List, T Item, IComparer<T> Comparer)
        {
            try
            {
                // A throwing comparer ends up here, before Insert, so the list stays unchanged
                // when false is returned.
                int i = List.BinarySearch(Item, Comparer);
                if (i < 0)
                    // If the value is not found, then the return value is the one's complement (use the bitwise complement operator) of the next element’s index.
                    List.Insert(~i, Item);
                else
                    // If the item occurs more than once, any of the occurences may get returned
                    List.Insert(i, Item);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// By default no local copy exists and FullName is null.
        /// </summary>
        public virtual bool IsAlreadyLokalFile(out string FullName)
        {
            FullName = null;
            return false;
        }
    }
}
