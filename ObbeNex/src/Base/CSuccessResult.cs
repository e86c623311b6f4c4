/*
 * Carries an operation's outcome as a success flag, an error text and an optional success text.
 * Static factories cover the common cases, and helpers turn a result into a Xamarin.Forms alert or
 * a short toast; these helpers accept null and treat it as failure.
 */
using System;
using System.Threading.Tasks;
using PlattformSpecific.NotificationImpl;
using Xamarin.Forms;

namespace ObbeNex.Base
{
	public class CSuccessResult
    {
        public bool bSuccess;
        public string Fehlermeldung;
        public string SuccessMeldung;

        public CSuccessResult(bool _bSuccess, string _Fehlermeldung, string _SuccessMeldung)
        {
            bSuccess = _bSuccess;
            Fehlermeldung = _Fehlermeldung;
            SuccessMeldung = _SuccessMeldung;
        }

        public static bool Success(CSuccessResult Result) { return Result != null && Result.bSuccess; }
        public static string GetFehlermeldung(CSuccessResult Result)
        {
            // Null gives "<kein Ergebnis>", success gives a fixed text, and a failure with an
            // empty error text gets "<unbekannter Fehler>".
            string Res;
            if (Result!=null)
            {
                if (Result.bSuccess)
                {
                    Res = "erfolgreich";
                }
                else
                {
                    Res = Result.Fehlermeldung;
                    if (string.IsNullOrEmpty(Res))
                    {
                        Res = "<unbekannter Fehler>";
                    }
                }
            }
            else
            {
                Res = "<kein Ergebnis>";
            }
            return Res;
        }

        public static async Task ShowFehlermeldung(CSuccessResult Result, Page page)
        {
            string Res = GetFehlermeldung(Result);
            await page.DisplayAlert("Achtung", Res, "OK");
        }

        public static CSuccessResult ToDo(string Zusatz = "" )
        {
            return new CSuccessResult(false, "ToDo " + Zusatz, null);
        }

        /// <summary>
        /// Success uses an empty error text, so GetFehlermeldung never reads it for such results.
        /// </summary>
        public static CSuccessResult OK(string _SuccessMeldung=null)
        {
            return new CSuccessResult(true, "", _SuccessMeldung);
        }

        public static CSuccessResult Fehler(string Text)
        {
            return new CSuccessResult(false, Text, null);
        }

        /// <summary>
        /// string.Format throws a FormatException when the placeholders don't match the arguments.
        /// </summary>
        public static CSuccessResult Fehler(string format, params object[] args)
        {
            return Fehler(string.Format(format, args));
        }

        public static CSuccessResult Fehler(string Text, Exception e)
        {
            // The exception's message is added on its own line after the caller's text.
            return Fehler(Text + "\n" + e.Message);
        }

        /// <summary>
        /// A toast appears only for a successful result that has a non-empty success text;
        /// otherwise nothing is shown.
        /// </summary>
        public static void ShowSuccessToast(CSuccessResult result)
        {
            if (!Success(result))
            {
                return;
            }
            if (string.IsNullOrEmpty(result.SuccessMeldung))
            {
                return;
            }
            CNotificator.DoShowToast(result.SuccessMeldung, ToastNotificatorDuration.Short);
        }
    }
    
}
