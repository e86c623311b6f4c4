/*
 * Loads master data from an XML resource embedded in the subclass's assembly. LadeStammdaten opens
 * the name returned by GetResourceName, and OpenStreamForRead resolves it as a manifest resource.
 * ReadAttributes turns the Datenstand attribute into the display string kept in m_Datenstand.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public abstract class CStammdatenBase : XmlLoadAndSave, IStammdatenBase
    {
        public String m_Datenstand = "";

        public abstract string GetResourceName();

        public CStammdatenBase() : base("STD")
        {
        }


        protected override void WriteAttributes(XElement Root)
        {
            // Die Version nicht hier schreiben, da Attributwert "version" auf Wert gesetzt wird, die die Tags z.B. GROUP beschreiben
            base.WriteAttributes(Root);
            Root.Add(new XAttribute("Datenstand", m_Datenstand));
        }
        protected override CSuccessResult ReadAttributes(XElement Root)
        {
            CSuccessResult R;
            R = base.ReadAttributes(Root);
            if (!CSuccessResult.Success(R))
                return R;
            string _Datenstand;
            R = ReadAttribute_String(Root, "Datenstand", out _Datenstand);
            if (!CSuccessResult.Success(R))
                return R;
            // Only the length is checked: a 12-character value shaped YYYYMMDDhhmm becomes
            // "DD.MM.YYYY hh:mm", and any other length returns an error.
            if (_Datenstand.Length != 12)
                return CSuccessResult.Fehler($"Attribut Datenstand={_Datenstand} fehlerhaft");
            m_Datenstand = String.Format("{2}.{1}.{0} {3}:{4}", _Datenstand.Substring(0, 4), _Datenstand.Substring(4, 2), _Datenstand.Substring(6, 2), _Datenstand.Substring(8, 2), _Datenstand.Substring(10, 2));

            return CSuccessResult.OK();
        }

        public override Stream OpenStreamForRead(string _Filename)
        {
            // Uses the runtime type's assembly, so the resource must live in the subclass's
            // assembly; GetManifestResourceStream returns null for an unknown name.
            Assembly assembly = GetType().GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream(_Filename);
            return stream;
        }

        public Task<CSuccessResult> LadeStammdaten()
        {
            return OnOpenDocument(GetResourceName());
        }

        public String GetDatenstand()
        {
            return m_Datenstand;
        }
    }
}
