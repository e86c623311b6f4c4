/*
 * Three wizard steps each let the user pick one master-data entry from a list: a load item, a
 * membrane/fastener combination, or a membrane/adhesive combination. Each step creates its own
 * master-data store on first use in GetStammdaten, serves that store's m_ItemArray as the list,
 * refuses to be left until an entry is picked, and raises Event_Changed on each pick. All three
 * read m_BefArt from the fastening-type step handed to their constructors, so which of them
 * IsVisible reports as shown follows whatever that step holds at the time of the call. The three
 * classes differ only in item type, store type, title and messages.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Diagnostics.Contracts;
using ObbeNex;
using ObbeNex.Base;
using Xamarin.Forms;
using ObbeNex.DocView;
using DalbeBex.Stammdaten;
using DalbeBex.Types;
using FenbeVan;
using ObbeNex.AssistentBase;
using ObbeNex.DataTemplates;

namespace DalbeBex.Assistenten
{
	/// <summary>
	/// List step over CWindsogAuflastItem entries, shown only while the fastening-type step holds
	/// Auflast.
	/// </summary>
	public class CAssistentSchritt_AuflastItemWahl : CAssistentSchritt_StammdatenListWahl<CWindsogAuflastItem>
	{
		/// <summary>
		/// Stays null until the first GetStammdaten call creates it, and is kept from then on.
		/// </summary>
		private CStammdaten_AuflastItem m_AuflastArray;
		/// <summary>
		/// Shared with the sibling steps and only read here, in IsVisible.
		/// </summary>
		CAssistentSchritt_BefArtWahl m_BefArtWahl;

		public event EventHandler<CWindsogAuflastItem> Event_Changed;

		public CAssistentSchritt_AuflastItemWahl(CAssistentMainPage _Parent,CAssistentSchritt_BefArtWahl _BefArtWahl) : base(_Parent,"Auflast")
		{
			m_BefArtWahl = _BefArtWahl;
		}

		protected override List<CWindsogAuflastItem> GetDataArray()
		{
			// Before GetStammdaten has run there is no store, so the list source is null, not an
			// empty list.
			if(m_AuflastArray == null)
			{
				return null;
			}

			return m_AuflastArray.m_ItemArray;
		}

		protected override IStammdatenBase GetStammdaten()
		{
			if(m_AuflastArray == null)
			{
				// Created once; later calls return the same instance, so GetDataArray keeps
				// reading from this store.
				m_AuflastArray = new CStammdaten_AuflastItem();
			}

			return m_AuflastArray;
		}

		public override Task<CSuccessResult> CanLeave()
		{
			// The check is synchronous and wrapped in a completed task; with nothing selected the
			// step returns a failure carrying the German prompt instead of throwing.
			if(GetSelectedItem() == null)
			{
				return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Auflast"));
			}

			return Task.FromResult(CSuccessResult.OK(null));
		}

		protected override DataTemplate CreateDataTemplate()
		{
			// Each row shows the item's m_ListItem member as plain text.
			return DataTemplate_SimpleText.Create("m_ListItem");
		}

		protected override void OnItemSelected(CWindsogAuflastItem Item)
		{
			base.OnItemSelected(Item);

			// Raised after the base handling, with the chosen item as argument, and only when a
			// subscriber is attached.
			Event_Changed?.Invoke(this,Item);
		}

		public override bool IsVisible()
		{
			// Evaluated again on each call, so a later change of fastening type changes this
			// step's visibility.
			return m_BefArtWahl.m_BefArt == T_WindsogSteildachBefestigungsArt.Auflast;
		}
	}

	/// <summary>
	/// Same pattern as the load step, for membrane/fastener combinations, shown only for BahnBef.
	/// </summary>
	public class CAssistentSchritt_BahnBefItemWahl : CAssistentSchritt_StammdatenListWahl<CWindsogSteildachBahnUndBefestiger>
	{
		private CStammdaten_BahnUndBefestiger m_BahnBefArray;
		CAssistentSchritt_BefArtWahl m_BefArtWahl;

		public event EventHandler<CWindsogSteildachBahnUndBefestiger> Event_Changed;

		public CAssistentSchritt_BahnBefItemWahl(CAssistentMainPage _Parent,CAssistentSchritt_BefArtWahl _BefArtWahl) : base(_Parent,"Bahn-/Befestiger")
		{
			m_BefArtWahl = _BefArtWahl;
		}

		protected override List<CWindsogSteildachBahnUndBefestiger> GetDataArray()
		{
			if(m_BahnBefArray == null)
			{
				return null;
			}

			return m_BahnBefArray.m_ItemArray;
		}

		/// <summary>
		/// Lazily creates the store exactly as in the load step; GetDataArray returns null until
		/// this has run.
		/// </summary>
		protected override IStammdatenBase GetStammdaten()
		{
			if(m_BahnBefArray == null)
			{
				m_BahnBefArray = new CStammdaten_BahnUndBefestiger();
			}

			return m_BahnBefArray;
		} 

		public override Task<CSuccessResult> CanLeave()
		{
			if(GetSelectedItem() == null)
			{
				return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Bahn-/Befestigerkombination"));
			}

			return Task.FromResult(CSuccessResult.OK(null));
		}

		protected override DataTemplate CreateDataTemplate()
		{
			return DataTemplate_SimpleText.Create("m_ListItem");
		}

		protected override void OnItemSelected(CWindsogSteildachBahnUndBefestiger Item)
		{
			base.OnItemSelected(Item);

			// Subscribers get the same item that was just passed to the base selection handling.
			Event_Changed?.Invoke(this,Item);
		}

		public override bool IsVisible()
		{
			return m_BefArtWahl.m_BefArt == T_WindsogSteildachBefestigungsArt.BahnBef;
		}
	}

	/// <summary>
	/// Same pattern again, for membrane/adhesive combinations, shown only for Verklebung.
	/// </summary>
	public class CAssistentSchritt_BahnKleberItemWahl : CAssistentSchritt_StammdatenListWahl<CWindsogSteildachBahnVerklebung>
	{
		private CStammdaten_BahnUndVerklebung m_BahnKleberArray;
		CAssistentSchritt_BefArtWahl m_BefArtWahl;

		public event EventHandler<CWindsogSteildachBahnVerklebung> Event_Changed;

		public CAssistentSchritt_BahnKleberItemWahl(CAssistentMainPage _Parent,CAssistentSchritt_BefArtWahl _BefArtWahl) : base(_Parent,"Bahn-/Kleber")
		{
			m_BefArtWahl = _BefArtWahl;
		}

		protected override List<CWindsogSteildachBahnVerklebung> GetDataArray()
		{
			if(m_BahnKleberArray == null)
			{
				return null;
			}

			return m_BahnKleberArray.m_ItemArray;
		}

		protected override IStammdatenBase GetStammdaten()
		{
			if(m_BahnKleberArray == null)
			{
				m_BahnKleberArray = new CStammdaten_BahnUndVerklebung();
			}

			return m_BahnKleberArray;
		}

		public override Task<CSuccessResult> CanLeave()
		{
			if(GetSelectedItem() == null)
			{
				// The failure text names the kind of combination this step expects.
				return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Bahn-/Kleber-Kombination"));
			}

			return Task.FromResult(CSuccessResult.OK(null));
		}

		protected override DataTemplate CreateDataTemplate()
		{
			return DataTemplate_SimpleText.Create("m_ListItem");
		}

		protected override void OnItemSelected(CWindsogSteildachBahnVerklebung Item)
		{
			base.OnItemSelected(Item);

			Event_Changed?.Invoke(this,Item);
		}

		public override bool IsVisible()
		{
			return m_BefArtWahl.m_BefArt == T_WindsogSteildachBefestigungsArt.Verklebung;
		}
	}
}
