/*
 * Base for framed content blocks on a page. If AddOptionActions yields any actions, an option
 * button is added. Tapping it rebuilds the list, lets the user pick one through
 * CAction.SelectAction and runs it. Subclasses also get a helper command to open another page,
 * plus OnShow and OnHide hooks.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using ObbeNex.Controls;
using ObbeNex.Pages;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
	abstract public class CFrameContent : CDialogFrame
	{
		protected PageBaseWithProgress m_Parent;

		public CFrameContent(PageBaseWithProgress _Parent, string _FrameTitle = "") : base(_FrameTitle)
		{
			m_Parent = _Parent;
		}

		virtual protected void AddOptionActions(List<CAction> Liste)
		{
		}

		protected Command CreateCommand_ShowPage(PageBaseWithProgress page)
		{
			// The command awaits the page start on the parent page given at construction.
			return new Command(async () => await m_Parent.StartNewPage(page));
		}


		protected virtual View CreateShowOptionView()
		{
			var imgOption = CCommon.CreateOptionButton();
			imgOption.Command = new Command(() => ShowOptions());
			return imgOption;
		}

		public override StackLayout CreateMainContainer()
		{
			StackLayout Main = base.CreateMainContainer();

			List<CAction> Liste = new List<CAction>();
			AddOptionActions(Liste);

			// The list here only decides whether the button appears. ShowOptions builds it again,
			// so AddOptionActions should yield the same actions each time.
			if ((Liste != null) && (Liste.Count > 0)) Main.Children.Add(CreateShowOptionView());

			return Main;
		}

		async void ShowOptions()
		{
			List<CAction> Liste = new List<CAction>();

			AddOptionActions(Liste);
			var action = await CAction.SelectAction(Liste, m_Parent, "Option");

			// The call is skipped when no action comes back from the selection.
			action?.DoAction();
		}

		// -----------------------------------------------------
		// wird aufgerufen wenn der Tab aktiviert wird
		virtual public void OnShow()
		{
		}

		/// <summary>
		/// Counterpart to OnShow; the default does nothing.
		/// </summary>
		virtual public void OnHide()
		{
		}
	}
}
