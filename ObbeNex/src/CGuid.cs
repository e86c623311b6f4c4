/*
 * Wraps a System.Guid that starts as Guid.Empty, with helpers to create a new value, compare or
 * copy it, and convert to and from text.
 */
using System;

namespace ObbeNex
{
    public class CGuid
    {
        protected Guid m_Guid;

        public static CGuid CreateNewGuid()
        {
            CGuid C = new CGuid();
            C.Create();
            return C;
        }

        public bool IsNull()
        {
            return m_Guid.CompareTo(Guid.Empty) == 0;
        }

        public bool IsEqual(CGuid Other)
        {
            return m_Guid.CompareTo(Other.m_Guid) == 0;
        }

        public void CopyFrom(CGuid Other)
        {
            m_Guid = Other.m_Guid;
        }

        public CGuid()
        {
            m_Guid = Guid.Empty;
        }

        /// <summary>
        /// Removing hyphens first lets both the hyphenated and the 32-digit form parse; on failure
        /// m_Guid keeps its old value and false is returned.
        /// </summary>
        public bool GUIDFromString(string _strText)
        {
            if (!Guid.TryParse(_strText.Replace("-", string.Empty), out Guid Parsed))
            {
                return false;
            }

            m_Guid = Parsed;
            return true;
        }

        public string StringFromGUID()
        {
            // The "D" format gives 32 hex digits in hyphenated groups, e.g. 8-4-4-4-12.
            return m_Guid.ToString("D");
        }
        public override string ToString()
        {
            return StringFromGUID();
        }


        public void Create()
        {
            m_Guid = System.Guid.NewGuid();
        }

    }
}
