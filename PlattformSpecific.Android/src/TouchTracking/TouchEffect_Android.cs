/*
 * Forwards touches on the native Android view to the Forms TouchEffect attached to the same
 * element. OnAttached finds the native view and that effect and subscribes to Touch; OnTouch maps
 * each masked motion action to a touch action type; Melde converts the pointer position from
 * pixels to device-independent units and calls OnTouchAction. Fingers are identified by pointer
 * id, not by index, because the index of a finger can change when another finger lifts.
 */
using System;
using System.Linq;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("SolleTec")]
[assembly: ExportEffect(typeof(PlattformSpecific.Android.TouchTracking.TouchEffect_Android), "TouchEffect")]
namespace PlattformSpecific.Android.TouchTracking
{
    /// <summary>
    /// Plattform-Effekt zu TouchTracking.TouchEffect ("SolleTec.TouchEffect"): gibt die Berührungen der
    /// Android-View (Pixel) als geräteunabhängige Einheiten relativ zum Element an OnTouchAction weiter.
    /// </summary>
    public class TouchEffect_Android : PlatformEffect
    {
        global::Android.Views.View m_View;
        global::TouchTracking.TouchEffect m_FormsEffect;

        protected override void OnAttached()
        {
            // Control is the native control of views that have one; layouts have none, so the
            // container is used instead.
            m_View = Control ?? Container;
            m_FormsEffect = (global::TouchTracking.TouchEffect)Element.Effects.FirstOrDefault(e => e is global::TouchTracking.TouchEffect);
            // Without a native view or a matching Forms effect no handler is attached, so Melde is
            // never reached with these fields null.
            if (m_View != null && m_FormsEffect != null)
                m_View.Touch += OnTouch;
        }

        protected override void OnDetached()
        {
            if (m_View != null)
                m_View.Touch -= OnTouch;
            m_View = null;
        }

        void OnTouch(object sender, global::Android.Views.View.TouchEventArgs args)
        {
            var motionEvent = args.Event;
            // ActionIndex names the finger that went down or up; it is used only for the Down and
            // Up cases.
            int pointerIndex = motionEvent.ActionIndex;
            switch (motionEvent.ActionMasked)
            {
                case MotionEventActions.Down:
                case MotionEventActions.PointerDown:
                    Melde(motionEvent, pointerIndex, global::TouchTracking.TouchActionType.Pressed, true);
                    break;
                case MotionEventActions.Move:
                    // Ein Move-Ereignis trägt alle Finger.
                    for (int i = 0; i < motionEvent.PointerCount; i++)
                        Melde(motionEvent, i, global::TouchTracking.TouchActionType.Moved, true);
                    break;
                // Released passes isInContact false, since the finger has left the screen.
                case MotionEventActions.Up:
                case MotionEventActions.PointerUp:
                    Melde(motionEvent, pointerIndex, global::TouchTracking.TouchActionType.Released, false);
                    break;
                // Cancel ends the gesture, so every finger still tracked is reported as cancelled.
                case MotionEventActions.Cancel:
                    for (int i = 0; i < motionEvent.PointerCount; i++)
                        Melde(motionEvent, i, global::TouchTracking.TouchActionType.Cancelled, false);
                    break;
            }
        }

        void Melde(MotionEvent motionEvent, int pointerIndex, global::TouchTracking.TouchActionType type, bool isInContact)
        {
            var context = m_View.Context;
            // FromPixels divides by the screen density, e.g. 300 px at density 2 gives 150 units.
            var point = new Point(context.FromPixels(motionEvent.GetX(pointerIndex)), context.FromPixels(motionEvent.GetY(pointerIndex)));
            m_FormsEffect.OnTouchAction(Element, new global::TouchTracking.TouchActionEventArgs(motionEvent.GetPointerId(pointerIndex), type, point, isInContact));
        }
    }
}
