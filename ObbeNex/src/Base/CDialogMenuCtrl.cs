/*
 * Turns the base dialog into a menu dialog with no OK button. After menu items are added,
 * PostAddMenuItems collapses each run of adjacent plain text labels down to its last label.
 */
using ObbeNex.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    //*************************************************************************
    /// <summary>Dialog für das Menü</summary>
    //*************************************************************************
    public class CDialogMenuCtrl : CDialogBaseCtrl
    {
        //=====================================================================
        public CDialogMenuCtrl(string _Title = "Menü") : base(_Title, true)
        {
        }

        //=====================================================================
        /// <summary>Erkennung, ob Label ein Label mit Text ist</summary>
        private static bool IstEchtesTextLabel(View vw)
        {
            // LabelButton children never count as text labels, so they are never removed and they
            // split a run of labels.
            if (vw is LabelButton)
            {
                return false;
            }
            return (vw is Label);
        }

        //=====================================================================
        /// <summary>Nachher</summary>
        //=====================================================================
        public void PostAddMenuItems()
        {
            // Starting at the second-to-last child keeps i + 1 in range, and walking backwards
            // keeps the indexes still to be visited valid after RemoveAt.
            for (int i = m_ContentStackLayout.Children.Count - 2; i >= 0; i--)
            {
                View vw = m_ContentStackLayout.Children[i];
                View vwNext = m_ContentStackLayout.Children[i + 1];

                if (IstEchtesTextLabel(vw) && IstEchtesTextLabel(vwNext))
                {
                    // For example, with labels [A, B, C], i=1 removes B, then i=0 compares A with
                    // C and removes A, leaving [C].
                    m_ContentStackLayout.Children.RemoveAt(i);
                }
            }
        }

        //=====================================================================
        public override bool HasOKButton() { return false; }

    }

}
