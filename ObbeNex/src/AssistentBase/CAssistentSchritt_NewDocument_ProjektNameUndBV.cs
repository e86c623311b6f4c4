/*
 * New-document step that puts a required project-name input above the inherited BV label and
 * entries. Leaving runs the project-name checks first and copies the BV values only if those pass.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public class CAssistentSchritt_NewDocument_ProjektNameUndBV : CAssistentSchritt_BV
    {
        public CProjektNameDataBase m_ProjektNameData;

        public CAssistentSchritt_NewDocument_ProjektNameUndBV(CDocument _Doc, CAssistentMainPage _Parent) : base(_Parent)
        {
            // The lambda reads m_EntryBV1 each time it is called; that field is null until
            // OnFirstEnterPage, after which typed project names are mirrored into the first BV
            // entry.
            m_ProjektNameData = new CProjektNameDataBase(m_Parent, () => { return m_EntryBV1;}, _Doc);
            // Copies the project-name text as it is at construction, so the first BV entry starts
            // with the same value.
            m_BV1 = m_ProjektNameData.m_Text;
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();
            m_ProjektNameData.CreateCtrl();
        }

        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            m_ProjektNameData.AddCtrl(bIsHorizontal, Parent);
            base.AddContent(bIsHorizontal, Parent);
        }

        public async override Task<CSuccessResult> CanLeave()
        {
            var r = await m_ProjektNameData.CanLeave();
            // A failed project-name check returns before base.CanLeave, so m_BV1 and m_BV2 keep
            // their earlier values.
            if (CSuccessResult.Success(r) == false)
            {
                return r;
            }
            return await base.CanLeave();
        }

        public override View GetFocusViewOnAppearing()
        {
            // Focus goes to the project-name entry rather than the inherited first BV entry.
            return m_ProjektNameData.m_Entry;
        }
    }
}
