/*
 * Dimension edit tool for the markup screen that asks for a length in a non-cancelable
 * InputLengthDialogFragment. When Done is clicked, it applies the entered text through
 * SetInputValue, dismisses the dialog and finishes the tool, in that order.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Activity;
using AndroidX.Fragment.App;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.ValvoLio;
using Gartatec.Sketchs;
using Gartatec.Sketchs.Skia;
using Gartatec.Sketchs.Tools;
using SkiaSharp;
using SkiaSharp.Views.Android;

namespace Gartatec.Fep.App {
    public class M2EditDimensionMarkupTool : EditDimensionTool {
        public M2EditDimensionMarkupTool(ToolManager toolManager) : base(toolManager) {
        }

        protected override void ShowEditText(string oldValue) {
			View view = ((ISketchViewToolHost)ToolManager.Host).View;
			InputLengthDialogFragment inputLengthFragment = InputLengthDialogFragment.Create(view.Context.GetString(
				Resource.String.length), oldValue, string.Empty);
			// With Cancelable off, back presses and taps outside the dialog do not close it.
			inputLengthFragment.Cancelable = false;
			inputLengthFragment.DoneClicked = (_, textShape) => {
				SetInputValue(textShape);
				_.Dismiss();
				Finish();
			};
			// Casts the host view's context to FragmentActivity to reach its fragment manager, so
			// the sketch view must live in a FragmentActivity.
			inputLengthFragment.Show(((FragmentActivity)view.Context).SupportFragmentManager, string.Empty);
		}
    }
}
