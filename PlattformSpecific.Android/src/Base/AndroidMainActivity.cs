using System;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace PlattformSpecific.Android.Base
{
    /// <summary>
    /// Basis der Haupt-Activity der App: meldet sich als Context an und gibt OnActivityResult
    /// als Ereignis ActivityResult weiter (z.B. an die Spracherkennung).
    /// </summary>
    public class AndroidMainActivity : FormsAppCompatActivity
    {
        public event EventHandler<ActivityResultEventArgs> ActivityResult;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            CGlobalContextVerwaltung_Android.AddContext(this);
        }

        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            ActivityResult?.Invoke(this, new ActivityResultEventArgs(requestCode, resultCode, data));
        }
    }
}
