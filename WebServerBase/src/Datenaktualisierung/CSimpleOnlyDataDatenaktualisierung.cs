/*
 * Base class for steps that only fetch an XML document. It skips the access right check, reports
 * the right as granted and uses network property Always. The download task type must be an XML
 * document task with a parameterless constructor.
 */
using ObbeNex.Base;
using WebServerBase.Assistenten;

namespace WebServerBase.Datenaktualisierung
{
	public abstract class CSimpleOnlyDataDatenaktualisierung<TDownloadTask> : CDatenaktualisierung<TDownloadTask>
		where TDownloadTask : DownloadTask.CDownloadTaskWebServer_XmlDoc, new()
	{
		//---------------------------------------------

		public
		CSimpleOnlyDataDatenaktualisierung(
			CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent)
		{
		} //ctor

		//---------------------------------------------

		protected override bool
		NeedForStart_Zugangsrecht() => false;

		//---------------------------------------------

		protected override bool
		HabeZugangsrecht() => true;

		//---------------------------------------------

		protected override CDatenaktualisierungNetworkProperty
		GetNetwork() => CDatenaktualisierungNetworkProperty.Always;
	} //class
} //namespace
