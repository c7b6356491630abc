/*
 * One enum choosing whether products are shown as a flat list or grouped into folders.
 */
using System.Collections.Generic;
using System.IO;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Gartatec.Droid;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio;
using SkiaSharp;
using Android.Content;
using Gartatec.Revertible;
using Gartatec.Droid.Firebase;
using Java.Lang;
using Gartatec.Fep.Views;
using File = Java.IO.File;
using Gartatec.Droid.Dialogs;
using AndroidX.Fragment.App;
using Android.Graphics;
using Gartatec.Fep.Models;
using Gartatec.Fep.FepModel;

namespace Gartatec.Utilities
{
	public enum ProductListStyle
	{
		List,
		Folder
	}
}
