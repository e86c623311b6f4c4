/*
 * Runs a data-update step that refreshes one cached file: its single task is built from the
 * document and cache type given to the constructor, and the step reports that it needs no access
 * right.
 */
using WebServerBase.Datenaktualisierung;
using ObbeNex.Pages;
using System;
using System.Collections.Generic;

namespace WebServerBase.Assistenten
{
    public class CAssistentSchritt_Datenaktualisierung_UpdateCachedFile : CAssistentSchritt_Datenaktualisierung
    {
        protected CDatenaktualisierung_UpdateCachedFile m_Datenaktualisierung_UpdateCachedFile;
        protected string m_Dokument;
        protected string m_CacheType;

        public CAssistentSchritt_Datenaktualisierung_UpdateCachedFile(string _Dokument, string _CacheType, ObbeNex.AssistentBase.CAssistentMainPage _Parent) : base(_Parent, "Aktualisiere Datei")
        {
            m_Dokument = _Dokument;
            m_CacheType = _CacheType;
        }

        /// <summary>
        /// Reports false where the base default is true.
        /// </summary>
        public override bool MitZugangsrecht()
        {
            return false;
        }

        /// <summary>
        /// Adds exactly one task and keeps it in a field so that subclasses can reach it.
        /// </summary>
        protected override void AppendAktualisierungen(List<CDatenaktualisierungBase> Array)
        {
            Array.Add(m_Datenaktualisierung_UpdateCachedFile = new CDatenaktualisierung_UpdateCachedFile(m_Dokument, m_CacheType, this));
        }
    }
}
