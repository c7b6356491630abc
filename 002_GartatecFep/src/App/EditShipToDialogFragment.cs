/*
 * Specializes the predefined-text edit dialog for the ship-to list. Saving adds the text to
 * ShipToListActivity's list, and choosing from a list opens the predefined-texts screen for
 * ShipToListActivity.
 */
using AndroidX.Fragment.App;
using Gartatec.ValvoLio.App;
using System;
using Android.Content;
using Gartatec.Droid.DetailItems;

namespace Gartatec.Fep.App
{
	public class EditShipToDialogFragment : EditPredefineTextDialogFragment
	{
		/// <summary>
		/// Uses the base-class setters to store the title, starting text and save flag, then the
		/// activity and OK callback.
		/// </summary>
		public static EditShipToDialogFragment Create(FragmentActivity fa, Action<DetailItemsDialogFragment<EditPredefineTextEntity>> okAction, string title, string predefineText, bool saveToList)
		{
			var fragment = new EditShipToDialogFragment();
			fragment.SetData(title, predefineText, saveToList);
			fragment.SetActions(fa, okAction);
			return fragment;
		}
		protected override void SavePredefineText(string text)
		{
			ShipToListActivity.AddPredefineText(text);
		}

		protected override void SelectFromList(BaseDetailItem item)
		{
			// Passes the dialog's current text into the list screen, which the detail item then
			// starts for a result.
			Intent intent = PredefineTextsActivity.CreateIntent(Context, typeof(ShipToListActivity), DataContext.PredefineText);
			item.StartActivityForResult(intent);
		}
	}
}
