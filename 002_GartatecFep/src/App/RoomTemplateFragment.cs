/*
 * Lists the room shape templates; the base TemplateFragment does the work, and this class sets the
 * title and supplies the room manager.
 */
using Android.OS;
using Gartatec.Fep.Templates;

namespace Gartatec.Fep.App
{
	public class RoomTemplateFragment : TemplateFragment
	{
		public static RoomTemplateFragment NewInstance()
		{
			return new RoomTemplateFragment();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.Activity.SetTitle(Resource.String.room_shape);
		}

		protected override TemplateManager GetTemplateManager()
		{
			return TemplateManagers.Room;
		}
	}
}
