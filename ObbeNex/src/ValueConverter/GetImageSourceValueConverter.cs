/*
 * Turns strings into Xamarin.Forms image sources for bindings: a file path, the name of an
 * embedded resource, or Base64 image data. Each converter's Convert casts the bound value to
 * string and returns an ImageSource, and ConvertBack hands the value back unchanged. The file
 * converter falls back to the embedded "links.png" through a shared GetImageSourceFromName, whose
 * constructor supplies the resource prefix and the type used to find the assembly.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

using Acr.IO;

namespace ObbeNex.ValueConverter
{
	public class BaseGetImageSourceFromFileName : IValueConverter
	{
		/// <summary>
		/// Shared resource converter, used here only for the fallback image.
		/// </summary>
		static private GetImageSourceFromName Converter = new GetImageSourceFromName();

		public ImageSource GetImageSource(string FileName)
		{
			IFile File = null;
			if (!string.IsNullOrEmpty(FileName))
			{
				File = FileSystem.Current.GetFile(FileName);
			}
			if ((File != null) && File.Exists)
			{
				// The file is opened only when the image asks for a stream, and again on each such
				// request.
				return ImageSource.FromStream(() => File.OpenRead());
			}
			// A null or empty name, or a path that does not exist, gives the embedded fallback
			// image.
			return Converter.GetImageSource("links.png");
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return GetImageSource((string)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}


	public class BaseGetImageSourceFromName : IValueConverter
	{
		private string m_MainAssemblyName;
		/// <summary>
		/// Type whose assembly FromResource searches; subclasses set it, as GetImageSourceFromName
		/// does.
		/// </summary>
		protected Type m_ResolvingType;


		public BaseGetImageSourceFromName(string _MainAssemblyName)
		{
			m_MainAssemblyName = _MainAssemblyName;
		}

		/// <summary>
		/// The resource name is the assembly prefix plus resName, for example "ObbeNex.Images." +
		/// "links.png". Exceptions are swallowed and give a null result.
		/// </summary>
		public ImageSource GetImageSource(string resName)
		{
			ImageSource res = null;
			try
			{
				res = ImageSource.FromResource(m_MainAssemblyName + resName, m_ResolvingType);
			}
			catch (Exception)
			{
			}
			return res;
		}

		/// <summary>
		/// Subclasses can override this to map a bound value that is not itself a resource name
		/// onto one.
		/// </summary>
		protected virtual string GetNameFromValue(object value)
		{
			return (string)value;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return GetImageSource(GetNameFromValue(value));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}

	public class GetImageSourceFromBase64 : IValueConverter
	{
		static public GetImageSourceFromBase64 Current = new GetImageSourceFromBase64();

		public ImageSource GetImageSource(string Base64)
		{
			ImageSource res = null;
			try
			{
				// The Base64 text is decoded inside the stream factory, each time the image asks
				// for a stream, not when this method runs.
				res = ImageSource.FromStream(() => new System.IO.MemoryStream(System.Convert.FromBase64String(Base64)));
			}
			catch (Exception)
			{
			}
			return res;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return GetImageSource((string)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}


	public class GetImageSourceFromName : BaseGetImageSourceFromName
	{
		static public GetImageSourceFromName Current = new GetImageSourceFromName();

		public GetImageSourceFromName() : base("ObbeNex.Images.")
		{
			// Using this class's own type makes resources resolve in the assembly that declares
			// it.
			m_ResolvingType = GetType();
		}

	}
}
