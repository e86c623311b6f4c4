/*
 * Tracks one touch point of a gesture by its ID, start location and current location, and derives
 * its displacement from them. With a second touch it computes the values for a two-finger gesture:
 * pan from this touch's movement, zoom from the change in distance between the fingers, and a
 * signed rotation angle in degrees using the CRotateHelperBase helpers.
 */
using ObbeNex.Controls;
using System;
namespace ObbeNex.Gestures
{
    public class CSkiaTouchInformation
    {
        internal long m_ID;
        public Xamarin.Forms.Point m_StartLocation;
        public Xamarin.Forms.Point m_CurrentLocation;
        public double m_DX { get { return m_CurrentLocation.X - m_StartLocation.X; } }
        public double m_DY { get { return m_CurrentLocation.Y - m_StartLocation.Y; } }
        public double m_Dist { get { return Math.Sqrt(m_DX * m_DX + m_DY * m_DY); } }
        internal bool m_bFingerDown = true;

        internal CSkiaTouchInformation(long _ID, Xamarin.Forms.Point  _StartLocation)
        {
            m_ID = _ID;
            // Start and current location begin equal, so m_DX, m_DY and m_Dist are 0 until the
            // current location moves.
            m_StartLocation.X = m_CurrentLocation.X = _StartLocation.X;
            m_StartLocation.Y = m_CurrentLocation.Y = _StartLocation.Y;
        }
        internal void CalcPinchPan(CSkiaTouchInformation Second, out double dx, out double dy, out double zoom)
        {
            dx = this.m_DX;
            dy = this.m_DY;

            // Abstand der beiden Startpunkte
            double dx_start = Second.m_StartLocation.X - this.m_StartLocation.X;
            double dy_start = Second.m_StartLocation.Y - this.m_StartLocation.Y;
            double Abstand_Start = Math.Sqrt(dx_start * dx_start + dy_start * dy_start);

            // Abstand der beiden aktullen Punkte
            double dx_Neu = Second.m_CurrentLocation.X - this.m_CurrentLocation.X;
            double dy_Neu = Second.m_CurrentLocation.Y - this.m_CurrentLocation.Y;
            double Abstand_Neu = Math.Sqrt(dx_Neu * dx_Neu + dy_Neu * dy_Neu);

            // Zoom is the ratio of current to starting finger distance; e.g. 100 apart at start
            // and 150 now gives 1.5. If either distance is 0.001 or less, zoom stays 1.
            if ((Abstand_Neu > 0.001) && (Abstand_Start > 0.001))
            {
                zoom = Abstand_Neu / Abstand_Start;
            }
            else
            {
                zoom = 1;
            }
        }
        internal double CalcRotate(CSkiaTouchInformation Second)
        {
            // Angle at this touch's start point from the second touch's start to its current
            // position, signed by turning direction.
            return CRotateHelperBase.GetWinkelGradian(m_StartLocation, Second.m_StartLocation, Second.m_CurrentLocation);
        }

        internal double GetMinForRotate(CSkiaTouchInformation Second, double Length) 
        {
            double a, b, gamma;
            b = CRotateHelperBase.GetLaenge(this.m_StartLocation, Second.m_StartLocation);
            a = Length;

            // Angle in degrees that a sideways offset of Length makes at the distance between the
            // two start points; e.g. Length 10 at distance 100 gives about 5.7.
            gamma = 180 * Math.Atan2(a, b) / Math.PI;
            return gamma;
        }
    }
}
