/*
 * Required project-name input. Every edit is mirrored into an entry supplied by a delegate.
 * Leaving checks that the name is non-empty and a valid file name, then asks before overwriting
 * when a project file with that name already exists.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public class CProjektNameDataBase : CAssistentSchrittStringInput
    {
        public delegate Entry T_GetOtherEntry();
        CDocument m_Doc;
        T_GetOtherEntry m_GetOtherEntry;

        public CProjektNameDataBase(CAssistentMainPage _Parent, T_GetOtherEntry _GetOtherEntry, CDocument _Doc) : base(_Parent, "Projektname")
        {
            // Makes the inherited empty check reject a missing name.
            m_bAllowEmptyInput = false;
            this.m_Doc = _Doc;
            this.m_GetOtherEntry = _GetOtherEntry;
        }

        protected override void OnChangedEntry(string NewTextValue)
        {
            base.OnChangedEntry(NewTextValue);

            if (this.m_GetOtherEntry != null)
            {
                // The delegate is queried on each change because the other entry may not exist yet
                // and then is null.
                Entry other = this.m_GetOtherEntry();
                if (other != null)
                {
                    other.Text = NewTextValue;
                }
            }
        }

        public override async Task<CSuccessResult> CanLeave()
        {
            var r = await base.CanLeave();
            if (CSuccessResult.Success(r) == false)
            {
                return r;
            }

            string Name = m_Text;
            // The name may be rewritten by the check; on failure the rewritten text goes back into
            // the entry.
            r = CFileHelper.IsCorrectFileName(ref Name);
            if (CSuccessResult.Success(r) == false)
            {
                m_Entry.Text = Name;
                return r;
            }

            // The file checked is the name plus the document's project-file extension, the same
            // name the new-document assistant saves under.
            if (m_Doc.FileExists(Name + "." + m_Doc.GetProjektFilesExtension()))
            {
                if (!await m_Parent.DisplayAlert("Achtung", "Der Dateiname existiert bereits.\nÜberschreiben?", "Ja", "Nein"))
                {
                    // Declining returns an error with an empty message, keeping the user on the
                    // step; accepting falls through to OK.
                    return CSuccessResult.Fehler("");
                }
            }

            return CSuccessResult.OK();
        }

    }
}
