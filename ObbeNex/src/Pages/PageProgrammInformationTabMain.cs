/*
 * Builds the program information tab and reads the embedded build date text. CBuildTime reads that
 * manifest resource once, on the first access to Current, and returns it trimmed.
 * GetFrameContentList fills the tab in display order: program info, company, two addresses,
 * communication entries, a platform frame that opens the app settings, and a notice. The program
 * info frame is given a tap count and an action that toggles the trace file setting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using ObbeNex.App;
using ObbeNex.Base;
using ObbeNex.DocView;
using PlattformSpecific.NotificationImpl;

namespace ObbeNex.Pages
{
    /// <summary>
    /// The constructor is private, so only the Lazy factory creates an instance, and that instance
    /// is used to reach this type's assembly.
    /// </summary>
    public class CBuildTime
    {
        public static string Current
        {
            get { return _Current.Value; }
        }

        private static string CreateCurrent()
        {
            CBuildTime Time = new CBuildTime();
            return Time.GetBuildTime();
        }

        /// <summary>
        /// Lazy defers the resource read until Current is first used and then caches the string;
        /// the default Lazy mode is thread-safe.
        /// </summary>
        private static Lazy<string> _Current = new Lazy<string>(CreateCurrent);

        private CBuildTime()
        {
        }

        private string GetBuildTime()
        {
            string Result = "";

            // The assembly is found from this type, so the resource must be embedded in the
            // assembly that contains CBuildTime.
            var Type = GetType().GetTypeInfo();
            var Asm = Type.Assembly;

            using (var stream = Asm.GetManifestResourceStream("ObbeNex.PlainData.BuildDate.txt"))
            {
                Result = new System.IO.StreamReader(stream).ReadToEnd();
            }

            // Trim removes surrounding whitespace such as a trailing line break in the resource
            // text.
            return Result.Trim();
        }
    }

    public class PageProgrammInformationTabMain : PageProgrammInformationTab
    {
        /// <summary>
        /// Address parts passed to the address frames below; the empty country strings are passed
        /// as they are.
        /// </summary>
        private string BesucherAdresse_Strasse = "Musterstr. 1";
        private string BesucherAdresse_Plz = "12345";
        private string BesucherAdresse_Ort = "Musterstadt";
        private string BesucherAdresse_Land = "";


        private string Firmenanschrift_Strasse = "Beispielweg 2";
        private string Firmenanschrift_Plz = "54321";
        private string Firmenanschrift_Ort = "Beispielstadt";
        private string Firmenanschrift_Land = "";

        public PageProgrammInformationTabMain(PageBaseWithProgress _Parent) : base(_Parent,
            "Information")
        {
        }

        private string GetBuildTime()
        {
            return CBuildTime.Current;
        }

        private string GetProgrammInfo()
        {
            var Result = new StringBuilder();

            Result.Append(CProgrammInformation.GetPrgName());
            Result.Append(" ");
            Result.Append(CProgrammInformation.GetPrgVersion());
            Result.Append("\n");

            Result.Append("Datum: ");
            Result.Append(GetBuildTime());
            Result.Append("\n");

            // Local current time; only its year is used.
            var bi = DateTime.Now;

            Result.Append("(C)opyright: 2017");
            if (bi.Year > 2017)
            {
                Result.Append($" - {bi.Year}");
            }

            return Result.ToString();
        }

        protected override void GetFrameContentList(List<CFrameContent> content)
        {
            // Tap count handed to the program info frame together with Action.
            var NbOfClicksForTraceFile = 2;

            // Each run flips the trace setting once: the toast reports the new state, and then
            // UseTraceFile is set to it.
            void Action()
            {
                var bNewValue = !CTraceFile.Current.UseTraceFile;

                CNotificator.DoShowToast(
                    bNewValue ? "Trace eingeschaltet" : "Trace ausgeschaltet",
                    ToastNotificatorDuration.Short);

                CTraceFile.Current.UseTraceFile = bNewValue;
            }

            content.Add(new CFrameContent_SimpleText_MitTap(m_ParentContentPage, "Programminfo",
                GetProgrammInfo(), NbOfClicksForTraceFile, Action));

            content.Add(new CFrameContent_SimpleText(m_ParentContentPage, "Firma",
                "Beispielfirma\n" +
                "Inhaberin Erika Mustermann"));

            // AddAsSimpleTextMitTap receives the content list itself rather than returning a frame
            // to add.
            CFrameContent_ActionListItem_ShowAddress.AddAsSimpleTextMitTap(m_ParentContentPage,
                content,
                "Besucheradresse",
                "",
                BesucherAdresse_Strasse,
                BesucherAdresse_Plz,
                BesucherAdresse_Ort,
                BesucherAdresse_Land);

            CFrameContent_ActionListItem_ShowAddress.AddAsSimpleTextMitTap(m_ParentContentPage,
                content,
                "Firmenanschrift",
                "",
                Firmenanschrift_Strasse,
                Firmenanschrift_Plz,
                Firmenanschrift_Ort,
                Firmenanschrift_Land);

            content.Add(new CFrameContent_ActionList(m_ParentContentPage,
                new CFrameContent_ActionListItem[]
                {
                    new CFrameContent_ActionListItem_Tel(m_ParentContentPage, "Tel",
                        "030-000 000 0 - 0"),
                    new CFrameContent_ActionListItem("Fax", "030-000 000 0 - 24", null, false),
                    new CFrameContent_ActionListItem_EMail("EMail",
                        "info@company.example"),
                    new CFrameContent_ActionListItem_Internet("Internet",
                        "www.company.example")
                },
                "Kommunikation"));

            // The frame is titled with the runtime platform name, and its single item opens the
            // app's system settings through Xamarin.Essentials AppInfo.ShowSettingsUI.
            content.Add(new CFrameContent_ActionList(m_ParentContentPage,
                new CFrameContent_ActionListItem[]
                {
                    new CFrameContent_ActionListItem(
                        "",
                        "App-Berechtigungen anzeigen",
                        Xamarin.Essentials.AppInfo.ShowSettingsUI,
                        false
                    )
                },
                Xamarin.Forms.Device.RuntimePlatform));


            content.Add(new CFrameContent_SimpleText(m_ParentContentPage, "Hinweis",
                "Dieses Programm hat nur einen eingeschränkten Funktionsumfang. Auf unserer Internetseite erhalten Sie Informationen zu unseren verfügbaren Programmen."));
        }
    }
}
