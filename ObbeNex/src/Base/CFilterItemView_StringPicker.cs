/*
 * Shows the chosen string on a button that opens a picker dialog over a list of values, which the
 * subclass fills once on first use. Picking an item stores its index, flags the filter as changed,
 * updates the label and asks the parent page to show its data again. SaveState and
 * ResetFromSavedState keep and restore a single index.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.Base;

public abstract class CFilterItemView_StringPicker : CFilterItemView
{
    public int m_SelectedIndex = 0;

	CStartButton m_Btn = null;

    List<string> _Values = null;

	protected abstract void AddValues(List<string> Array);

	protected List<string> m_Values
    {
        get
        {
            // The list is built only once, on first access, so AddValues runs a single time.
            if (_Values == null)
            {
                _Values = new List<string>();
                AddValues(_Values);
            }
            return _Values;
        }
    }

	public CFilterItemView_StringPicker(Pages.PageBaseWithProgress _Parent, string _Title) : base(_Parent, _Title)
	{
	}



	public override View CreateContent()
	{
		// UpdateText writes to m_Btn, so this must run before any label update.
		m_Btn = new CStartButton("", DoSelString);

		UpdateText();

		View content = m_Btn.GetMainView();
		return content;
	}

	private void OnSelectedIndexChanged(object? sender, int Index)
	{
		m_SelectedIndex = Index;
		m_bFilterChanged = true;
		OnSelectedValueChanged();

		UpdateText();
		m_ParentPageBaseWithProgress.ShowData();
	}


	void DoSelString()
	{
		CDialogStringPicker dlg = new CDialogStringPicker(m_Values, m_Title, m_SelectedIndex);

		dlg.OnSelItem += OnSelectedIndexChanged;
		m_ParentPageBaseWithProgress.ShowDialog(dlg);

	}


	void UpdateText()
	{
		// An index outside the list, such as 3 with three values, shows "..." instead.
		if ((m_SelectedIndex >= 0) && (m_SelectedIndex < m_Values.Count))
		{
			m_Btn.m_Bezeichnung = m_Values[m_SelectedIndex];
		}
		else
		{
			m_Btn.m_Bezeichnung = "...";
		}
	}


	protected virtual void OnSelectedValueChanged()
	{
	}



	int m_SavedIndex = 0;
	public override void SaveState()
	{
		m_SavedIndex = m_SelectedIndex;
	}


	public override void ResetFromSavedState()
	{
		// Unlike a pick, restoring neither flags the filter as changed nor calls ShowData.
		m_SelectedIndex = m_SavedIndex;
		OnSelectedValueChanged();
		UpdateText();
	}
}
