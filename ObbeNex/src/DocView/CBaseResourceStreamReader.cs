/*
 * Reads a resource embedded in the assembly of the concrete subclass, which supplies the resource
 * name. LadeDaten opens the resource on a worker thread and hands the stream to the subclass's
 * Read, and it turns a missing resource or an exception into an error result. CopyToTmp instead
 * copies the resource into the EmbeddedResourceTmp folder under AppData and returns the full path
 * of the copy, or null on any failure.
 */
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Acr.IO;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public abstract class CBaseResourceStreamReader
    {
        public abstract string GetResourceName();
        protected abstract CSuccessResult Read(Stream stream);



        public async Task<string> CopyToTmp()
        {
            try
            {
                var FileSystem = Acr.IO.FileSystem.Current;
                var RootDir = FileSystem.AppData;
                var TempDir = RootDir.CreateSubdirectory("EmbeddedResourceTmp");
                var m_DestName = GetResourceName();
                // Any existing copy is deleted before writing, so each call writes the file
                // afresh.
                var File = TempDir.CreateFile(m_DestName);
                File.DeleteIfExists();

                // If the resource is missing, this stream is null, so the copy throws and the
                // catch below turns that into a null return.
                using (Stream InStream = OpenStreamForRead(m_DestName))
                {
                    using (Stream OutStream = File.OpenWrite()) 
                    {
                        await InStream.CopyToAsync(OutStream);
                    }
                }
                return File.FullName;
            }
            catch (System.Exception)
            {
            }
            return null;
        }

        public Stream OpenStreamForRead(string _Filename)
        {
            // GetType gives the runtime subclass, so the resource is looked up in that subclass's
            // assembly and not in this base class's. A name that is not found there yields null.
            var assembly = GetType().GetTypeInfo().Assembly;

            // Compile der Res: Workaround: Add Build Action "Embedded Resource" in the properties of the html-file
            var stream = assembly.GetManifestResourceStream(_Filename);
            return stream;
        }

        public async Task<CSuccessResult> LadeDaten()
        {
            CSuccessResult Result = null;
            try
            {
                await Task.Run(() =>
                {
                    // Workaround: Add Build Action "Embedded Resource" in the properties of the file
                    var Name = GetResourceName();
                    using (var stream = OpenStreamForRead(Name))
                    {
                        if (stream != null)
                        {
                            // The stream stays open while Read runs and is disposed here
                            // afterwards.
                            Result = Read(stream);
                        }
                        else
                        {
                            Result = CSuccessResult.Fehler("Öffnen fehlgeschlagen: " + Name);
                        }
                    }
                });
            }
            catch (System.Exception ex)
            {
                Result = CSuccessResult.Fehler("Öffnen fehlgeschlagen:\n" + ex.Message);
            }
            return Result;
        }
    }
}
