/*
 * Tests the Android widget list provider and the main activity on a host runtime. CTestProvider
 * supplies rows, the access flag and data-state info through its overrides. Zeilen rebuilds the
 * data set and collects every RemoteViews row, and IstFett checks a row's text for a bold-italic
 * span. The widget tests expect a single bold notice without access. With access they expect a
 * bold "Stand:" header before the item rows. The activity test routes an activity result back as
 * an event and sends touches through TouchEffect.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using ObbeNex.Base;
using PlattformSpecific.Android.Base;
using PlattformSpecific.Android.Widgets;
using TouchTracking;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AndroidResource = PlattformSpecific.Android.Resource;

namespace VelviRex.Tests
{
    public class PlattformSpecificAndroidTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Forms is initialised with the application
        /// context and a null bundle before each test runs.
        /// </summary>
        public PlattformSpecificAndroidTests() { Forms.Init(global::Android.App.Application.Context, null); }

        class CTestInfo : CInfoUeberDatenstandBase { }

        /// <summary>
        /// Public fields let a test change access, data info and lines between two calls of Zeilen,
        /// and each call rebuilds the rows from their current values.
        /// </summary>
        class CTestProvider : WidgetListViewProvider
        {
            public bool m_bRecht;
            public CDatenstandInfo m_Info;
            public List<string> m_Zeilen = new List<string>();
            public CTestProvider() : base(global::Android.App.Application.Context, 1) { }
            protected override void AddWidgetListViewItemArray(List<WidgetListViewItem> NewItemList)
            {
                // Each line becomes one item whose reference data is "ref:" plus the line, which
                // the first test reads back from the fill-in intent.
                foreach (var z in m_Zeilen)
                    NewItemList.Add(new WidgetListViewItem(new CWidgetData(z, "ref:" + z, false)));
            }
            protected override bool HabeZugangsErlaubnis() => m_bRecht;
            protected override CDatenstandInfo GetDatenstandInfo() => m_Info;
        }

        /// <summary>
        /// Count and GetViewAt are read only after OnDataSetChanged, so the rows follow any fields
        /// set since the previous call.
        /// </summary>
        static List<RemoteViews> Zeilen(CTestProvider p)
        {
            p.OnDataSetChanged();
            var rows = new List<RemoteViews>();
            for (int i = 0; i < p.Count; i++)
                rows.Add(p.GetViewAt(i));
            return rows;
        }

        /// <summary>
        /// Casts the value stored as "Text" on text1 to SpannableString and looks for a StyleSpan
        /// with exactly BoldItalic, so a plain Bold span would not count.
        /// </summary>
        static bool IstFett(RemoteViews row)
            => ((SpannableString)row.Get(AndroidResource.Id.text1, "Text")).Spans.Any(s => s.What is StyleSpan st && st.Style == global::Android.Graphics.TypefaceStyle.BoldItalic);

        [Fact]
        public void WidgetListe_OhneRecht_NurHinweis_MitRecht_StandUndZeilen()
        {
            using (new TempDataFolder())
            {
                var p = new CTestProvider { m_Zeilen = { "Zeile A" } };
                var rows = Zeilen(p);
                Assert.Single(rows);
                Assert.Equal("keine Zugangserlaubnis", rows[0].GetText(AndroidResource.Id.text1));
                Assert.True(IstFett(rows[0]));

                p.m_bRecht = true;
                // The info's last successful timestamp drives the header, shown as day.month.year
                // hours:minutes with two-digit fields.
                p.m_Info = new CDatenstandInfo("Daten", new CTestInfo(), "K", () => true);
                p.m_Info.m_LastSuccessfulTryZeitstempel.m_DateTime = new System.DateTime(2026, 3, 5, 14, 7, 0);
                rows = Zeilen(p);
                Assert.Equal(new[] { "Stand: 05.03.2026 14:07", "Zeile A" }, rows.ConvertAll(r => r.GetText(AndroidResource.Id.text1)));
                Assert.True(IstFett(rows[0]));
                Assert.False(IstFett(rows[1]));
                // Only the item row's fill-in intent is checked; it carries the reference data and
                // the provider's class name under the provider's extra keys.
                var fillIn = (Intent)rows[1].Get(AndroidResource.Id.text1, "FillInIntent");
                Assert.Equal("ref:Zeile A", fillIn.GetStringExtra(WidgetListViewProvider.EXTRA_ITEM_REFDATA));
                Assert.Equal(nameof(CTestProvider), fillIn.GetStringExtra(WidgetListViewProvider.EXTRA_ITEMPROVIDER_TYPE));
            }
        }

        [Fact]
        public void WidgetListe_ZeilenUeber100Zeichen_Auf95PlusPunkte()
        {
            using (new TempDataFolder())
            {
                // The cut lies between 100 and 101 characters: a 100-character line stays whole,
                // while a 101-character line keeps its first 95 characters plus three dots, 98 in
                // all.
                var p = new CTestProvider { m_bRecht = true, m_Zeilen = { new string('a', 100), new string('b', 101) } };
                var rows = Zeilen(p);
                Assert.Equal(new string('a', 100), rows[0].GetText(AndroidResource.Id.text1));
                Assert.Equal(new string('b', 95) + "...", rows[1].GetText(AndroidResource.Id.text1));
            }
        }

        /// <summary>
        /// OnCreate runs the base first, then Forms.Init with this activity, then LoadApplication,
        /// so m_App must be set before the host creates the activity.
        /// </summary>
        class CTestActivity : AndroidMainActivity
        {
            public Xamarin.Forms.Application m_App;
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Forms.Init(this, savedInstanceState);
                LoadApplication(m_App);
            }
        }

        [Fact]
        public void MainActivity_ActivityResult_UndTouchEffekt()
        {
            using (new TempDataFolder())
            {
                var effekt = new TouchEffect();
                var meldungen = new List<string>();
                effekt.TouchAction += (s, a) => meldungen.Add(a.Id + " " + a.Type + " " + a.Location + " " + a.IsInContact);
                var box = new BoxView();
                var act = new CTestActivity { m_App = new Xamarin.Forms.Application { MainPage = new ContentPage { Content = box } } };
                act.PerformResume();
                try
                {
                    // Die Aktivität meldet das Ergebnis einer anderen Aktivität als Ereignis weiter.
                    ActivityResultEventArgs erg = null;
                    act.ActivityResult += (s, e) => erg = e;
                    // Request code 7 links both sides: the host's pending request is found by it
                    // and answered with Ok and extra k = v, which the handler captures.
                    act.StartActivityForResult(new Intent("x.TEST"), 7);
                    AndroidHostRuntime.AnswerActivityRequest(AndroidHostRuntime.ActivityRequests.Find(r => r.RequestCode == 7), Result.Ok, new Intent().PutExtra("k", "v"));
                    Assert.Equal((7, Result.Ok, "v"), (erg.RequestCode, erg.ResultCode, erg.Data.GetStringExtra("k")));
                    Assert.Same(act, PlattformSpecific.Android.CGlobalContextVerwaltung_Android.GetLastActivityType<AndroidMainActivity>());

                    // Der Plattform-Effekt (erst nach dem Hinzufügen angezeigt) meldet Berührungen in Einheiten relativ zur View.
                    box.Effects.Add(effekt);
                    AndroidHostRuntime.Refresh();
                    // Only the Down touch asserts a handled result. The messages expect id 0 and
                    // positions as passed in, with contact true until the Up touch reports false.
                    Assert.True(AndroidHostRuntime.Touch(box, MotionEventActions.Down, new Point(10, 20)));
                    AndroidHostRuntime.Touch(box, MotionEventActions.Move, new Point(30, 20));
                    AndroidHostRuntime.Touch(box, MotionEventActions.Up, new Point(30, 25));
                    Assert.Equal(new[] { "0 Pressed {X=10 Y=20} True", "0 Moved {X=30 Y=20} True", "0 Released {X=30 Y=25} False" }, meldungen);
                }
                finally
                {
                    act.PerformDestroy();
                }
            }
        }
    }
}
