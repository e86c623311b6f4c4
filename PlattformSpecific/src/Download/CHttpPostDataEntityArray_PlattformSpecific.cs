using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PlattformSpecific.Download
{
    public class CHttpPostDataEntityArray_PlattformSpecific
    {
        private string GetAsEscapeDataString(string Value)
        {
            // Uri.EscapeDataString rejects overly long input on older frameworks, so the value is
            // escaped in slices of 2000 characters; 4500 characters give slices 0-1999, 2000-3999
            // and 4000-4499.
            int iAbschnittLaenge = 2000;
            StringBuilder sb = new StringBuilder();

            // When the length is an exact multiple of 2000 the last pass takes an empty tail,
            // which escapes to nothing.
            int iVolleAbschnitte = Value.Length / iAbschnittLaenge;

            for (int iEntry = 0; iEntry <= iVolleAbschnitte; iEntry++)
                if (iEntry < iVolleAbschnitte)
                    sb.Append(Uri.EscapeDataString(Value.Substring(iAbschnittLaenge * iEntry, iAbschnittLaenge)));
                else
                    sb.Append(Uri.EscapeDataString(Value.Substring(iAbschnittLaenge * iEntry)));

            return sb.ToString();
        }

        /// <summary>
        /// One name/value pair of a URL-encoded form post; value stays mutable so ChangeEntity can
        /// replace it in place.
        /// </summary>
        public class CHttpPostDataEntity
        {
            public string name;
            public string value;

            public CHttpPostDataEntity(string _name, string _value) { name = _name; value = _value; }
        }

        private List<CHttpPostDataEntity> m_Array = new List<CHttpPostDataEntity>();

        /// <summary>
        /// Prüft, ob eine bestimmte Entität im Array enthalten ist
        /// </summary>
        /// <param name="Name">Der Name des Parameters (Schlüssel)</param>
        public bool HasEntity(string Name)
        {
            foreach (CHttpPostDataEntity artEntity in m_Array)
            {
                if (artEntity.name.Equals(Name))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Prüft, ob eine bestimmte Entität mit einem bestimmten Wert im Array enthalten ist
        /// </summary>
        /// <param name="Name">Der Name des Parameters (Schlüssel)</param>
        /// <param name="Value">Der Wert für diesen Parameter</param>
        public bool HasEntity(string Name, string Value)
        {
            foreach (CHttpPostDataEntity artEntity in m_Array)
            {
                // Names and values are compared case-sensitively and ordinally via string.Equals.
                if (artEntity.name.Equals(Name) && artEntity.value.Equals(Value))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Ändert den Wert einer bestimmten Entität (Name = Schlüssel)
        /// </summary>
        /// <param name="Name">Der Name des Parameters (Schlüssel)</param>
        /// <param name="NewValue">Der neue Wert für diesen Parameter</param>
        public bool ChangeEntity(string Name, string NewValue)
        {
            // Only the first entity with this name is changed; later duplicates keep their values.
            foreach (CHttpPostDataEntity artEntity in m_Array)
            {
                if (artEntity.name.Equals(Name))
                {
                    artEntity.value = NewValue;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds "name=value&amp;name=value" in insertion order, escaping both sides; an empty
        /// list yields an empty string.
        /// </summary>
        public string getQuery()
        {
            StringBuilder sb = new StringBuilder();

            if (m_Array != null && m_Array.Count > 0)
            {
                foreach (CHttpPostDataEntity artEntity in m_Array)
                {
                    if (sb.Length > 0)
                        sb.Append("&");

                    sb.Append(GetAsEscapeDataString(artEntity.name));
                    sb.Append("=");
                    sb.Append(GetAsEscapeDataString(artEntity.value));
                }
            }

            return sb.ToString();
        }

        public void AddPostData(string _name, string _value)
        {
            // Empty or null values and names are silently dropped, so a field can never be posted
            // empty; duplicates are kept.
            if (String.IsNullOrEmpty(_value))
                return;

            if (String.IsNullOrEmpty(_name))
                return;

            m_Array.Add(new CHttpPostDataEntity(_name, _value));
        }
    }
}
