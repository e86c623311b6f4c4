using System;
using System.Diagnostics;

namespace ObbeNex
{
    /// <summary>
    /// Debug-Ausgaben (nur in DEBUG-Builds aufgerufen): Zeile mit Uhrzeit in die Debug-Ausgabe.
    /// </summary>
    public static class CGlobs
    {
        public static void AddDebugInfo(string Info)
        {
            Debug.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString("HH:mm:ss"), Info));
        }
    }
}
