/*
 * Packs the request code, result code and returned Intent of one activity result for handlers of
 * AndroidMainActivity.ActivityResult; all three are read-only and set once.
 */
using System;
using Android.Content;

namespace PlattformSpecific.Android.Base
{
    /// <summary>
    /// Ergebnis einer mit StartActivityForResult gestarteten Activity (z.B. Spracherkennung).
    /// </summary>
    public class ActivityResultEventArgs : EventArgs
    {
        public ActivityResultEventArgs(int requestCode, global::Android.App.Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        /// <summary>
        /// Lets a handler pick out its own request, since every result of the activity raises the
        /// same event.
        /// </summary>
        public int RequestCode { get; }
        public global::Android.App.Result ResultCode { get; }
        public Intent Data { get; }
    }
}
