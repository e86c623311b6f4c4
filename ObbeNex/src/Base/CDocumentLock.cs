/*
 * Provides one shared lock manager for documents. Its base receives the German message shown when
 * an item is locked because it is open or being synchronised, and the constants name the lockable
 * areas.
 */
namespace ObbeNex.Base
{
    public class CDocumentLock : CLockVerwaltungBase
    {
        private CDocumentLock() : base("gesperrt da gerade geöffnet bzw. beim Synchronisieren.\nBitte etwas später erneut versuchen.") { }

        public const string FotoDokuLock = "Foto-Dokumentation";
        public const string InterneMailLock = "interne Mail";
        public const string StdZettelLock = "Stundenzettel";
        public const string TerminLock = "Termin";
        public const string ErinnerungenAktualisierungLock = "Erinnerungen";

        public static CDocumentLock Current = new CDocumentLock();
    }
}
