/*
 * Adapts DiagramInfoActivity to the AndroidX activity-result API: the input's ProjectId builds the
 * launch intent, and the result becomes a modified flag.
 */
namespace Gartatec.Fep.App;

using Android.App;
using AndroidX.Activity.Result.Contract;
using Android.Content;

public class DiagramInfoResultContract : ActivityResultContract
{
    public override Intent CreateIntent(Context p0, Java.Lang.Object p1)
    {
        var input = p1 as Input;
        return DiagramInfoActivity.CreateIntent(p0, input.ProjectId);
    }

    public override Java.Lang.Object ParseResult(int p0, Intent p1)
    {
        // A cancelled result or a missing intent counts as not modified.
        if (p0 != (int)Result.Ok || p1 == null)
        {
            return false;
        }
        return DiagramInfoActivity.GetModelModifityResult(p1);
    }

    public class Input : Java.Lang.Object
    {
        public string ProjectId { get; set; }
    }
}
