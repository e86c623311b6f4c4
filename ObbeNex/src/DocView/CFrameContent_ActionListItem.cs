/*
 * Action items shown by CFrameContent_ActionList: a small gray title label and a content label
 * with the text m_Bez. When m_Action is set, the content label is blue and tapping it runs
 * DoAction. The subclasses set m_Action after the base constructor to open a device URI, a map, a
 * phone editing page, an e-mail or a long-text page. One subclass adds a second label that copies
 * the text to the clipboard, and the fax item stays plain text.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Xamarin.Forms;

using ObbeNex.Pages;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
	public class CFrameContent_ActionListItem
	{
		public string		m_Title;
		public string		m_Bez;
		public Action		m_Action;
		private bool		m_bUseReadOnlyEntryForContent;

		public CFrameContent_ActionListItem(string _Title, string _Bez, Action _Action, bool _bUseReadOnlyEntryForContent = false)
		{
			m_Title = _Title;
			m_Bez = _Bez;
			m_Action = _Action;
			m_bUseReadOnlyEntryForContent = _bUseReadOnlyEntryForContent;
			if (m_bUseReadOnlyEntryForContent)
			{
				// The read-only entry option requires that no action be given; this is only
				// asserted.
				CObject.ASSERT(_Action == null);
			}
		}
		public void DoAction()
		{
			m_Action?.Invoke();
		}

		virtual public void AddTitleLabel(StackLayout Parent)
		{
			var lbl = CCommon.CreateTextLabel(m_Title);
			Parent.Children.Add(lbl);
			lbl.TextColor = Color.Gray;
			// Shrinks the title to two thirds of the default label size.
			lbl.FontSize *= 0.66;
		}

		protected static void AddContentLabel_Impl(StackLayout Parent, string Bez, Action cmd)
		{
			Label created = CCommon.CreateTextLabel(Bez);
			Parent.Children.Add(created);

			// Only labels with a command get the link color and a tap gesture that calls cmd.
			if (cmd != null)
			{
				created.TextColor = MFColors.m_MFBlau;
				created.BackgroundColor = Color.Transparent;
				CCommon.AddTapGesture(created, cmd, null);
			}
		}
		virtual public void AddContentLabel(StackLayout Parent)
		{
			// Passing DoAction rather than m_Action means the tap reads m_Action when it happens.
			AddContentLabel_Impl(Parent, m_Bez, m_Action != null ? new Action(DoAction) : null);
		}
	}

	public class CFrameContent_ActionListItemForCopyPaste : CFrameContent_ActionListItem
	{
		PageBaseWithProgress m_Parent;
		public CFrameContent_ActionListItemForCopyPaste(PageBaseWithProgress _Parent, string _Title, string _Bez): base(_Title, _Bez, null, false)
		{
			m_Parent = _Parent;
		}
		private bool Equals(LayoutOptions o1, LayoutOptions o2)
		{
			if (o1.Alignment != o2.Alignment)
			{
				return false;
			}
			if (o1.Expands != o2.Expands)
			{
				return false;
			}
			return true;
		}

		public override void AddContentLabel(StackLayout Parent)
		{
			base.AddContentLabel(Parent);
			// The base label has no action because null was passed to the constructor. This adds a
			// second, tappable label that copies m_Bez.
			CFrameContent_ActionListItem.AddContentLabel_Impl(Parent, "Text zu Zwischenablage", CopyToClipboard);
		}

		async void CopyToClipboard()
		{
			await Xamarin.Essentials.Clipboard.SetTextAsync(m_Bez);
			// The toast is shown only after the clipboard write has completed.
			PlattformSpecific.NotificationImpl.CNotificator.DoShowToast("zu Zwischenablage", PlattformSpecific.NotificationImpl.ToastNotificatorDuration.Short);
		}
	}

	public class CFrameContent_ActionListItem_DeviceUri : CFrameContent_ActionListItem
	{
		string m_Befehl;
		public CFrameContent_ActionListItem_DeviceUri(string _Title, string _Bez, string _Befehl): base(_Title, _Bez, null, false)
		{
			m_Befehl = _Befehl;
			// The lambda uses this, which can't go into the base constructor call, so the action
			// is set here.
			m_Action = () => OpenUri();
		}
		protected virtual void OpenUri()
		{
			try
			{
				// An invalid URI or a failure to open it is swallowed, so the tap then does
				// nothing.
				Device.OpenUri(new Uri(BuildUri()));
			}
			catch (Exception)
			{
			}
		}

		protected virtual string GetBezForUri()
		{
			return m_Bez;
		}

		protected virtual string BuildUri()
		{
			if (string.IsNullOrEmpty(m_Befehl))
			{
				return GetBezForUri();
			}
			// Example: m_Befehl "tel" and text "123" give "tel:123". An empty m_Befehl gives the
			// text alone.
			return $"{m_Befehl}:{GetBezForUri()}";
		}
	}
	
	public class CFrameContent_ActionListItem_EMail : CFrameContent_ActionListItem
	{
		public CFrameContent_ActionListItem_EMail(string _Title, string _Bez): base(_Title, _Bez, null, false)
		{
			m_Action = () => SendMail();
		}
		async void SendMail()
		{
			CEmail Email = new CEmail();
			// The displayed text is used as the mail recipient.
			Email.m_Recipient = m_Bez;
			await Email.Sende(PageBaseWithProgress.Current);
		}
	}

	public class CFrameContent_ActionListItem_Fax : CFrameContent_ActionListItem
	{
		/// <summary>
		/// No action is set, so the number shows as plain, non-tappable text.
		/// </summary>
		public CFrameContent_ActionListItem_Fax(string _Bez)
			: base("Fax", _Bez, null, false)
		{
		}
	}

	public class CFrameContent_ActionListItem_Internet : CFrameContent_ActionListItem_DeviceUri
	{
		/// <summary>
		/// The empty command makes BuildUri return GetBezForUri without a scheme prefix.
		/// </summary>
		public CFrameContent_ActionListItem_Internet(string _Title, string _Bez) : base(_Title, _Bez, "")
		{
		}
		protected override string GetBezForUri() 
		{
			if (m_Bez.Contains("://"))
			{
				return m_Bez;
			}
			return "http://" + m_Bez;
		}
	}
	abstract public class CFrameContent_ActionListItem_Map : CFrameContent_ActionListItem_MapLocation
	{
		protected CMapLocationHelper m_MapLocationHelper;
		public CFrameContent_ActionListItem_Map(string Title, string _Strasse, string _Plz, string _Ort, string _Land)
			: base("Karte", Title)
		{
			m_MapLocationHelper = new CMapLocationHelper(_Strasse, _Plz, _Ort, _Land);
		}
		public bool HasAddress()
		{
			return m_MapLocationHelper.HasAddress();
		}
	}
	abstract public class CFrameContent_ActionListItem_MapLocation : CFrameContent_ActionListItem
	{
		abstract protected string GetUri();
		public CFrameContent_ActionListItem_MapLocation(string _Name, string _Value) : base(_Name, _Value, null, false)
		{
			m_Action = () => OpenUri();
		}
		protected void OpenUri()
		{
			CMapLocationHelper.OpenMapsUri(GetUri());
		}
	}

	public class CFrameContent_ActionListItem_RouteToAddress : CFrameContent_ActionListItem_Map
	{
		public CFrameContent_ActionListItem_RouteToAddress(string _Strasse, string _Plz, string _Ort, string _Land) : base("Route dorthin", _Strasse, _Plz, _Ort, _Land)
		{
		}
		protected override string GetUri()
		{
			return m_MapLocationHelper.GetNavigationUri();
		}
	}

	public class CFrameContent_ActionListItem_ShowAddress : CFrameContent_ActionListItem_Map
	{
		public CFrameContent_ActionListItem_ShowAddress(string _Strasse, string _Plz, string _Ort, string _Land) : base("Adresse anzeigen", _Strasse, _Plz, _Ort, _Land)
		{
		}
		protected override string GetUri()
		{
			return m_MapLocationHelper.GetLocationUri();
		}

		static void ShowAddress(string Strasse, string Plz, string Ort, string Land)
		{
			CFrameContent_ActionListItem_ShowAddress item = new CFrameContent_ActionListItem_ShowAddress(Strasse, Plz, Ort, Land);
			item.DoAction();
		}

		public static void AddAsSimpleTextMitTap(PageBaseWithProgress ParentContentPage, List<CFrameContent> content, string FrameTitle, string AdressTitle, string Strasse, string Plz, string Ort, string Land)
		{
			StringBuilder bldrUntenInAdresse = new StringBuilder(Plz);
			CCommon.AppendText(bldrUntenInAdresse, Ort, " ");

			StringBuilder bldr = new StringBuilder(AdressTitle);
			CCommon.AppendText(bldr, Strasse, "\n");
			CCommon.AppendText(bldr, bldrUntenInAdresse.ToString(), "\n");
			// When nothing was collected, no frame is added.
			if (bldr.Length == 0)
			{
				return;
			}

			// A tap builds a fresh ShowAddress item from the same address parts and runs its map
			// action.
			var ctrl = new CFrameContent_SimpleText_MitTap(ParentContentPage, FrameTitle, bldr.ToString(), 1, () => ShowAddress(Strasse, Plz, Ort, Land));
			ctrl.m_bShowAsLink = true;
			content.Add(ctrl);
		}
	}
	public class CFrameContent_ActionListItem_ShowLatLon : CFrameContent_ActionListItem_MapLocation
	{
		protected PlattformSpecific.CMapLocationHelperPlattform_LatLon m_MapLocationHelper;
		public CFrameContent_ActionListItem_ShowLatLon(double _Latitude, double _Longitude) : base("Karte", "Adresse anzeigen")
		{
			m_MapLocationHelper = new PlattformSpecific.CMapLocationHelperPlattform_LatLon(_Latitude, _Longitude);
		}
		protected override string GetUri()
		{
			return m_MapLocationHelper.GetLocationUri();
		}
	}


	public class CFrameContent_ActionListItem_Tel : CFrameContent_ActionListItem_DeviceUri
	{
		PageBaseWithProgress m_MainParent;
		/// <summary>
		/// Characters accepted as part of a phone number; any other character ends the number.
		/// </summary>
		const string GueltigeZeichen = "0123456789 ()+/-*.#,;";

		public CFrameContent_ActionListItem_Tel(PageBaseWithProgress _MainParent, string _Title, string _Bez): base(_Title, _Bez, "tel")
		{
			m_MainParent = _MainParent;
		}

		static bool IstTelNrZeichen(char ch)
		{
			return GueltigeZeichen.IndexOf(ch) >= 0;
		}

		/// <summary>
		/// Returns the text up to the first character not in GueltigeZeichen. It returns null when
		/// every character is valid, and also for empty text. Example: "0711 12 ab" gives "0711 12
		/// ". Text starting with an invalid character gives "".
		/// </summary>
		public string GetGueltigenTelNrAnfang()
		{
			StringBuilder strOk = new StringBuilder("");
			string strBez = m_Bez;
			for (int i = 0; i < strBez.Length; i++)
			{
				char ch = strBez[i];
				if (!IstTelNrZeichen(ch))
				{
					return strOk.ToString();
				}
				strOk.Append(ch);
			}
			return null;
		}

		protected override void OpenUri()
		{
			string strOk = GetGueltigenTelNrAnfang();
			// With a partly valid number, a page opens where the prefix can be edited before
			// calling. A fully valid number, or text with no valid prefix, goes straight to "tel:"
			// plus the whole text.
			if (!string.IsNullOrEmpty(strOk))
			{
				m_MainParent.StartNewPage(new PageEditTelNrBeforeCall(strOk, m_Bez));
			}
			else
			{
				base.OpenUri();
			}
		}
	}



	public class CFrameContent_Langtext : CFrameContent_ActionListItem
	{
		public CFrameContent_Langtext(PageBaseWithProgress Parent, string _Title, XMLHelper.XmlElementDataValueString Content)
					: base("", "Anzeigen", null, false)
		{
			m_Action =  () => PageShowLangtext.Show(Parent, _Title, Content);
		}

		/// <summary>
		/// AddTo_Later wraps the item in an action-list frame titled Title. AddTo_Direkt instead
		/// shows the text value inline as a simple text frame.
		/// </summary>
		public static void AddTo_Later(PageBaseWithProgress Parent, string Title, List<CFrameContent> content, XMLHelper.XmlElementDataValueString XmlContent)
		{
			// Wird nur als Pfeil zur nächsten Seite dargestellt
			content.Add(new CFrameContent_ActionList(Parent,
				new CFrameContent_ActionListItem[]{
						new CFrameContent_Langtext(Parent, Title, XmlContent)}
				, Title));
		}
		public static void AddTo_Direkt(PageBaseWithProgress Parent, string Title, List<CFrameContent> content, XMLHelper.XmlElementDataValueString XmlContent)
		{
			content.Add(new CFrameContent_SimpleText(Parent, Title, XmlContent.Value));
		}
	}
}
