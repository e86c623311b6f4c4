/*
 * Holds the names shared with other apps for a customer lookup by phone number, and carries a
 * phone number between app starts inside an Intent. CKundensucheMitTelNrBase supplies the content
 * provider authority, the column names and a content URI built from the authority. The start-data
 * class writes a marker extra and the number into an Intent with SaveTo, and GehoertZu recognizes
 * such an Intent by that marker and reads the number back. BehandleStart does nothing yet.
 */
using System;

using Android.Net;
using ObbeNex;
using ObbeNex.Base;
using Android.Content;
using PlattformSpecific.Android.Widgets;
using ObbeNex.Pages;


namespace PlattformSpecific.Android.IPC
{
    public static class CKundensucheMitTelNrBase
    {
        public const string StarteKundeMitTelNr = "de.belnera.MFMobil.StarteKundeMitTelNr";

        public const String AUTHORITY = "de.belnera.MFMobil.Kundensuche";
        public const string Column_Fehlermeldung = "_error";
        public const string Column_KundenNamen = "_kndnamen";

        //--------EXBase--------------
        public static string GetContentUri()
        {
            // The URI ends in a slash, so a path segment can be appended directly.
            return "content://" + AUTHORITY + "/";
        }
    }

    //Klasse für das Starten der applikation mit Daten für StarteKundeMitTelNr
    //-----------Klasse in der Android-Base-Klasse-------------
    public class CStartApplicationWithData_StarteKundeMitTelNrBase : CStartApplicationWithData_BaseAndroid
    {
        private const String MainFlag = "MFStarteKundeMitTelNr";
        private const String EXTRA_MAINFLAG = "MFStarteKundeMitTelNr_MAINFLAG";

        private const String EXTRA_TELNR = "TelNr";

        public String m_TelNr = "";

        //-----------------------------------------------------------------------

        public override void BehandleStart(ObbeNex.Pages.PageBaseWithProgress pg)
        {
            //Hier läuft noch nichts ab
        }


        //-----------------------------------------------------------------------
        public override bool GehoertZu(Intent intent)
        {
            // GetStringExtra gives null when the extra is missing, and null never equals MainFlag,
            // so foreign Intents are rejected and m_TelNr stays unchanged.
            var flag = intent.GetStringExtra(EXTRA_MAINFLAG);         //ist der extra Inhalt dem MainFlag gleich? 
            if (!MainFlag.Equals(flag))
                return false;

            // This can be null if the sender put no number.
            m_TelNr = intent.GetStringExtra(EXTRA_TELNR);

            return true;
        }

        //-----------------------------------------------------------------------------
        public void SaveTo(Intent intent)
        {
            // The marker and the number use the same keys that GehoertZu reads.
            intent.PutExtra(EXTRA_MAINFLAG, MainFlag);
            intent.PutExtra(EXTRA_TELNR, m_TelNr);
        }


    }
}
