/*
 * Records a handwritten signature on a touch-enabled SkiaSharp canvas as a list of point paths. A
 * touch enter starts a new path, and moves append points that are at least a minimum distance from
 * the last one. Done moves the path into m_NeueUnterschrift and raises the change callback, while
 * cancel drops it. Painting shows a centred prompt text when there is nothing to draw. Otherwise
 * it fits a supplied source signature into the view once, then draws all stored paths and the path
 * in progress, and last a rounded border.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.Base
	{
	public class CSignaturView : ObbeNex.Gestures.SKCanvasViewWithTouch
		{
		/// <summary>
		/// Set after the source signature has been copied and fitted on the first paint, so later
		/// paints reuse the fitted copies in m_NeueUnterschrift instead of adding them again.
		/// </summary>
		private bool m_bEingepassterSrcPath;

		private float m_MinDrawDistance;
		private float PixelWidth;

		private CXmlElementDrawingObjectPathList m_SrcUnterschrift;
		private event Action m_OnChanged;

		public CSignaturView()
			: base()
			{
			// Density-scaled values: a move must differ by 3 units on some axis to add a point,
			// and strokes are 2 units wide.
			m_MinDrawDistance = (float)(3f * COSDesignHelper.m_Density);
			PixelWidth = (float)(2f * COSDesignHelper.m_Density);
			this.HeightRequest = 80f;

			PaintSurface += SkiaCtrl_PaintSurface;
			}

		public CSignaturView(Action act)
			: this()
			{
			m_OnChanged += act;
			}

		public CSignaturView(CXmlElementDrawingObjectPathList _Unterschrift)
			: this()
			{
			m_SrcUnterschrift = _Unterschrift;
			}

		private void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
			{
			var info = args.Info;
			SKCanvas CurGraphics = args.Surface.Canvas;

			CurGraphics.Clear(MFColors.m_ColorWindowBackground.ToSKColor());

			SKPaint curpen = new()
				{
				Style = SKPaintStyle.Stroke,
				Color = MFColors.m_ColorForeground.ToSKColor(),
				StrokeWidth = PixelWidth,
				IsAntialias = true,
				};

			// The prompt appears only while there is no path in progress, no stored path and no
			// source signature.
			if (m_CurrentDrawingObjectPath == null && m_NeueUnterschrift.GetList().Count == 0 && m_SrcUnterschrift == null)
				{//Blanker Text
				SKPaint paintText = new()
					{
					Style = SKPaintStyle.Fill,
					Color = MFColors.m_ColorForeground.ToSKColor(),
					TextSize = (float)(COSDesignHelper.m_Density * 14f),
					IsAntialias = true
					};

				string Text = "hier unterschreiben";

				SKRect Rect = new();

				paintText.MeasureText(Text, ref Rect);

				// MeasureText gives bounds relative to the text origin, so subtracting the bounds'
				// midpoint centres the text box. Example: a 400-pixel-wide surface and MidX 60
				// give X = 200 - 60 = 140.
				float X = info.Width / 2 - Rect.MidX;
				float Y = info.Height / 2 - Rect.MidY;

				CurGraphics.DrawText(Text, X, Y, paintText);
				}
			else
				{
				// Fitting needs the real surface size, which is only known while painting, so the
				// source is converted and scaled here, on the first paint.
				if (m_SrcUnterschrift != null && !m_bEingepassterSrcPath)
					{
					List<CDrawingObjectPath> Unterschrift = new();
					foreach (var v in m_SrcUnterschrift.GetList())
						Unterschrift.Add(new CDrawingObjectPath(v));

					Einpassen(Unterschrift, info.Width, info.Height);
					m_bEingepassterSrcPath = true;
					m_NeueUnterschrift.GetList().AddRange(Unterschrift);
					}

				//Gespeicherte Unterschrift
				foreach (var v in m_NeueUnterschrift.GetList())
					CurGraphics.DrawPoints(SKPointMode.Polygon, v.m_Points.ToArray(), curpen);

				//gezeichnete noch aktuelle Zeile
				if (m_CurrentDrawingObjectPath != null)
					CurGraphics.DrawPoints(SKPointMode.Polygon, m_CurrentDrawingObjectPath.m_Points.ToArray(), curpen);
				}

			// The border reuses the stroke pen in the accent colour and is drawn last, over the
			// strokes.
			curpen.Color = MFColors.m_MFBlau.ToSKColor();
			var Radius = (float)(COSDesignHelper.m_Density * 5f);
			CurGraphics.DrawRoundRect(0, 0, info.Width, info.Height, Radius, Radius, curpen);
			}

		/// <summary>
		/// Finds the bounding box of every point, gets a target rectangle for that size within the
		/// view minus a margin of three stroke widths, and rescales all points into it in place.
		/// </summary>
		private void Einpassen(List<CDrawingObjectPath> PathList, float Width, float Height)
			{
			SKRect r = new();
			bool bFirst = true;
			foreach (var p in PathList)
				foreach (var v in p.m_Points)
					AddToBounds(ref r, v, ref bFirst);

			var Ziel = ObbeNex.Controls.ImageWithZoom.GetKorrektRect(
				new SKSize(r.Width, r.Height),
				new SKRect(0, 0, Width - 3 * PixelWidth, Height - 3 * PixelWidth));

			// Moves the target by half the free space on each axis, which centres it when the
			// target starts at the origin.
			Ziel.Offset((Width - Ziel.Width) / 2, (Height - Ziel.Height) / 2);


			float fX = Ziel.Width / r.Width;
			float fY = Ziel.Height / r.Height;
			// One factor for both axes keeps the aspect ratio. Example: bounds 200x50 and target
			// 380x70 give fX 1.9, fY 1.4, so f = 1.4.
			float f = Math.Min(fX, fY);

			for (var i = 0; i < PathList.Count; i++)
				{
				var p = PathList[i];

				for (var j = 0; j < p.m_Points.Count; j++)
					{
					var v = p.m_Points[j];

					v.X = Ziel.Left + ((v.X - r.Left) * f);
					v.Y = Ziel.Top + ((v.Y - r.Top) * f);

					// SKPoint is a struct, so the changed copy must be written back into the list.
					p.m_Points[j] = v;
					}
				}
			}

		/// <summary>
		/// The first point sets a zero-size box on itself, and each later point widens the edges
		/// that it lies outside.
		/// </summary>
		private void AddToBounds(ref SKRect bounds, SKPoint p, ref bool bFirst)
			{
			if (bFirst)
				{
				bFirst = false;

				bounds.Left = bounds.Right = p.X;
				bounds.Top = bounds.Bottom = p.Y;
				}
			else
				{
				bounds.Left = Math.Min(bounds.Left, p.X);
				bounds.Top = Math.Min(bounds.Top, p.Y);
				bounds.Right = Math.Max(bounds.Right, p.X);
				bounds.Bottom = Math.Max(bounds.Bottom, p.Y);
				}
			}

		/// <summary>
		/// Touch coordinates are used one to one as drawing coordinates.
		/// </summary>
		public SKPoint ConvertTouchToDraw(Point pt)
			{
			return new SKPoint((float)pt.X, (float)pt.Y);
			}

		public CXmlElementDrawingObjectPathList m_NeueUnterschrift = new CXmlElementDrawingObjectPathList("", "", true);
		public CDrawingObjectPath m_CurrentDrawingObjectPath;
		protected override void OnNewTouchAction_Select_Enter(Point Location)
			{
			m_CurrentDrawingObjectPath = new CDrawingObjectPath(true);
			m_CurrentDrawingObjectPath.AddPoint(ConvertTouchToDraw(Location));
			InvalidateSurface();
			}

		protected override void OnNewTouchAction_Moved(ObbeNex.Gestures.CSkiaTouchInformation Info)
			{
			if (m_CurrentDrawingObjectPath != null)
				{
				SKPoint newPt = ConvertTouchToDraw(Info.m_CurrentLocation);

				//Mindestdistanzfaktor prüfen
				if (m_CurrentDrawingObjectPath.m_Points.Count > 0)
					{
					SKPoint oldPoint = m_CurrentDrawingObjectPath.m_Points[m_CurrentDrawingObjectPath.m_Points.Count - 1];
					// A point is skipped only when both axis offsets are below the minimum. With a
					// minimum of 6, an offset of (5,2) is skipped and (7,0) is added.
					if (Math.Abs(newPt.X - oldPoint.X) < m_MinDrawDistance &&
						Math.Abs(newPt.Y - oldPoint.Y) < m_MinDrawDistance)
						return;
					}

				m_CurrentDrawingObjectPath.AddPoint(newPt);
				}

			// Redraws even when the point was skipped or no path is active.
			InvalidateSurface();
			}

		/// <summary>
		/// Cancel discards the path without storing it or raising the callback.
		/// </summary>
		protected override void OnNewTouchAction_Move_Cancel()
			{
			m_CurrentDrawingObjectPath = null;
			InvalidateSurface();
			}

		protected override void OnNewTouchAction_Move_Done()
			{
			// The callback fires only when a path was actually committed.
			if (m_CurrentDrawingObjectPath != null)
				{
				m_NeueUnterschrift.GetList().Add(m_CurrentDrawingObjectPath);
				m_CurrentDrawingObjectPath = null;
				InvalidateSurface();

				m_OnChanged?.Invoke();
				}
			}

		}
	}
