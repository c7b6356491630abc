/*
 * Finds draw images whose image file is absent from the zipped model and repairs the model by
 * removing them from their layers. DetectFault traverses the whole model with a private enumerator
 * that collects the bad images in a list. FixImpl and Shapes then read that same list, so
 * detection has to run before a fix.
 */
using System;
using System.Collections.Generic;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	public sealed class DrawImageFixer : ModelFixer
	{
		private DrawImageEnumObj _obj = new DrawImageEnumObj();

		public DrawImageFixer(IModel model)
			: base(model)
		{ }

		protected override bool DetectFault(ref string title, ref string desc)
		{
			title = ModelLocalization.GetLocalization("MF_DrawImageError", "Image Error.");
			desc = ModelLocalization.GetLocalization("MF_DrawImageError_Desc", "Some image files are missing.");

			IModel model = Model;
			if (model == null)
				return false;

			model.Traverse(_obj);
			return _obj.BadImages.Count > 0;
		}

		protected override bool FixImpl()
		{
			bool ret = false;
			// Images whose parent is not an ILayer stay in the model; the result becomes true once
			// at least one removal has happened.
			foreach (IDrawImage img in _obj.BadImages)
			{
				ILayer layer = img.Parent as ILayer;
				if (layer != null)
				{
					layer.DrawImages.Remove(img);
					ret = true;
				}
			}
			return ret;
		}
		public override IEnumerable<IShape> Shapes
		{
			get { return _obj.BadImages; }
		}

		private class DrawImageEnumObj : IShapeEnumerator
		{
			public List<IDrawImage> BadImages
			{
				get { return this._badImgs; }
			}
			public bool EnumrateShape(IShape shape)
			{
				IDrawImage img = shape as IDrawImage;
				if (img == null)
					return false;
				if (DetectDrawImageError(img))
				{
					_badImgs.Add(img);	
					return false;
				}
				return false;
			}
			/// <summary>
			/// An image counts as bad when XmlZip reports no zip path for its ImageFile.
			/// </summary>
			public static bool DetectDrawImageError(IDrawImage img)
			{
				return !XmlZip.ZipPathExists(img.ImageFile);
			}

			#region IShapeEnumerator Members
			public void OnEnter(IShape shape, Type type) { }
			public void OnLeave(IShape Shape, Type type) { }
			public bool Skip(IShape shape)
			{
				return false;
			}
			public bool SkipLines
			{
				get { return false; }
			}
			#endregion

			private List<IDrawImage> _badImgs = new List<IDrawImage>();
		}
	}
}
