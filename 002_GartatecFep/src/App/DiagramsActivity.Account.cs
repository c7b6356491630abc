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
        }

        partial void ShowLoginTip()
        {
            LoginHelper.ShowLoginTip(this);
        }
    }
}
