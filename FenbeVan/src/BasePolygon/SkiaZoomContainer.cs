/*
 * Wraps a PolygonSetCanvas in a ContentView and turns pinch, pan and double-tap gestures into zoom
 * and translation values held in the canvas's CEinpassenValues object, then has the canvas redraw.
 * Pinch changes the local Scale and passes it to SetScale; pan shifts the translation relative to
 * the values saved when the gesture started; double tap resets zoom and translation. The
 * recognizers are created once in the constructor and can be detached and re-attached later.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenbeVan.BasePolygon
{
	public class SkiaZoomContainer : ContentView
	{
		// Attribute
		PolygonSetCanvas m_Skia;

		// --- Zoom / Pan Einstellungen ---
		const double MIN_SCALE = 1.0;
		const double MAX_SCALE = 8.0;
		/// <summary>
		/// Lets a pinch push the local Scale up to MAX_SCALE * 1.15 = 9.2, while SetScale still
		/// stores at most 8 on the canvas.
		/// </summary>
		const double OVERSHOOT = 0.15; // ~15% übers Ziel hinaus

		/// <summary>
		/// Scale as the pinch sees it; it can lie in 0.85..9.2, so it may differ from the zoom
		/// stored on the canvas.
		/// </summary>
		double Scale = 1.0;

		// für Pan-Start-Offset merken
		private double StartScale;
		private double StartX = 0;
		private double StartY = 0;

		// Gesten
		PinchGestureRecognizer pinchGesture;
		PanGestureRecognizer panGesture;
		TapGestureRecognizer DoubleTapGesture;

		/// <summary>
		/// Keeps AddTouchEffekt from adding the same recognizers twice.
		/// </summary>
		private bool m_bHasTouchEffekt = false;


		static double Clamp(double val, double min, double max)
		{
			if (val < min) return min;
			if (val > max) return max;
			return val;
		}

		public SkiaZoomContainer(PolygonSetCanvas _Skia)
		{
			m_Skia = _Skia;																		// Skia zwischenspeichern
			Content = m_Skia;																	// PolygonCanvas darstellen lassen

			VerticalOptions = LayoutOptions.FillAndExpand;
			HorizontalOptions = LayoutOptions.FillAndExpand;

			// Gesten-Handler
			pinchGesture = new PinchGestureRecognizer();
			pinchGesture.PinchUpdated += OnPinchUpdated;

			panGesture = new PanGestureRecognizer();
			panGesture.PanUpdated += OnPanUpdated;

			DoubleTapGesture = new TapGestureRecognizer();
			DoubleTapGesture.NumberOfTapsRequired = 2;
			DoubleTapGesture.Tapped += OnDoubleTapped;

			// Gesten aktivieren
			AddTouchEffekt();
		}

		// Skalierungsfaktor setzen
		public void SetScale(double Scale)
		{
			// Wertebreich prüfen
			if (Scale > MAX_SCALE)										// maximal vergrößert
				Scale = MAX_SCALE;
			else if (Scale < MIN_SCALE)									// maximal verkleinert
				Scale = MIN_SCALE;

			// The parameter hides the Scale field, so only the stored canvas zoom is limited; the
			// field keeps its unclamped value. If no values object exists, nothing changes.
			CEinpassenValues xEV = m_Skia.GetEinpassenValues(m_Skia);
			if (xEV != null)
			{
				xEV.m_Zoom = Scale;										// Zoom Faktor für Container 
				m_Skia.InvalidateSurface();								// neu darstellen lassen 
			}
		}



		public void SetTranslation(double x, double y)
		{
			CEinpassenValues xEV = m_Skia.GetEinpassenValues(m_Skia);
			if (xEV != null)
			{
				xEV.m_ZoomTranslationX = x;
				xEV.m_ZoomTranslationY = y;
				m_Skia.InvalidateSurface();								// neu darstellen lassen 
			}
		}

		// Zoom auf Anfangswerte zurücksetzen
		public void Zuruecksetzen()
		{
			CEinpassenValues xEV = m_Skia.GetEinpassenValues(m_Skia);
			if (xEV != null)
			{
				xEV.m_ZoomTranslationX = 0;
				xEV.m_ZoomTranslationY = 0;
				xEV.m_Zoom = 1.0;
				// The local Scale is reset as well, so the next pinch starts from 1.
				Scale = 1.0;
				m_Skia.InvalidateSurface();								// neu darstellen lassen 
			}

		}


		// Zoom auf Anfangswerte zurücksetzen
		private void OnDoubleTapped(object sender, EventArgs e)
		{
			Zuruecksetzen();
		}

		private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
		{
			// StartScale 
			if (e.Status == GestureStatus.Started)
			{
				StartScale = Scale;
			}
			// Zoomen
			else  if (e.Status == GestureStatus.Running)
			{

				ObbeNex.CObject.TraceDebug("e.Scale: {0}", e.Scale);

				// "weiche" Vergrößerung/Verkleinerung
				var newScale = Scale + (e.Scale - 1.0) * StartScale;

				// Wertebereich
				Scale = Clamp(newScale, 0.85, MAX_SCALE * (1.0 + OVERSHOOT));  // Abweichen vom reinen Wertebereich

				// Wert setzen
				SetScale(Scale);
			}
		}


		void OnPanUpdated(object sender, PanUpdatedEventArgs e)
		{
			switch (e.StatusType)
			{
				// Startwerte für Verschieben speichern
				case GestureStatus.Started:
					CEinpassenValues xEV = m_Skia.GetEinpassenValues(m_Skia);
					if (xEV != null)
					{
						StartX = xEV.m_ZoomTranslationX;
						StartY = xEV.m_ZoomTranslationY;
					}
					break;

				// Verschieben
				case GestureStatus.Running:
					// TotalX and TotalY are measured from the start of the pan, so they are added
					// to the saved start offset, divided by m_DPIFaktor, rather than summed up on
					// each update.
					var x = StartX + e.TotalX / m_Skia.m_DPIFaktor;
					var y = StartY + e.TotalY / m_Skia.m_DPIFaktor;
					SetTranslation(x, y);
					break;
			}
		}

		public bool HasTouchEffekt()
		{
			return m_bHasTouchEffekt;
		}
		public void AddTouchEffekt()
		{
			if (!m_bHasTouchEffekt)
			{
				GestureRecognizers.Add(pinchGesture);
				GestureRecognizers.Add(panGesture);
				GestureRecognizers.Add(DoubleTapGesture);
				m_bHasTouchEffekt = true;
			}
		}
		public void RemoveTouchEffekt()
		{
			GestureRecognizers.Remove(pinchGesture);
			GestureRecognizers.Remove(panGesture);
			GestureRecognizers.Remove(DoubleTapGesture);
			m_bHasTouchEffekt = false;
		}


	}
}
