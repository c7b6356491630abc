/*
 * Declares the point-type flags and the host interfaces that tools depend on. IToolHost is the
 * base contract: a model view, a coordinate, the activity and an action run behind a login.
 * IRollToolHost extends it with roll-specific members. IDiscreteToolHost also extends
 * IModelToolHost and adds a keyboard popup, a context menu id and action-mode control.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.AppCompat.View;
using Java.Lang;
using Gartatec.Droid;
using Gartatec.Droid.Firebase;
using Gartatec.Fep.App;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio;
using Gartatec.Revertible;
using Gartatec.Utilities;
using SkiaSharp;
using System;
using static Android.Webkit.WebSettings;

namespace Gartatec.Fep.Tools
{
	/// <summary>
	/// Values are powers of two so several can be combined; for example, Wall | Arc = 1 + 16 = 17.
	/// </summary>
	[Flags]
	public enum PointType
	{
		None = 0,
		Wall = 1,
		MissingWall = 1 << 1,
		DoorStart = 1 << 2,
		DoorEnd = 1 << 3,
		Arc = 1 << 4
	}


	public interface IDiscreteToolHost : IModelToolHost, IToolHost
	{
		KeyboardPopupWindow KeyboardWindow { get; set; }
		int? CurrentContextMenuId { get; set; }
		AndroidX.AppCompat.View.ActionMode ToolActionMode { get; }
		void StartActionMode();
		void FinishActionMode();
	}

	public interface IRollToolHost : IToolHost
	{
		View DiagramView { get; }
		RollContext RollContext { get; }
		void ShowProductWaste(string waste);
	}

	public interface IToolHost
	{
		View ModelView { get; }
		Coordinate Coordinate { get; }
		Android.App.Activity Activity { get; }
		void LoginForAction(Action action);
	}
}
