// Stand-in for Xamarin.Forms.Platform.Android (which needs Mono.Android): Forms.Init setting Xamarin.Forms up headless,
// [ExportRenderer], FormsAppCompatActivity (LoadApplication; the activity lifecycle drives the app's Start/Sleep/Resume
// and the pages' Appearing), the renderers PlattformSpecific.Android derives from (EntryRenderer, EditorRenderer on a FormsEditText),
// ElementChangedEventArgs, Color.ToAndroid(), PlatformEffect and Platform (renderer lookup through the Registrar;
// views with effects and no exported renderer get a DefaultRenderer, so their platform effects attach),
// Context.FromPixels.
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }
        public static Context Context { get; private set; }

        /// <summary>
        /// Sets Xamarin.Forms up on the calling thread, which becomes the main thread: platform services (main-thread
        /// queue, timers, named and native sizes, RuntimePlatform "Android"), Device.Info, idiom Phone,
        /// ISystemResourcesProvider and IDeserializer (Application.Properties in the data folder), renderers and
        /// effects of all loaded assemblies, and the dialog collection (AndroidHostRuntime.OpenDialogs).
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            AndroidHostRuntime.EnterMainThread();
            Context = activity;
            Device.PlatformServices = new HostPlatformServices();
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(Array.Empty<string>());
            DependencyService.Register<ISystemResourcesProvider, HostSystemResourcesProvider>();
            DependencyService.Register<IDeserializer, HostDeserializer>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            AndroidHostRuntime.SubscribeDialogs();
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application m_Application;
        bool m_AppStarted;

        /// <summary>Makes the app current and shows its MainPage (AndroidHostRuntime.Application / CurrentPage).</summary>
        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init (Activity, Bundle) before LoadApplication.");
            m_Application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            AndroidHostRuntime.Application = application;
            AndroidHostRuntime.CurrentActivity = this;
            AndroidHostRuntime.Refresh();
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (m_Application == null)
                return;
            if (!m_AppStarted)
                m_Application.SendStart();
            else
                m_Application.SendResume();
            m_AppStarted = true;
        }

        protected override void OnResume() { base.OnResume(); AndroidHostRuntime.Refresh(); }
        protected override void OnPause() { base.OnPause(); AndroidHostRuntime.Refresh(); }
        protected override void OnStop() { base.OnStop(); m_Application?.SendSleep(); }

        /// <summary>Back: the top page (modal or MainPage) handles it; otherwise the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var app = m_Application;
            if (app?.MainPage == null)
            {
                base.OnBackPressed();
                return;
            }
            var modals = app.MainPage.Navigation.ModalStack;
            var top = modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
            if (!top.SendBackButtonPressed())
                base.OnBackPressed();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);
    }

    /// <summary>Native view of a Xamarin.Forms view; attached by the host when the view is shown (Platform).</summary>
    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.ViewGroup, IVisualElementRenderer, IEffectControlProvider
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TView)element;
            Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
            ((IElementController)Element).EffectControlProvider = this;
        }

        public event EventHandler<ElementChangedEventArgs<TView>> ElementChanged;
        public event EventHandler<PropertyChangedEventArgs> ElementPropertyChanged;

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) => ElementChanged?.Invoke(this, e);
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) => ElementPropertyChanged?.Invoke(this, e);
        protected void SetNativeControl(TNativeView control) => Control = control;

        /// <summary>As a ViewGroup: the native control (child) gets the touch first, then the renderer itself.</summary>
        public override bool DispatchTouchEvent(global::Android.Views.MotionEvent e)
            => (Control != null && Control.DispatchTouchEvent(e)) || base.DispatchTouchEvent(e);

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect pe)
            {
                pe.SetContainer(this);
                pe.SetControl(Control);
            }
        }
    }

    /// <summary>Renderer of a view without an exported renderer (layouts, canvases): no native control of its own.</summary>
    public class DefaultRenderer : ViewRenderer<View, global::Android.Views.View>
    {
        public DefaultRenderer(Context context) : base(context) { }
    }

    public static class ContextExtensions
    {
        public static double FromPixels(this Context self, double pixels) => pixels / Device.Info.ScalingFactor;
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    /// <summary>Shared part of Entry and Editor: a FormsEditText whose text follows the element's Text.</summary>
    public abstract class TextInputRenderer<TView> : ViewRenderer<TView, FormsEditText> where TView : InputView
    {
        protected TextInputRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new FormsEditText(Context));
            if (e.NewElement != null)
                Control.Text = e.NewElement.Text;
            base.OnElementChanged(e);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == InputView.TextProperty.PropertyName && Control != null && Control.Text != (Element.Text ?? ""))
                Control.Text = Element.Text;
            base.OnElementPropertyChanged(sender, e);
        }
    }

    public class EntryRenderer : TextInputRenderer<Entry>
    {
        public EntryRenderer(Context context) : base(context) { }
    }

    public class EditorRenderer : TextInputRenderer<Editor>
    {
        public EditorRenderer(Context context) : base(context) { }
    }

    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View>
    {
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            int c(double v) => (int)Math.Round(255 * Math.Clamp(v, 0, 1));
            return new global::Android.Graphics.Color(c(self.R), c(self.G), c(self.B), c(self.A));
        }
    }

    /// <summary>Renderers of views: a view whose type (or base type) has an [ExportRenderer] gets one when shown.</summary>
    public static class Platform
    {
        public static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        public static IVisualElementRenderer GetRenderer(VisualElement bindable) => (IVisualElementRenderer)bindable.GetValue(RendererProperty);
        public static void SetRenderer(VisualElement bindable, IVisualElementRenderer value) => bindable.SetValue(RendererProperty, value);

        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
            renderer?.SetElement(element);
            return renderer;
        }

        internal static void AttachRenderer(VisualElement element)
        {
            if (GetRenderer(element) != null)
                return;
            var context = Forms.Context ?? global::Android.App.Application.Context;
            if (Registrar.Registered.GetHandlerType(element.GetType()) != null)
                SetRenderer(element, CreateRendererWithContext(element, context));
            else if (element is View view && view.Effects.Count > 0)
            {
                var renderer = new DefaultRenderer(context);
                renderer.SetElement(view);
                SetRenderer(element, renderer);
            }
        }
    }
}
