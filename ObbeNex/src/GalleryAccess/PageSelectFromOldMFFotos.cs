/*
 * Selection page that lists earlier photos. It walks the Pictures folder under public storage and
 * the VonGallerie folder under AppData, including all their subfolders, and adds the jpg files it
 * finds as direct-file gallery items.
 */
using System;
using System.Threading.Tasks;
using Acr.IO;
using ObbeNex.Base;
using PlattformSpecific.GalleryAccess;
using Xamarin.Forms;

namespace ObbeNex.GalleryAccess
{
    public class PageSelectFromOldMFFotos : PageSelectFromFotoGalleryBase
    {
        public const string m_PathFotos_FotoDoku = "MF_FotoDoku";
        public const string m_PathFotos_InterneMail = "MF_InterneMail";

        public PageSelectFromOldMFFotos(ISelectFromFotoGallery _SelectFromFotoGallery) : base(_SelectFromFotoGallery, "Alte Fotodokumentation")
        {
        }
        protected override void BuildGallery_CanBlock()
        {
            AddFotos(m_MainItem, Acr.IO.FileSystem.Current.Public, "Pictures", "direkt aufgenommen");
            AddFotos(m_MainItem, Acr.IO.FileSystem.Current.AppData, "VonGallerie", "über Galerie gewählt");
        }

        static CGalleryDirectoryItemBase AddSubDir(CGalleryDirectoryItemBase ParentItem, string PublicName)
        {
            return ParentItem;
        }

        /// <summary>
        /// CreateSubdirectory makes the folder if it is missing. The async walk is waited on
        /// synchronously, which fits the blocking load step, and any error is swallowed so that the
        /// second folder is still scanned when the first one fails.
        /// </summary>
        private void AddFotos(CGalleryDirectoryItemBase ParentItem, IDirectory ParentDir, string SubDirName, string PublicName)
        {
            var ChildItem = AddSubDir(ParentItem, PublicName);
            try
            {
                AddFotos(ChildItem, ParentDir.CreateSubdirectory(SubDirName) ).Wait();
            }
            catch (Exception)
            {
            }
        }

        private async Task AddFotos(CGalleryDirectoryItemBase ParentItem, IDirectory Dir)
        {
            // existiert das Verzeichnis ?
            if (!Dir.Exists)
            {
                return;
            }
            
            var Verz = await Dir.GetDirectoriesAsync();
            foreach (var v in Verz)
            {
                // Entries named "." and ".." are skipped so the walk does not revisit the current
                // or parent folder.
                if (CCompare.Compare(v.Name, ".") != 0 && 
                    CCompare.Compare(v.Name, "..") != 0)
                {
                    var ChildItem = AddSubDir(ParentItem, v.Name);
                    await AddFotos(ChildItem, v);
                }
            }
            // A folder's files are added after all of its subfolders have been walked.
            var Files = await Dir.GetFilesAsync();
            foreach (var v in Files)
            {
                AddFoto(ParentItem, v);
            }
        }

        private void AddFoto(CGalleryDirectoryItemBase ParentItem, IFile File)
        {
            try
            {
                // Only files whose extension equals jpg, ignoring case, are added, so a .jpeg or
                // .png file is skipped.
                if (CCompare.CompareNoCase(CFileHelper.GetExtension(File.Name), "jpg") != 0)
                {
                    return;
                }
                ParentItem.Add(new CGalleryPictureItem_DirectFile(File));
            }
            catch (Exception)
            {
            }
        }
    }
}
