using Acr.IO;
using System;

namespace ObbeNex.Base {
    public static class FileExtensions {
        /// <summary>
        /// Overloads are chosen by the static type. Both the IFile and the IFileSystemObject
        /// versions convert LastWriteTime to UTC.
        /// </summary>
        public static DateTime GetLastWriteTimeUTC(this IFile value) {
            return value.LastWriteTime.ToUniversalTime();
        }

        public static DateTime GetLastWriteTimeUTC(this IFileSystemObject value) {
            return value.LastWriteTime.ToUniversalTime();
        }
    }
}
