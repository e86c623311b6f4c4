/*
 * Helpers that let the user obtain photos from the camera, the device gallery or earlier photo
 * folders, and that return them as CRelPath values or pass them to an ISelectFromFotoGallery or
 * ISerienaufnahme receiver. OnDoAction wraps a media call and turns a cancellation or an error
 * into null, showing a toast for errors. Gallery choices open a selection page on the parent page.
 * Repeated capture replaces the parent's content with a status label until the user cancels in the
 * camera app.
 */
using System;
using ObbeNex.Controls;
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rectangle = Xamarin.Forms.Rectangle;
using Font = Xamarin.Forms.Font;
using ObbeNex.Base;
using System.Collections.Generic;
using Xamarin.Forms;
using ObbeNex.Pages;
using System.Threading;
using ObbeNex.GalleryAccess;
using PlattformSpecific.NotificationImpl;
using PlattformSpecific.PermissionHelper;
using PlattformSpecific.GalleryAccess;
using static Xamarin.Essentials.Permissions;
using Xamarin.Essentials;

namespace ObbeNex.Foto
{
	public static partial class CFotoHelper
	{
        /// <summary>
        /// The shape of a media call: it takes a parameter and a cancellation token and yields the
        /// picked or taken file, or null.
        /// </summary>
        private delegate Task<MediaFile> T_Action<TParam>(TParam Param, CancellationToken token);

        private static async Task<CRelPath> OnDoAction<TParam>(string Title, T_Action<TParam> Action, TParam Param, CancellationToken token) where TParam : class
        {
            MediaFile PickPhotoResult = null;
            try
            {
                PickPhotoResult = await Action(Param, token);
            }
            catch (Exception ex)
            {
                CNotificator.DoShowToast(Title + ": es ist ein Fehler aufgetreten.\n" + ex.Message, ToastNotificatorDuration.Short);
                // An error is shown as a short toast and is reported to the caller like a
                // cancellation, as null.
                return null;
            }
            if(PickPhotoResult == null)
            {
                return null; // wenn bei der Aufnahme auf Abbruch geklickt wurde, wird null geliefert
            }
            return GetAsRelPath(PickPhotoResult.Path);
        }
        public static async Task<bool> IsCameraAvailable()
        {
            // The media plugin must be initialised before IsCameraAvailable is read.
            await CrossMedia.Current.Initialize();
            return CrossMedia.Current.IsCameraAvailable;
        }

        public static BasePlatformPermission[] GetFotoPermissions()
        {
            return new BasePlatformPermission[]
            {
                new Permissions.Camera(),
                new Permissions.StorageRead(),
                new Permissions.StorageWrite()
            };
        }

        public static async Task<bool> IsCameraAvailableAndHavePermissionMitNotification()
        {
            if (! await IsCameraAvailable() )
            {
                CNotificator.DoShowToast("Keine Kamera gefunden", ToastNotificatorDuration.Short);
                return false;
            }
            // A non-empty message from the permission request is shown as a toast and counts as
            // failure; null or empty means success.
            var Message = await CPermissionHelper.RequestPermissions(GetFotoPermissions());
            if (!string.IsNullOrEmpty(Message))
            {
                CNotificator.DoShowToast(Message, ToastNotificatorDuration.Short);
                return false;
            }
            return true;
        }

        public static void OnSelectFromMFFotoGallery(PageBaseWithProgress Parent, ISelectFromFotoGallery OnSelectFromFotoGalleryInterface, bool _bMultiSelect = true)
        {
            if (CGalleryAccess.HasGallery() == false)
            {
                CNotificator.DoShowToast("Keine Foto-Galerie verfügbar.", ToastNotificatorDuration.Short);
                return;
            }
            var Page = new PageSelectFromFotoGallery(OnSelectFromFotoGalleryInterface);
            Page.m_bMultiSelect = _bMultiSelect;
            Parent.StartNewPage(Page, true);
        }
        public static void OnSelectFromOldMFFotos(PageBaseWithProgress Parent, ISelectFromFotoGallery OnSelectFromFotoGalleryInterface)
        {
            Parent.StartNewPage(new PageSelectFromOldMFFotos(OnSelectFromFotoGalleryInterface), true);

        }
        private static CRelPath GetAsRelPath(string Fullname)
        {
            if (string.IsNullOrWhiteSpace(Fullname))
            {
                return null;
            }
            // CRelPath splits the full path itself, while blank paths return null above instead of
            // a CRelPath.
            var Result = new CRelPath("", "");
            Result.InitFromFullPath(Fullname);
            return Result;
        }
        public static async Task OnAction_MitGallerieWahl(PageBaseWithProgress Parent, ISelectFromFotoGallery OnSelectFromFotoGalleryInterface)
        {
            string[] buttons = new string[] { "MF Galerie mit Mehrfachauswahl", "Standardgalerie vom Betriebssystem", "Alte Fotodokumentation" };
            var strCancel = "Abbrechen";
            // The action sheet returns the chosen button's text, so the branches below match on
            // the label strings. They stay in step because both the sheet and the branches use the
            // same buttons array.
            var action = await Parent.DisplayActionSheet("Galerie", strCancel, null, buttons);
            // A null or empty result is handled like the cancel button.
            if ( string.IsNullOrEmpty( action ) || action.Equals(strCancel) )
            {
                return;
            }
            if (action.Equals(buttons[0]))
            {
                OnSelectFromMFFotoGallery(Parent, OnSelectFromFotoGalleryInterface, true);
            }
            else if (action.Equals(buttons[1]))
            {
                var relPath = await OnSelectFromOSFotoGallery();
                OnSelectFromFotoGalleryInterface.AddFromFotoGallery(relPath);
            }
            else
            {
                // Any other text, which here can only be the third button, opens the page for the
                // old photos.
                OnSelectFromOldMFFotos(Parent, OnSelectFromFotoGalleryInterface);
            }
        }

        public static async Task OnSerienaufnahme(ISerienaufnahme Parent)
        {
            PageBaseWithProgress MainView = Parent.GetMainParent();
            List<CRelPath>   RelPathArray  = new List<CRelPath>();
            // The page's current content is kept so it can be restored after the photos are added.
            View OldContent = MainView.Content;
            Label lbl = CCommon.CreateTextLabel("");
            lbl.HorizontalOptions = LayoutOptions.FillAndExpand;
            lbl.HorizontalTextAlignment = TextAlignment.Center;
            lbl.VerticalOptions = LayoutOptions.FillAndExpand;
            lbl.VerticalTextAlignment = TextAlignment.Center;
            MainView.Content = lbl;

            // Photos are taken one after another until OnTakeFoto returns null, which ends the
            // series. The label shows the count before each shot, for example "Anzahl Fotos: 2"
            // after two photos.
            while (true)
            {
                lbl.Text = "Serienaufnahme gestartet.\nBeenden durch Abbruch in der Foto-App.\n\n" +
                    "Anzahl Fotos: " + RelPathArray.Count.ToString();
                var RelPath = await OnTakeFoto("MF_FotoDoku");
                if (RelPath == null)
                {
                    break;
                }
                RelPathArray.Add(RelPath);
            }
            lbl.Text = "Fotos werden eingefügt";

            // All photos are passed in one call after capturing ends, and only then is the
            // original content put back.
            await Parent.AddImagesFromFiles(RelPathArray);
            MainView.Content = OldContent;
        }
    }
}
