/*
 * Turns raw touch events on a Skia canvas into a gesture state machine with the modes None,
 * Select, Move, PinchPan, Rotate and AllCancelled. Subclasses react through virtual enter, cancel,
 * progress and done hooks. OnNewTouchAction tracks each finger by id in m_TouchInformation. Mode
 * changes go through OnNewTouchAction_EnterNewMode, which always calls the cancel hook of the old
 * mode before the enter hook of the new one. When the last finger lifts, OnNewTouchAction_Done
 * calls the finishing hook and detects double taps. OnPaintSurface refreshes the pixel scale and
 * the move threshold on every paint.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using TouchTracking;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObbeNex.Gestures
{
    public class SKCanvasViewWithTouch : SKCanvasView
    {
        /// <summary>
        /// The effect delivers touch events to OnNewTouchAction. It only takes effect while it sits
        /// in Effects; see AddTouchEffekt and RemoveTouchEffekt.
        /// </summary>
        protected ObbeNex.Base.TouchEffectSkia m_TouchEffekt;
        protected T_SkiaTouchMode m_TouchMode;
        /// <summary>
        /// When false, a rotation during a two-finger gesture moves to AllCancelled instead of
        /// Rotate.
        /// </summary>
        public bool m_bSupportRotate;

        /// <summary>
        /// Per-finger state keyed by touch id. Entries stay after their finger lifts until the
        /// gesture ends or the next press purges them.
        /// </summary>
        protected Dictionary<long, CSkiaTouchInformation> m_TouchInformation = new Dictionary<long, CSkiaTouchInformation>();
        public bool m_bSupportPinchPan = true;
        public bool m_bSupportMove = true;
        /// <summary>
        /// Starts at 5 but is overwritten on every paint with 10 times the design density. For
        /// example, a density of 2 gives 20.
        /// </summary>
        protected double m_MinDistForMoveInPt = 5;

        protected bool m_bInTouch { get { return m_TouchInformation.Count > 0; } }
        /// <summary>
        /// Ratio of the view height to the surface pixel height, set in OnPaintSurface. For
        /// example, a Height of 400 over 1200 pixels gives about 0.333.
        /// </summary>
        public double m_DPIFaktor = 1;

        public SKCanvasViewWithTouch()
        {
            m_TouchEffekt = new Base.TouchEffectSkia(this);
            m_TouchEffekt.TouchAction += OnNewTouchAction;
        }

        protected virtual void OnNewTouchAction_Select_Enter(Point Location)
        {
        }
        protected virtual void OnNewTouchAction_Select_Cancel()
        {
        }
        protected virtual void OnNewTouchAction_Select_Done(Point Location)
        {
        }

        /// <summary>
        /// Return true to consume the second tap. The tap then counts neither as a select nor as
        /// the first tap of another double tap.
        /// </summary>
        protected virtual bool OnNewTouchAction_DblClick(Point Location)
        {
            return false;
        }

        protected virtual void OnNewTouchAction_Move_Enter(Point Location)
        {
        }
        protected virtual void OnNewTouchAction_Move_Cancel()
        {
        }
        protected virtual void OnNewTouchAction_Move_Done()
        {
        }

        protected virtual void OnNewTouchAction_PinchPan_Enter()
        {
        }
        protected virtual void OnNewTouchAction_PinchPan_Cancel()
        {
        }
        protected virtual void OnNewTouchAction_PinchPan_Done()
        {
        }

        protected virtual void OnNewTouchAction_Rotate_Enter()
        {
        }
        protected virtual void OnNewTouchAction_Rotate_Cancel()
        {
        }
        protected virtual void OnNewTouchAction_Rotated(double angle)
        {
        }
        protected virtual void OnNewTouchAction_Rotate_Done()
        {
        }
        protected virtual void OnNewTouchAction_Moved(CSkiaTouchInformation Info)
        {
        }
        protected virtual void OnNewTouchAction_DoPinchPan(double dx, double dy, double zoom)
        {
        }

        /// <summary>
        /// Readable mode name, used only for the trace written when the mode changes.
        /// </summary>
        protected string GetCurrentTouchActionName()
        {
            switch (m_TouchMode)
            {
                case T_SkiaTouchMode.Select: return "Select";
                case T_SkiaTouchMode.Move: return "Move";
                case T_SkiaTouchMode.PinchPan: return "PinchPan";
                case T_SkiaTouchMode.Rotate: return "Rotate";
                case T_SkiaTouchMode.AllCancelled: return "AllCancelled";
                case T_SkiaTouchMode.None: return "None";
            }
            return "???";
        }

        void OnNewTouchAction_Cancel_Current()
        {
            switch (m_TouchMode)
            {
                case T_SkiaTouchMode.Select: OnNewTouchAction_Select_Cancel(); break;
                case T_SkiaTouchMode.Move: OnNewTouchAction_Move_Cancel(); break;
                case T_SkiaTouchMode.PinchPan: OnNewTouchAction_PinchPan_Cancel(); break;
                case T_SkiaTouchMode.Rotate: OnNewTouchAction_Rotate_Cancel(); break;
                case T_SkiaTouchMode.AllCancelled: break;
            }
        }

        /// <summary>
        /// Entering the current mode again does nothing, so no hooks fire twice. Entering None or
        /// AllCancelled runs only the cancel hook of the old mode, because neither has an enter
        /// hook.
        /// </summary>
        void OnNewTouchAction_EnterNewMode(T_SkiaTouchMode NewMode, Point Location)
        {
            if (m_TouchMode == NewMode)
                return;

            OnNewTouchAction_Cancel_Current();

            m_TouchMode = NewMode;
            switch (NewMode)
            {
                case T_SkiaTouchMode.Select: OnNewTouchAction_Select_Enter(Location); break;
                case T_SkiaTouchMode.Move: OnNewTouchAction_Move_Enter(Location); break;
                case T_SkiaTouchMode.PinchPan: OnNewTouchAction_PinchPan_Enter(); break;
                case T_SkiaTouchMode.Rotate: OnNewTouchAction_Rotate_Enter(); break;
                case T_SkiaTouchMode.AllCancelled: break;
            }
        }

        /// <summary>
        /// The mode is reset to None before any hook runs, so hooks see None. A Select ends in a
        /// double tap when the previous completed select was under 500 ms ago and its end point
        /// lies within m_MinDistForMoveInPt of this end point.
        /// </summary>
        void OnNewTouchAction_Done(CSkiaTouchInformation CurTouchInformation)
        {
            T_SkiaTouchMode LastMode = m_TouchMode;
            m_TouchMode = T_SkiaTouchMode.None;
            switch (LastMode)
            {
                case T_SkiaTouchMode.Select:
                    if (CurTouchInformation != null)
                    {
                        bool bSelectDone = true;
                        if (m_LastSelectActionLocation != null && m_LastSelectActionDateTime != null)
                        {
                            if ((DateTime.Now - m_LastSelectActionDateTime.Value).TotalMilliseconds < 500)
                            {
                                Point Start = m_LastSelectActionLocation.Value;

                                double dist = Math.Sqrt( Math.Pow(Start.X - CurTouchInformation.m_CurrentLocation.X, 2) + Math.Pow(Start.Y - CurTouchInformation.m_CurrentLocation.Y, 2));
                                // The distance is measured from the last recorded select end point
                                // to this finger's current point, not to its start point.
                                if (dist < m_MinDistForMoveInPt)
                                    bSelectDone = !OnNewTouchAction_DblClick(CurTouchInformation.m_StartLocation);
                            }
                        }

                        if (bSelectDone)
                        {
                            m_LastSelectActionDateTime = DateTime.Now;
                            m_LastSelectActionLocation = new Point(CurTouchInformation.m_CurrentLocation.X, CurTouchInformation.m_CurrentLocation.Y);
                            OnNewTouchAction_Select_Done(CurTouchInformation.m_StartLocation);
                        }
                    }
                    break;
                case T_SkiaTouchMode.Move: OnNewTouchAction_Move_Done(); break;
                case T_SkiaTouchMode.PinchPan: OnNewTouchAction_PinchPan_Done(); break;
                case T_SkiaTouchMode.Rotate: OnNewTouchAction_Rotate_Done(); break;
                case T_SkiaTouchMode.AllCancelled: break;
                case T_SkiaTouchMode.None:
                    break;
            }
        }
        /// <summary>
        /// The base returns the stored threshold unchanged. Subclasses may override it to rescale,
        /// and every move, pinch and rotate check goes through this method.
        /// </summary>
        public virtual double GetMinDistForMoveInPixel()
        {
            return m_MinDistForMoveInPt;
        }

        protected void CancelAllTouchActions()
        {
            // The location is unused, because AllCancelled has no enter hook.
            OnNewTouchAction_EnterNewMode(T_SkiaTouchMode.AllCancelled, new Xamarin.Forms.Point() );
        }

        /// <summary>
        /// Makes each finger's current position its new start. Distance and pinch measurements then
        /// begin at the moment the second finger landed, not at the first touch.
        /// </summary>
        protected void ReInitStartLoc()
        {
            foreach (KeyValuePair<long, CSkiaTouchInformation> Item in m_TouchInformation)
            {
                Item.Value.m_StartLocation.X = Item.Value.m_CurrentLocation.X;
                Item.Value.m_StartLocation.Y = Item.Value.m_CurrentLocation.Y;
            }
        }

        Nullable<DateTime> m_LastSelectActionDateTime;
        Nullable<Point> m_LastSelectActionLocation;

        protected Nullable<Point> LastTouchLocation;
        bool m_bRotateDisabledBecauseHasMovedTooMuch;
        T_SkiaTouchMode LastMode;
        /// <summary>
        /// Every touch event passes through here. The order matters: update the known finger's
        /// position, drop tiny moves, purge or cancel, take a snapshot of the fingers, then run the
        /// per-type logic.
        /// </summary>
        protected virtual void OnNewTouchAction(object sender, TouchActionEventArgs args)
        {
            Xamarin.Forms.Point Location = args.Location;

            // update distance or delete an item if the action is down
            CSkiaTouchInformation Info = null;
            if (m_TouchInformation.TryGetValue(args.Id, out Info))
            {
                Info.m_CurrentLocation.X = Location.X;
                Info.m_CurrentLocation.Y = Location.Y;
            }

            if (args.Type == TouchActionType.Moved)
            {
                if (Info != null)
                {
                    // Moves under 2 units in m_Dist are dropped before any mode logic or hook
                    // runs.
                    if (Info.m_Dist < 2)
                        return;
                }
            }

            // A new press first removes fingers already marked as lifted, so the finger count
            // below counts only fingers still down plus the new one.
            if (args.Type == TouchActionType.Pressed || args.Type == TouchActionType.Entered)
            {
                List<long> killItemIDArray = new List<long>();

                foreach (KeyValuePair<long, CSkiaTouchInformation> Item in m_TouchInformation)
                    if (Item.Value.m_bFingerDown == false)
                        killItemIDArray.Add(Item.Key);

                foreach (long ID in killItemIDArray)
                    m_TouchInformation.Remove(ID);
            }
            else if (Info == null)
            {
                // An event for an unknown id while a gesture is active aborts the whole gesture.
                if (m_TouchInformation.Count > 0 && m_TouchMode != T_SkiaTouchMode.None)
                    OnNewTouchAction_EnterNewMode(T_SkiaTouchMode.AllCancelled, Location);
            }

            // The snapshot is taken before a press adds its finger, so InfoArray holds the fingers
            // known before this event.
            List<CSkiaTouchInformation> InfoArray = new List<CSkiaTouchInformation>();
            foreach (KeyValuePair<long, CSkiaTouchInformation> Item in m_TouchInformation)
                InfoArray.Add(Item.Value);

            switch (args.Type)
            {
                case TouchActionType.Pressed:
                    {
                        // LastTouchLocation is set only by the first finger of a gesture.
                        if (m_TouchInformation.Count == 0)
                            LastTouchLocation = Location;
                        m_TouchInformation[args.Id] = new CSkiaTouchInformation(args.Id, Location);

                        int FingerCount = m_TouchInformation.Count;
                        if (FingerCount == 1 && m_TouchMode == T_SkiaTouchMode.None)
                        {
                            OnNewTouchAction_EnterNewMode(T_SkiaTouchMode.Select, Location);
                        }
                        else if (FingerCount == 2 && (m_TouchMode == T_SkiaTouchMode.Move || m_TouchMode == T_SkiaTouchMode.Select))
                        {
                            m_bRotateDisabledBecauseHasMovedTooMuch = false;
                            OnNewTouchAction_EnterNewMode(m_bSupportPinchPan ? T_SkiaTouchMode.PinchPan : T_SkiaTouchMode.AllCancelled, Location);
                            ReInitStartLoc();
                        }
                        else if (FingerCount > 2 && m_TouchMode != T_SkiaTouchMode.AllCancelled)
                        {
                            OnNewTouchAction_EnterNewMode(T_SkiaTouchMode.AllCancelled, Location);
                        }
                        break;
                    }

                case TouchActionType.Moved:
                    {
                        if (Info != null && m_TouchMode == T_SkiaTouchMode.Select)
                        {
                            if (Info.m_Dist >= GetMinDistForMoveInPixel())
                            {
                                // The move starts from the finger's start point, so a subclass
                                // gets the position where the drag began.
                                OnNewTouchAction_EnterNewMode(m_bSupportMove ? T_SkiaTouchMode.Move : T_SkiaTouchMode.AllCancelled, Info.m_StartLocation);
                            }
                        }

                        if (m_TouchMode == T_SkiaTouchMode.Move && Info != null)
                        {
                            OnNewTouchAction_Moved(Info);
                        }

                        if (m_TouchMode == T_SkiaTouchMode.PinchPan && InfoArray.Count == 2)
                        {
                            if (m_bRotateDisabledBecauseHasMovedTooMuch == false)
                            {
                                // Once both fingers have each moved the threshold distance, rotate
                                // stays locked for the rest of this pinch.
                                m_bRotateDisabledBecauseHasMovedTooMuch = InfoArray[0].m_Dist >= GetMinDistForMoveInPixel() && InfoArray[1].m_Dist >= GetMinDistForMoveInPixel();
                                if (m_bRotateDisabledBecauseHasMovedTooMuch)
                                    ObbeNex.CObject.TraceRelease("Has moved too much for rotate");
                            }

                            double AngDiff = InfoArray[0].CalcRotate(InfoArray[1]);
                            double Minweg = InfoArray[0].GetMinForRotate(InfoArray[1], GetMinDistForMoveInPixel());
                            // A turn larger than the minimum angle from GetMinForRotate switches
                            // to Rotate. That event then produces no pinch update, but the Rotate
                            // block below still reports the same angle, because the mode has
                            // already changed.
                            if (m_bRotateDisabledBecauseHasMovedTooMuch == false && Math.Abs(AngDiff) > Minweg)
                                OnNewTouchAction_EnterNewMode(m_bSupportRotate ? T_SkiaTouchMode.Rotate : T_SkiaTouchMode.AllCancelled, Location);
                            else
                            {
                                double dx, dy, zoom;
                                InfoArray[0].CalcPinchPan(InfoArray[1], out dx, out dy, out zoom);
                                OnNewTouchAction_DoPinchPan(dx, dy, zoom);
                            }
                        }

                        if (m_TouchMode == T_SkiaTouchMode.Rotate)
                        {
                            if (InfoArray.Count == 2)
                            {
                                double AngDiff = InfoArray[0].CalcRotate(InfoArray[1]);
                                OnNewTouchAction_Rotated(AngDiff);
                            }
                        }
                    }
                    break;
                case TouchActionType.Released:
                case TouchActionType.Exited:
                    {
                        // Lifting an unknown id sets the mode to None directly, without running
                        // any cancel or done hook.
                        if (Info == null)
                        {
                            m_TouchMode = T_SkiaTouchMode.None;
                        }
                        else
                        {
                            Info.m_bFingerDown = false;
                            // Despite its name, UpCount counts fingers still down. The gesture
                            // finishes only when none remain.
                            int UpCount = 0;
                            foreach (KeyValuePair<long, CSkiaTouchInformation> Item in m_TouchInformation)
                            {
                                if (Item.Value.m_bFingerDown)
                                    ++UpCount;
                            }

                            if (UpCount == 0)
                            {
                                // The done handling gets the last finger lifted, and the tracking
                                // is cleared afterwards.
                                OnNewTouchAction_Done(Info);
                                m_TouchInformation.Clear();
                            }
                        }
                    }

                    break;
                case TouchActionType.Cancelled:
                    {
                        // A system cancel clears all fingers. Entering None then runs the cancel
                        // hook of the current mode.
                        m_TouchInformation.Clear();
                        OnNewTouchAction_EnterNewMode(T_SkiaTouchMode.None, Location);
                    }

                    break;
                case TouchActionType.Entered:
                    break;
            }

            // The LastMode field is separate from the local in OnNewTouchAction_Done and serves
            // only to write a trace when the mode changes.
            if (LastMode != m_TouchMode)
            {
                LastMode = m_TouchMode;
                ObbeNex.CObject.TraceDebug("Changed to {0}", GetCurrentTouchActionName());
            }
        }

        /// <summary>
        /// True only when the effect exists and is currently attached to this view's Effects.
        /// </summary>
        public bool HasTouchEffekt()
        {
            if (m_TouchEffekt == null)
                return false;

            if (Effects.IndexOf(m_TouchEffekt) < 0)
                return false;

            return true;
        }

        /// <summary>
        /// The check prevents the same effect from being added twice.
        /// </summary>
        public void AddTouchEffekt()
        {
            if (HasTouchEffekt())
                return;

            if (m_TouchEffekt != null)
                Effects.Add(m_TouchEffekt);
        }

        public void RemoveTouchEffekt()
        {
            if (m_TouchEffekt != null)
                Effects.Remove(m_TouchEffekt);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            // A near-zero view height or a negative surface height falls back to a scale of 1,
            // which avoids a meaningless ratio.
            if (Height <= 0.001 || e.Info.Height < 0)
                m_DPIFaktor = 1;
            else
                m_DPIFaktor = Height / e.Info.Height;

            m_MinDistForMoveInPt = 10 * Base.COSDesignHelper.m_Density;

            base.OnPaintSurface(e);
        }
    }
}
