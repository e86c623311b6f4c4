/*
 * Builds and registers the wind-suction parameter steps of a wizard page, and binds them to a
 * wind-suction document when one is being edited. The base constructor creates every step, stores
 * it in a public field and appends it to the page's m_Schritte in a fixed order. Steps that depend
 * on the fastening-type choice or on the openness step receive those instances, so those are
 * created before them. Subclasses only decide IstFlachdach: one asks the roof-type step, the
 * nested one asks the document. The edit page copies document data into the steps after loading
 * and copies them back before its base update runs.
 */
using System.Diagnostics.Contracts;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.DataTemplates;
using FenbeVan.Assistenten;
using T_WindsogSteildachBefestigungsArt = DalbeBex.Types.T_WindsogSteildachBefestigungsArt;
using Xamarin.Forms;
using DalbeBex.Types;
using DalbeBex.Stammdaten;

namespace DalbeBex.Assistenten
{
	/// <summary>
	/// Exposes the steps as public fields so callers and the document's wind-suction data can read
	/// and fill them directly.
	/// </summary>
	public abstract class CAssistentSchritte_WindsogParameterBase
	{
		public CAssistentSchritt_BefArtWahl m_AssistentSchritt_BefArtWahl;
		public CAssistentSchritt_Tragdecke m_AssistentSchritt_Tragdecke;
		public CAssistentSchritt_DachValue_ObergurtAbstand m_AssistentSchritt_ObergurtAbstand;
		public CAssistentSchritt_BerParam_GK_WZ m_AssistentSchritt_BerParam_GK_WZ;
		public CAssistentSchritt_BerParam_Hoehe m_AssistentSchritt_BerParam_Hoehe;
		public CAssistentSchritt_DachValue_Traufhoehe m_AssistentSchritt_BerParam_TraufHoehe;
		public CAssistentSchritt_DachValue_Attikahoehe m_AssistentSchritt_BerParam_AttikaHoehe;
		public CAssistentSchritt_BerParam_GebOffen m_AssistentSchritt_BerParam_GebOffen;
		public CAssistentSchritt_BerParam_Innendruck m_AssistentSchritt_BerParam_Innendruck;
		public CAssistentSchritt_AuflastItemWahl m_AssistentSchritt_AuflastItemWahl;
		public CAssistentSchritt_BahnBefItemWahl m_AssistentSchritt_BahnBefItemWahl;
		public CAssistentSchritt_BahnKleberItemWahl m_AssistentSchritt_BahnKleberItemWahl;
		public CAssistentSchritt_MetalldeckungItemWahl m_AssistentSchritt_MetalldeckungItemWahl;
		public CAssistentSchritt_ZiegelKlammerItemWahl m_AssistentSchritt_ZiegelKlammerItemWahl;

		public CAssistentSchritte_WindsogParameterBase(CAssistentMainPage Parent)
		{
			// Each field is assigned inside the Add argument, so the field and the list entry are
			// the same instance, and list order is the order of these calls. Steps given this
			// receive the container before a subclass constructor has stored its own field, so
			// IstFlachdach must not be called until construction has finished.
			Parent.m_Schritte.Add(m_AssistentSchritt_BerParam_TraufHoehe = new CAssistentSchritt_DachValue_Traufhoehe(Parent,this));
			Parent.m_Schritte.Add(m_AssistentSchritt_BerParam_AttikaHoehe = new CAssistentSchritt_DachValue_Attikahoehe(Parent,this));
			// Must exist before the steps below that take it as an argument.
			Parent.m_Schritte.Add(m_AssistentSchritt_BefArtWahl = new CAssistentSchritt_BefArtWahl(Parent));
			Parent.m_Schritte.Add(m_AssistentSchritt_AuflastItemWahl = new CAssistentSchritt_AuflastItemWahl(Parent,m_AssistentSchritt_BefArtWahl));
			Parent.m_Schritte.Add(m_AssistentSchritt_BahnBefItemWahl = new CAssistentSchritt_BahnBefItemWahl(Parent,m_AssistentSchritt_BefArtWahl));
			Parent.m_Schritte.Add(m_AssistentSchritt_BahnKleberItemWahl = new CAssistentSchritt_BahnKleberItemWahl(Parent,m_AssistentSchritt_BefArtWahl));
			Parent.m_Schritte.Add(m_AssistentSchritt_MetalldeckungItemWahl = new CAssistentSchritt_MetalldeckungItemWahl(Parent,m_AssistentSchritt_BefArtWahl));
			Parent.m_Schritte.Add(m_AssistentSchritt_ZiegelKlammerItemWahl = new CAssistentSchritt_ZiegelKlammerItemWahl(Parent,m_AssistentSchritt_BefArtWahl));
			Parent.m_Schritte.Add(m_AssistentSchritt_Tragdecke = new CAssistentSchritt_Tragdecke(Parent,m_AssistentSchritt_BefArtWahl));
			Parent.m_Schritte.Add(m_AssistentSchritt_ObergurtAbstand = new CAssistentSchritt_DachValue_ObergurtAbstand(Parent,this));
			// This step and the height step are the only ones later linked to geodata through
			// AttachTo.
			Parent.m_Schritte.Add(m_AssistentSchritt_BerParam_GK_WZ = new CAssistentSchritt_BerParam_GK_WZ(Parent));
			Parent.m_Schritte.Add(m_AssistentSchritt_BerParam_Hoehe = new CAssistentSchritt_BerParam_Hoehe(Parent,this));
			Parent.m_Schritte.Add(m_AssistentSchritt_BerParam_GebOffen = new CAssistentSchritt_BerParam_GebOffen(Parent,m_AssistentSchritt_BefArtWahl));
			// Takes both the fastening-type step and the openness step, which must already exist,
			// so it is created last.
			Parent.m_Schritte.Add(m_AssistentSchritt_BerParam_Innendruck = new CAssistentSchritt_BerParam_Innendruck(Parent,m_AssistentSchritt_BefArtWahl,m_AssistentSchritt_BerParam_GebOffen));
		}

