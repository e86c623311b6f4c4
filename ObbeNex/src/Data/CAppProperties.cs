using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.Data
{
    /// <summary>
    /// Gruppe dauerhaft gespeicherter App-Einstellungen. Jede CAppProperty meldet sich im Konstruktor hier an.
    /// Gespeichert wird in Application.Current.Properties unter "&lt;Bereich&gt;.&lt;Key&gt;" als Zeichenkette;
    /// ohne Application.Current bleiben die Werte auf ihren Vorgaben und es wird nichts gespeichert.
    /// </summary>
    public abstract class CAppProperties
    {
        private string m_SectionKey;
        private List<CAppPropertyBase> m_Properties = new List<CAppPropertyBase>();

        protected CAppProperties(string _SectionKey)
        {
            m_SectionKey = _SectionKey;
        }

        internal void Register(CAppPropertyBase Property)
        {
            m_Properties.Add(Property);
        }

        private string GetStoreKey(CAppPropertyBase Property)
        {
            return m_SectionKey + "." + Property.m_Key;
        }

        /// <summary>
        /// Liest alle angemeldeten Werte; fehlende oder unlesbare Einträge setzen die Vorgabe.
        /// </summary>
        public void LoadNow()
        {
            var app = Application.Current;
            if (app == null)
                return;
            var Store = app.Properties;
            lock (Store)
            {
                foreach (var Property in m_Properties)
                {
                    if (!(Store.TryGetValue(GetStoreKey(Property), out object Val) && Val is string strVal && Property.SetValueFromString(strVal)))
                        Property.SetValueToDefault();
                }
            }
        }

        private bool WriteToStore()
        {
            var app = Application.Current;
            if (app == null)
                return false;
            var Store = app.Properties;
            lock (Store)
            {
                foreach (var Property in m_Properties)
                    Store[GetStoreKey(Property)] = Property.GetValueAsString();
            }
            return true;
        }

        /// <summary>
        /// Überträgt die Werte sofort und stößt das Schreiben auf den Datenträger an, ohne darauf zu warten.
        /// </summary>
        public void SaveNow()
        {
            if (WriteToStore())
                _ = Application.Current.SavePropertiesAsync();
        }

        public Task SaveAsync()
        {
            if (WriteToStore())
                return Application.Current.SavePropertiesAsync();
            return Task.FromResult(false);
        }
    }
}
