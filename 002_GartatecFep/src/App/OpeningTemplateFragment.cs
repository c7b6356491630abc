/*
 * Lists door templates followed by window templates, each grouped under a label taken from its
 * shape type, with the row menu turned off. LoadTemplates appends the window shapes to the door
 * shapes loaded by the base. The LabelDecoration calls back into GetGroupLabel for each position.
 */
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.Widget;
using Gartatec.Fep.Templates;
using System.Collections.Generic;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.App
{
	public class OpeningTemplateFragment : TemplateFragment, LabelDecoration.IDecorationCallback
	{
		public static OpeningTemplateFragment NewInstance()
		{
			return new OpeningTemplateFragment();
		}

		public string GetGroupLabel(int position)
		{
			if (this._adapter is TemplateAdapter adapter)
			{
				var shape = adapter.GetItem(position);
				return shape == null ? string.Empty : shape.ShapeType.ToString();
			}
			return string.Empty;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.Activity.SetTitle(Resource.String.label_openings);

			if(this._adapter is TemplateAdapter adapter)
			{
				// Runs after the base OnCreate has built the adapter with its menu enabled.
				adapter.MenuEnable = false;
			}
		}

		protected override void SetRecyclerViewDecoration()
		{
			this._recyclerView.AddItemDecoration(new LabelDecoration(Activity, this));
		}

		protected override List<IShape> LoadTemplates()
		{
			var shapes = base.LoadTemplates();

			// The window shapes are added only to the returned list; the door manager's
			// collection, which the base saves on change, is left as it is.
			foreach (var s in Templates.TemplateManagers.Window.Shapes)
			{
				shapes.Add(s);
			}
			return shapes;
		}

		protected override TemplateManager GetTemplateManager()
		{
			return TemplateManagers.Door;
		}
	}
}
