/*
 * Lists the stair templates; the base TemplateFragment does the work, and this class sets the
 * title and supplies the stairway manager.
 */
using Android.OS;
using Gartatec.Fep.Templates;

namespace Gartatec.Fep.App
{
	public class StairTemplateFragment : TemplateFragment
	{
		public static StairTemplateFragment NewInstance()
		{
			return new StairTemplateFragment();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.Activity.SetTitle(Resource.String.label_steps);
		}

		protected override TemplateManager GetTemplateManager()
		{
			return TemplateManagers.Stairway;
		}
	}
}
