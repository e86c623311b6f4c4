/*
 * Routing effect whose platform implementation is resolved by the id passed to the base class;
 * OnTouchAction raises TouchAction for any subscribers.
 */
using Xamarin.Forms;

namespace TouchTracking
{
    public class TouchEffect : RoutingEffect
    {
        public bool Capture { set; get; }

        public event TouchActionEventHandler TouchAction;

        public TouchEffect() : base("SolleTec.TouchEffect")
        {
        }

        public virtual void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            TouchAction?.Invoke(element, args);
        }
    }
}
