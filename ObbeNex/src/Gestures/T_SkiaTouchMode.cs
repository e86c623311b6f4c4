using System.Windows;
using Xamarin.Forms;

namespace ObbeNex.Gestures
{
    /// <summary>
    /// Mode of operation for the touch manager.
    /// </summary>
    public enum T_SkiaTouchMode
    {
        None = 0,
        Select, // Select a single SKObject
        Move, // Move one/all SKObjects
        PinchPan, // Scale / Pan / Rotate the screen
        Rotate, // Rotate one/all SKObjects
        /// <summary>
        /// After everything is cancelled, further fingers are ignored until the gesture ends.
        /// </summary>
        AllCancelled, //the following fingers shall be ignored
    }
}
