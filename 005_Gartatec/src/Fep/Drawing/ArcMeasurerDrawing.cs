/*
 * Draws the on-screen feedback for measuring an arc with an ArcMeasurer: its two assistant points,
 * the reference points on offer, the arc through the last measured point and both assistant
 * points, and a dashed preview arc when a live point exists. Draw is the only public entry, and
 * every helper draws into device space by passing logical points through
 * Coordinate.LogicalToDevice. All helpers share the caller's Paint, so each one first reapplies a
 * DrawScheme preset and then sets its own colour. Draw paints in a fixed order: guide lines and
 * the reference point, then assistant points, purple reference dots, the solid arc, and last the
 * live point and preview arc, so later items cover earlier ones.
 */
using System.Linq;
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing {
	public static class ArcMeasurerDrawing {
		/// <summary>
		/// Dash pattern of 5 on and 5 off, shared by the guide lines and the preview arc; the array
		/// is static, so changing it changes every use.
		/// </summary>
		static float[] ArcDash = new float[]{5,5};



		/// <summary>
		/// Starts from the scheme's default paint and overrides only the colour; radius goes
		/// straight to the canvas, so it is in device pixels.
		/// </summary>
		static void DrawCirclePoint(Canvas canvas, Paint paint, Point point, Color color, float radius = 5) {
			DrawerManager.DrawScheme.SetDefaultPaint(paint);
			paint.Color = color;
			canvas.DrawCircle(point.X, point.Y, radius, paint);
		}

		/// <summary>
		/// The assistant point is drawn with a large radius of 20: orange while it is not yet
		/// measured, green once IsMeasured is set.
		/// </summary>
		static void DrawAssistantPoint(ArcAssistantPoint assistantPoint,Canvas canvas,Coordinate coordinate,Paint paint) {
			var point = coordinate.LogicalToDevice(assistantPoint.Point).ToPoint();
			var color = !assistantPoint.IsMeasured ? Color.Orange : Color.Green;
			DrawCirclePoint(canvas,paint,point,color,20);
		}

		/// <summary>
		/// Overload for the live point, drawn smaller (radius 10) and always orange.
		/// </summary>
		static void DrawAssistantPoint(Point2d point,Canvas canvas,Coordinate coordinate,Paint paint) {
			var p = coordinate.LogicalToDevice(point).ToPoint();
			var color =  Color.Orange;
			DrawCirclePoint(canvas,paint,p,color,10);
		}

		/// <summary>
		/// Blue marks the reference the user has to measure against next: ReferencePoint1 until the
		/// first measurement is taken, then ReferencePoint2.
		/// </summary>
		static void DrawReferencePoint(ArcAssistantPoint assistantPoint,Canvas canvas,Coordinate coordinate,Paint paint) {
			var refPoint = assistantPoint.IsFirstMeasured ? assistantPoint.ReferencePoint2 :
					assistantPoint.ReferencePoint1;
			var point = coordinate.LogicalToDevice(refPoint).ToPoint();
			DrawCirclePoint(canvas,paint,point,Color.Blue);
		}

		/// <summary>
		/// Draws dashed guides from both reference points to the point being measured, plus a
		/// dimension for each; it uses currentPoint when one is given, else the assistant point's
		/// stored Point, and draws nothing once the assistant point is measured.
		/// </summary>
		static void DrawAssistantLine(Canvas canvas,Paint paint,ArcAssistantPoint observePoint,Coordinate coordinate,Point2d? currentPoint = null) {
			var pt = currentPoint??observePoint.Point;
			var start = coordinate.LogicalToDevice(pt);
			var end1 = coordinate.LogicalToDevice(observePoint.ReferencePoint1);
			var end2 = coordinate.LogicalToDevice(observePoint.ReferencePoint2);

			if (!observePoint.IsMeasured) {
				// The pending reference gets the orange, width-2 line; the first line turns green
				// and thin after its measurement, and before that the second line stays light
				// grey.
				if (observePoint.IsFirstMeasured) {
					DrawHelper.DrawDashLine(canvas,paint,end1,start,Color.Green,1,ArcDash);
					DrawHelper.DrawDashLine(canvas,paint,end2,start,Color.Orange,2,ArcDash);
				} else {
					DrawHelper.DrawDashLine(canvas,paint,end1,start,Color.Orange,2,ArcDash);
					DrawHelper.DrawDashLine(canvas,paint,end2,start,Color.LightGray,1,ArcDash);
				}
				// The dash lines changed colour and width on the shared paint, so the default is
				// restored before the dimensions are drawn.
				DrawerManager.DrawScheme.SetDefaultPaint(paint);
				DrawHelper.DrawDimension(canvas,coordinate,observePoint.ReferencePoint1,pt,paint);
				DrawHelper.DrawDimension(canvas,coordinate,observePoint.ReferencePoint2,pt,paint);
			}
		}

		public static void Draw(this ArcMeasurer arcMeasurer,Canvas canvas,Coordinate coordinate,Paint paint) {
			var observePoint1 = arcMeasurer.AssistantPoint1;
			var observePoint2 = arcMeasurer.AssistantPoint2;
			var currentObservePoint = arcMeasurer.CurrentAssistantPoint;
			var currentPoint = arcMeasurer.CurrentPoint;

			if (currentObservePoint != null) {
				DrawAssistantLine(canvas,paint,currentObservePoint,coordinate,currentPoint);
				DrawReferencePoint(currentObservePoint,canvas,coordinate,paint);
			}
			DrawAssistantPoint(observePoint1,canvas,coordinate,paint);
			DrawAssistantPoint(observePoint2,canvas,coordinate,paint);
			
			
			
			var refPoints = arcMeasurer.GetAvailableReferencePoints();
			foreach (var refPoint in refPoints) {
				var point = coordinate.LogicalToDevice(refPoint).ToPoint();
				DrawCirclePoint(canvas,paint,point,Color.Purple,8);
			}

			
			
			DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
			// The solid arc runs through the last entry of Points and both assistant points;
			// Points.Last() throws on an empty sequence, so Draw needs at least one measured
			// point.
			DrawHelper.DrawArc(canvas,arcMeasurer.Points.Last(),observePoint1.Point,observePoint2.Point,coordinate,paint);

			
			
			// In the preview the live point stands in for whichever assistant point is current; if
			// neither flag is set, only the orange dot is drawn.
			if (currentPoint != null) {
				DrawAssistantPoint(currentPoint.Value,canvas,coordinate,paint);
				DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
				paint.SetPathEffect(new DashPathEffect(ArcDash,1));
				if (arcMeasurer.IsCurrentFirstAssistantPoint) {
					DrawDashArcLine(canvas,coordinate,arcMeasurer.Points.Last(),currentPoint.Value,
						observePoint2.Point,paint);
				} else if (arcMeasurer.IsCurrentSecondAssistantPoint) {
					DrawDashArcLine(canvas,coordinate,arcMeasurer.Points.Last(),observePoint1.Point,
						currentPoint.Value,paint);
				}
			}
		}

		/// <summary>
		/// Save and Restore bracket the arc so the canvas matrix and clip are the same after the
		/// call.
		/// </summary>
		static void DrawDashArcLine(Canvas canvas,Coordinate coordinate,Point2d p1,Point2d p2,Point2d p3,Paint paint) {
			DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
			canvas.Save();
			DrawHelper.DrawArc(canvas,p1,p2,p3,coordinate,paint);
			canvas.Restore();
		}
	}
}
