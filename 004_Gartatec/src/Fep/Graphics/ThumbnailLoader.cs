/*
 * Produces a thumbnail for a project id by loading the project through the cloud client's project
 * manager and passing the model to the supplied function. The object pool is handed to the base
 * ImageLoader.
 */
using System;
using Gartatec.Collections;
using Gartatec.Graphics;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Graphics
{
	public class ThumbnailLoader<T> : ImageLoader<string, T> where T : class
	{
		private Func<Model.IModel, T> _thumbnailFunc;

		public ThumbnailLoader(Func<Model.IModel, T> thumbnailFunc, ObjectPool<string, T> thumbnailPool) : base(thumbnailPool)
		{
			if (thumbnailFunc == null)
				throw new ArgumentNullException();

			this._thumbnailFunc = thumbnailFunc;
		}

		protected override T LoadImage(string id)
		{
			// Shape support is initialized before every project load.
			FepShape.Initialize(null);

			var model = M2CloudClient.M2Client.Instance.ProjectMgr.LoadProject(id);
			// Null is returned when the project does not load.
			return model != null ? this._thumbnailFunc(model) : null;
		}
	}
}
