/*
 * Shows a group of radio buttons for a list of items and keeps the selected button in step with a
 * value of type TEnum. The subclass supplies the items (GetData), the value each item stands for
 * (GetType) and how two values are compared (IsEqual). A tap on a button raises CheckedChanged,
 * which sets m_Typ. Setting m_Typ in code moves the selection, raises TypChanged and calls
 * UpdateControls. The small adapter class forwards the group's header lookup and header view
 * creation back to the frame.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.Controls.RadioButton;

namespace ObbeNex.Controls
{
	/// <summary>
	/// Adapter that passes grouping calls to the owning frame. Any item that is not a TItem gets a
	/// null group.
	/// </summary>
	internal class RadioButtonGroup_DlgFrame<TEnum, TItem> : MFRadioButtonGroup where TItem : class
	{
		private CDialogFrame_Radiobuttons<TEnum, TItem> m_Parent;

		internal RadioButtonGroup_DlgFrame(CDialogFrame_Radiobuttons<TEnum, TItem> _Parent)
		{
			m_Parent = _Parent;
		}

		protected override string GetGroup(object item)
		{
			if (item is TItem TypedItem)
			{
				return m_Parent.GetGroup(TypedItem);
			}

			return null;
		}

		protected override View CreateGroup(string strText)
		{
			return m_Parent.CreateGroup(strText);
		}
	}

    /// <summary>
    /// CDialogFrame, das Radiobuttons anzeigt
    /// </summary>
    public abstract class CDialogFrame_Radiobuttons<TEnum, TItem> : CDialogFrame where TItem : class
	{	
		private MFRadioButtonGroup		_Radio;
		private TEnum					_Typ;
		public event EventHandler<TEnum> TypChanged;

		protected MFRadioButtonGroup m_Radio
		{
			get
			{ 
				// The group is built the first time it is accessed. Its items are loaded from
				// GetData, and the initial selection comes from the current _Typ.
				if(_Radio==null)
				{
					_Radio = new RadioButtonGroup_DlgFrame<TEnum, TItem>(this);
					_Radio.CheckedChanged += Radio_CheckedChanged;
					_Radio.ItemsSource = GetData();
					_Radio.SelectedIndex = GetRadioIndex(m_Typ);
				}
				return _Radio;
			}
		}

		public TEnum m_Typ
		{
			get
			{
				return _Typ;
			}
			set
			{
				// Assigning an equal value does nothing: no event and no UpdateControls. When a
				// tap sets m_Typ, the index already matches, so SelectedIndex is not written back.
				if (!IsEqual(_Typ, value))
				{
					_Typ = value;

					int Index = GetRadioIndex(value);

					if (m_Radio.SelectedIndex != Index)
					{
						m_Radio.SelectedIndex = Index;
					}

					TypChanged?.Invoke(this, value);

					UpdateControls();
				}
			}
		}

		/**
		*	CDialogFrame_Radiobuttons
		*/
		public CDialogFrame_Radiobuttons(TEnum _InitialTyp, string _FrameTitle="") : base(_FrameTitle)
		{
			// The field is set directly, so construction neither builds the radio group nor raises
			// TypChanged.
			_Typ = _InitialTyp;
		}

		/**
		*	GetRadioIndex
		*/
		private int GetRadioIndex(TEnum Typ)
        {
			// Linear search for the first item whose value equals Typ. Returns -1 when no item
			// matches.
			for( int i = 0; i < m_Radio.ItemsSource.Count; i++)
            {
				if (IsEqual(Typ, GetType((TItem)m_Radio.ItemsSource[i])))
				{
					return i;
				}
			}

			return -1;
        }


		/**
		*	Radio_CheckedChanged
		*/
		private void Radio_CheckedChanged(object sender, int Index)
		{
			TItem CurrentItem = (TItem)m_Radio.ItemsSource[Index];

			m_Typ = GetType(CurrentItem);
		}



		/**
		*	CreateContent
		*/
		protected override View CreateContent()
        {
			return m_Radio;
		}


		/**
		*	UpdateControls
		*/
		protected virtual void UpdateControls()
        {
		}

		/**
		*	CreateMainContainer
		*/
		public override StackLayout CreateMainContainer()
		{
			StackLayout Res = base.CreateMainContainer();

			// The constructor skips UpdateControls, so it runs here once when the container is
			// built. This lets subclass controls reflect the initial m_Typ.
			UpdateControls();

			return Res;
		}

		/**
		*	GetType
		*/
		protected abstract TEnum GetType(TItem Item);

		/**
		*	IsEqual
		*/
		protected abstract bool IsEqual(TEnum e1, TEnum e2);

		/**
		*	GetData
		*/
		protected abstract List<TItem>	GetData();

		/**
		*	GetGroup
		*/
		public virtual string GetGroup(TItem item)
		{
			// Returning null from GetGroup leaves the item without a group. CreateGroup makes a
			// plain label for each group text.
			return null;
		}

		/**
		*	CreateGroup
		*/
		public virtual View CreateGroup(string strText)
		{
			return CCommon.CreateLabel(strText);
		}
	}
}
