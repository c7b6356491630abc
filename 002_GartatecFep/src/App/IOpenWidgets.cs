/*
 * Declares the two calls an implementer provides to show the door page and the stair page.
 */
namespace Gartatec.Fep.App
{
    using Gartatec.Droid.DetailItems;
    using Gartatec.Droid.Utils;
    using Gartatec.Fep.Model;
    using Gartatec.Utilities;

    public interface IOpenWidgets
    {
        void ShowDoorPage();

        void ShowStairPage();
    }
}
