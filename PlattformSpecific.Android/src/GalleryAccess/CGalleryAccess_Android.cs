using System;
using System.IO;
using PlattformSpecific.GalleryAccess;

namespace PlattformSpecific.Android.GalleryAccess
{
    /// <summary>
    /// Foto-Galerie des Geräts: der öffentliche Bilderordner (Public/Pictures, dort legt auch die Kamera ab)
    /// mit seinen Unterordnern als Verzeichnisse; Bilder sind JPEG- und PNG-Dateien.
    /// </summary>
    public class CGalleryAccess_Android : IGalleryAccess
    {
        public static string GetPicturesPath()
        {
            return Path.Combine(Acr.IO.FileSystem.Current.Public.FullName, "Pictures");
        }

        public bool HasGallery()
        {
            return Directory.Exists(GetPicturesPath());
        }

        public void BuildGallery(CGalleryDirectoryItemBase Parent)
        {
            AddDirectory(Parent, new DirectoryInfo(GetPicturesPath()));
        }

        static void AddDirectory(CGalleryDirectoryItemBase Item, DirectoryInfo Dir)
        {
            foreach (var SubDir in Dir.GetDirectories())
            {
                // versteckte Ordner (.thumbnails u.ä.) gehören nicht zur Galerie
                if (SubDir.Name.StartsWith("."))
                    continue;
                var SubItem = new CGalleryDirectoryItemBase(SubDir.Name);
                AddDirectory(SubItem, SubDir);
                if (SubItem.HasItems())
                    Item.Add(SubItem);
            }
            foreach (var File in Dir.GetFiles())
            {
                string Ext = File.Extension.ToLowerInvariant();
                if (Ext == ".jpg" || Ext == ".jpeg" || Ext == ".png")
                    Item.Add(new CGalleryPictureItem_Android(Acr.IO.FileSystem.Current.GetFile(File.FullName)));
            }
        }
    }
}
