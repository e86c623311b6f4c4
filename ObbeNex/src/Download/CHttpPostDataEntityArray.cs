/*
 * Typed overloads turn values into strings before storing them as POST fields through the platform
 * base class. A list becomes a count field plus one numbered field per item.
 */
using System.Collections.Generic;
using ObbeNex.Base;
using PlattformSpecific.Download;

namespace ObbeNex.Download
{
    public class CHttpPostDataEntityArray : CHttpPostDataEntityArray_PlattformSpecific
    {
        public void AddPostData(string _name, int _value)
        {
            base.AddPostData(_name, string.Format("{0}", _value));
        }
        public void AddPostData(string _name, long _value)
        {
            base.AddPostData(_name, string.Format("{0}", _value));
        }
        public void AddPostData(string _name, T_Datum Datum)
        {
            base.AddPostData(_name, Datum.GetXMLString());
        }
        public void AddPostData(string _name, bool _value)
        {
            base.AddPostData(_name, _value ? "y" : "n");
        }
        public void AddPostData(string _name, double _value)
        {
            // string.Format uses the current culture, so a double may be written with a comma as
            // its decimal separator.
            base.AddPostData(_name, string.Format("{0}", _value));
        }
        public void AddListenCount(string Title, System.Collections.IList Array)
        {
            base.AddPostData(Title + CMangelfinder.AnzahlVariableName, "" + Array.Count);
        }
        /// <summary>
        /// Example: Title "T" with ["a","b"] adds T plus CMangelfinder.AnzahlVariableName with the
        /// value "2", then T0 = "a" and T1 = "b".
        /// </summary>
        public void AddStringListe(string Title, List<string> StringArray)
        {
            AddListenCount(Title, StringArray);
            for (int i = 0; i < StringArray.Count; i++)
            {
                base.AddPostData(Title + i.ToString(), StringArray[i]);
            }
        }

    }
}
