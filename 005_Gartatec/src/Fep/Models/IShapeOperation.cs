/*
 * Declares an internal interface with one operation: deleting a given shape.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Drawing;
using Gartatec.GeometryLib;
using Gartatec.Revertible;
using Gartatec.ValvoLio;
using static Android.Views.ViewGroup;
using Android.Graphics;
using Gartatec.Fep.Views;
using Android.Graphics.Drawables;


namespace Gartatec.Fep.Models
{
	interface IShapeOperation
	{
		void Delete(IShape shape);
	}
}
