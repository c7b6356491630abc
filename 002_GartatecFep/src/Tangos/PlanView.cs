/*
 * Draws a floor plan on an Android view by handing the view's context and canvas to the plan. With
 * no plan set, only the base view drawing appears.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Gartatec.Fep.Tangos
{
    /// <summary>
    /// Shows a scanned floor plan, fitted to the view.
    /// </summary>
    public class PlanView : View
    {
        public FloorPlan Plan { get; set; }

        public PlanView(Context context) : base(context)
        {
        }

        public PlanView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The Android runtime uses this constructor to wrap a Java instance it already holds.
        /// </summary>
        protected PlanView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            Plan?.DrawOnCanvas(Context, canvas);
        }
    }
}
