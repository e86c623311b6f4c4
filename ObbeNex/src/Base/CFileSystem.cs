namespace ObbeNex.Base
{
    using Acr.IO;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public static class CFileSystem
    {
        /// <summary>
        /// bei Windows/Android-LowEnd gibt es mitunter das Problem, dass zwar das Verzeichnis existiert, man es aber mit CreateSubdirectory erneut anlegen will, was zu einem
        /// Fehler führt.
        /// </summary>
        public static IDirectory CreateSubdirectory( IDirectory ParentDir, string Name)
        {
            // Tries the normal create first; only when it throws is an existing folder searched
            // for.
            try
            {
                return ParentDir.CreateSubdirectory(Name);
            }
            catch( Exception)
            {
            }

            // es kommt zu einer Exception, da das Verzeichnis nicht angelegt werden kann, deshalb alle Unterverzeichnisse abklappern, und wenn eines passt, dann dieses nehmen
            try
            {
                Task<IEnumerable<IDirectory>> Verzeichnisse = ParentDir.GetDirectoriesAsync(null, FsSearchOption.TopDirectoryOnly);
                // Blocks synchronously on the async listing; callers must not depend on a context
                // this wait would deadlock.
                Verzeichnisse.Wait();
                foreach( IDirectory subDir in Verzeichnisse.Result)
                {
                    // The name is matched case-insensitively, so an existing folder with different
                    // casing is reused.
                    if (CCompare.CompareNoCase(subDir.Name, Name) == 0)
                        return subDir;
                }
            }
            catch( Exception)
            {
            }

            // The last attempt is not caught, so the caller receives the real exception.
            return ParentDir.CreateSubdirectory(Name); // wenn weiterhin kein Verzeichnis ist, dann nochmal zur Ausgabe des Fehlers versuchen
        }
    }
}
