/*
 * Builds a vertical group of radio buttons from any list, with one button per item labelled by its
 * ToString text and numbered by its position. Checking a button unchecks the others, stores its
 * number as SelectedIndex and raises CheckedChanged with that number. Setting SelectedIndex from
 * code checks the matching button, and setting it to -1 unchecks all of them. Subclasses can place
 * header views between items by returning a group name for each item.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls.RadioButton
{
    public class MFRadioButtonGroup : StackLayout
    {
        List<CustomRadioButton> Items;
        IList _ItemsSource;
        /// <summary>
        /// -1 means that no button is selected.
        /// </summary>
        int _SelectedIndex = -1;

        public MFRadioButtonGroup():base()
        {
            Items = new List<CustomRadioButton>();
        }

        public IList ItemsSource
        {
            get { return _ItemsSource; }
            set
            {
                _ItemsSource = value;
                OnItemsSourceChanged();
            }
        }

        public event EventHandler<int> CheckedChanged;
        public int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }
            set
            {
                int old = _SelectedIndex;
                _SelectedIndex = value;
                OnSelectedIndexChanged(old, value);
            }
        }

        /// <summary>
        /// Reacts only when a button becomes checked. Buttons are matched by m_ID, which is the
        /// item's position in ItemsSource.
        /// </summary>
        void OnCheckedChanged(object sender, bool checkedValue)
        {
            if (!checkedValue) return;
            CustomRadioButton btn = sender as CustomRadioButton;
            if (btn == null) return;
            foreach (var i in Items)
            {
                if (btn.m_ID != i.m_ID)
                {
                    i.Checked = false;
                    continue;
                }
                SelectedIndex = btn.m_ID;
                // Raised with the clicked button as sender and its position as the value.
                if (CheckedChanged != null) CheckedChanged(sender, i.m_ID);
            }
        }

        void OnSelectedIndexChanged(int oldvalue, int newvalue)
        {
            if (newvalue == -1)
            {
                foreach (CustomRadioButton i in Items)
                {
                    i.Checked = false;
                }
                return;
            }
            // Example: setting 2 checks the button built from the third item. A value with no
            // matching button changes nothing.
            var items = from button in Items
                        where button.m_ID == SelectedIndex
                        select button;

            foreach (CustomRadioButton i in items)
            {
                i.Checked = true;
            }
        }

        /// <summary>
        /// Returning null or an empty name puts no header before the item.
        /// </summary>
        protected virtual string GetGroup(Object item)
        {
            return null;
        }


        protected virtual View CreateGroup(string strText)
        {
            return null;
        }

        /// <summary>
        /// Detaches the old buttons before clearing so that they no longer drive this group.
        /// </summary>
        void OnItemsSourceChanged()
        {
            foreach (CustomRadioButton btn in Items)
            {
                btn.CheckedChanged -= OnCheckedChanged;
            }
            Children.Clear();
            Items.Clear();

            string LastGroup = null;

            if (ItemsSource != null)
            {
                int intIndex = 0;
                foreach (var i in ItemsSource)
                {
                    CustomRadioButton rb = new CustomRadioButton
                    {
                        Text = i.ToString(),
                        m_ID = intIndex++
                    };
                    rb.CheckedChanged += OnCheckedChanged;

                    string strGroup = GetGroup(i);
                    if (!string.IsNullOrEmpty(strGroup))
                    {
                        // A header is added only when the group name differs from the last
                        // non-empty one. Example: groups A, A, B, A give the headers A, B, A.
                        // Groups A, none, A give a single A header, because empty names leave
                        // LastGroup unchanged.
                        if (string.IsNullOrEmpty(LastGroup) || !LastGroup.Equals(strGroup))
                        {
                            var lbl = CreateGroup(strGroup);
                            if (lbl != null) Children.Add(lbl);
                            LastGroup = strGroup;
                        }

                    }

                    Items.Add(rb);
                    Children.Add(rb);
                }
            }

        }
    }
}
