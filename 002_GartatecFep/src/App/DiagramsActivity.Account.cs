using Gartatec.Droid.Lifecycle;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The drawer holds the account screen; actions that need an account lead to sign-in.
    /// </summary>
    public partial class DiagramsActivity
    {
        partial void InitDrawerContent()
        {
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fl_drawer, new AccountInfoFragment())
                .Commit();
            // A log out in the drawer changes what the list offers, as a sign-in does.
            AccountViewModel.Create(this, Application).LdLogoutSeccessed.Observe(this, new CustomObserver(v =>
            {
                InvalidateOptionsMenu();
                _viewModel.RefreshLicenseInfo();
                ShowTags();
            }));
        }

        partial void ShowLoginTip()
        {
            LoginHelper.ShowLoginTip(this);
        }
    }
}
