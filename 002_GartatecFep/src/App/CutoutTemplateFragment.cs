/*
 * Lists the cutout templates; the base TemplateFragment does the list work, and this class only
 * sets the activity title and supplies the cutout manager.
 */
using Android.OS;
using Gartatec.Fep.Templates;

namespace Gartatec.Fep.App
{
	public class CutoutTemplateFragment : TemplateFragment
	{
		public static CutoutTemplateFragment NewInstance()
		{
			return new CutoutTemplateFragment();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.Activity.SetTitle(Resource.String.label_cutouts);
		}

		protected override TemplateManager GetTemplateManager()
		{
			return TemplateManagers.Cutout;
		}
	}
}