		/// <summary>
		/// Links the two steps that use geodata; it relies on the fields set in the constructor, so
		/// call it only after construction.
		/// </summary>
		public void AttachTo(CAssistentSchritt_Geodaten_Binary Geodaten)
		{
			m_AssistentSchritt_BerParam_GK_WZ.AttachTo(Geodaten);
			m_AssistentSchritt_BerParam_Hoehe.AttachTo(Geodaten);
		}

		public abstract bool IstFlachdach();
	}

	public class CAssistentSchritte_WindsogParameter_New : CAssistentSchritte_WindsogParameterBase
	{
		/// <summary>
		/// Assigned only after the base constructor returns, so it is still null while the steps
		/// are being created.
		/// </summary>
		private CAssistentSchritt_DachtypWahl m_AssistentSchritt_DachtypWahl;

		public CAssistentSchritte_WindsogParameter_New(CAssistentMainPage Parent, CAssistentSchritt_DachtypWahl _AssistentSchritt_DachtypWahl) : base(Parent)
		{
			m_AssistentSchritt_DachtypWahl = _AssistentSchritt_DachtypWahl;
		}

		public override bool IstFlachdach()
		{
			// True only when the selected roof type is CBaseFlachdachFlaechenTyp or derives from
			// it; with no selection the is test on null gives false.
			return m_AssistentSchritt_DachtypWahl.GetSelectedItem() is FenbeVan.Dachtypen.CBaseFlachdachFlaechenTyp;
		}
	}

	/// <summary>
	/// Wizard page for editing the wind-suction parameters of an existing document, keeping the
	/// steps and the document in sync.
	/// </summary>
	public class CAssistentMainPage_BearbeiteWindsogParameter : CAssistentMainPage_BearbeiteDocBase
	{
		private CBaseWindsogDocument m_Doc;
		CAssistentSchritte_WindsogParameter_Doc m_WindsogParameter;

		public CAssistentMainPage_BearbeiteWindsogParameter(CBaseWindsogDocument _Doc) : base(_Doc)
		{
			m_Doc = _Doc;
			// Creating the container appends all its steps to this page.
			m_WindsogParameter = new CAssistentSchritte_WindsogParameter_Doc(this,m_Doc);
		}

		protected override void AfterLoadData_UITask()
		{
			base.AfterLoadData_UITask();

			// Runs after the base load, so the steps exist and are then filled from the document's
			// stored wind-suction data.
			m_Doc.m_BaseWindsogDaten.SetDataToAssistent(m_WindsogParameter);
		}

		protected override CSuccessResult UpdateData_CanBlock()
		{
			// Step values go into the document before the base update runs, so the base works with
			// the current entries.
			m_Doc.m_BaseWindsogDaten.InitDataFromAssistent(m_WindsogParameter);

			return base.UpdateData_CanBlock();
		}

		/// <summary>
		/// Variant that answers the flat-roof question from the document instead of from a
		/// roof-type step.
		/// </summary>
		private class CAssistentSchritte_WindsogParameter_Doc : CAssistentSchritte_WindsogParameterBase
		{
			private CBaseWindsogDocument m_Doc;

			public CAssistentSchritte_WindsogParameter_Doc(CAssistentMainPage Parent, CBaseWindsogDocument _Doc) : base(Parent)
			{
				m_Doc = _Doc;
			}

			public override bool IstFlachdach()
			{
				return m_Doc.IstFlachdach();
			}
		}
	}
}
