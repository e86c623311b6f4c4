using System.Threading;
using System.Threading.Tasks;
using ObbeNex.Base;
using Plugin.Media;
using Plugin.Media.Abstractions;
using PlattformSpecific.NotificationImpl;
using PlattformSpecific.PermissionHelper;
using Xamarin.Essentials;

namespace ObbeNex.Foto
{
	/// <summary>
	/// Camera and system gallery through Plugin.Media; both return null on cancel or failure.
	/// </summary>
	public static partial class CFotoHelper
	{
		/// <summary>
		/// Takes one photo with the camera app; it is stored in the public pictures folder under
		/// subDir (there "Alte Fotodokumentation" finds it again).
		/// </summary>
		public static async Task<CRelPath> OnTakeFoto(string subDir)
		{
			if (!await IsCameraAvailableAndHavePermissionMitNotification())
			{
				return null;
			}
			if (!CrossMedia.Current.IsTakePhotoSupported)
			{
				CNotificator.DoShowToast("Fotoaufnahme wird nicht unterstützt", ToastNotificatorDuration.Short);
				return null;
			}
			return await OnDoAction("Foto aufnehmen", CrossMedia.Current.TakePhotoAsync,
				new StoreCameraMediaOptions { Directory = subDir }, CancellationToken.None);
		}

		/// <summary>
		/// Lets the user pick one photo in the gallery of the operating system.
		/// </summary>
		public static async Task<CRelPath> OnSelectFromOSFotoGallery()
		{
			await CrossMedia.Current.Initialize();
			if (!CrossMedia.Current.IsPickPhotoSupported)
			{
				CNotificator.DoShowToast("Fotoauswahl wird nicht unterstützt", ToastNotificatorDuration.Short);
				return null;
			}
			var Message = await CPermissionHelper.RequestPermissions(new Permissions.StorageRead());
			if (!string.IsNullOrEmpty(Message))
			{
				CNotificator.DoShowToast(Message, ToastNotificatorDuration.Short);
				return null;
			}
			return await OnDoAction("Foto auswählen", CrossMedia.Current.PickPhotoAsync,
				new PickMediaOptions(), CancellationToken.None);
		}
	}
}
