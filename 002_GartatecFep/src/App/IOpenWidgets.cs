namespace Gartatec.Fep.App
{
    using Google.Flexbox;
    using Gartatec.Droid.DetailItems;
    using Gartatec.Droid.Utils;
    using Gartatec.Fep.Droid;
    using Gartatec.Fep.Model;
    using Gartatec.Utilities;

    /// <summary>
    /// Opens the door and stair pages; the implementer decides how each page is shown.
    /// </summary>
    public interface IOpenWidgets
    {
        void ShowDoorPage();

        void ShowStairPage();
    }
}
