using System;
using System.Collections.Generic;
using Android.Content;

namespace PlattformSpecific.Android
{
    /// <summary>
    /// Merkt sich die Contexte (Activities, Widget-Provider, Services) in der Reihenfolge ihrer Anmeldung;
    /// nur schwach referenziert, damit eine beendete Activity freigegeben werden kann.
    /// </summary>
    public static class CGlobalContextVerwaltung_Android
    {
        static readonly List<WeakReference<Context>> m_Contexte = new List<WeakReference<Context>>();

        /// <summary>
        /// Ein schon bekannter Context rückt ans Ende (wird wieder der letzte); freigegebene fallen heraus.
        /// </summary>
        public static void AddContext(Context context)
        {
            if (context == null)
                return;
            lock (m_Contexte)
            {
                m_Contexte.RemoveAll(w => !w.TryGetTarget(out Context c) || c == context);
                m_Contexte.Add(new WeakReference<Context>(context));
            }
        }

        public static Context GetLastContext()
        {
            return GetLastActivityType<Context>();
        }

        /// <summary>
        /// Der zuletzt angemeldete Context vom Typ T, sonst null.
        /// </summary>
        public static T GetLastActivityType<T>() where T : Context
        {
            lock (m_Contexte)
            {
                for (int i = m_Contexte.Count - 1; i >= 0; i--)
                    if (m_Contexte[i].TryGetTarget(out Context c) && c is T t)
                        return t;
            }
            return null;
        }
    }
}
