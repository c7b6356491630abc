/*
 * Keeps the drawer-related references handed to its constructor (the diagrams activity, drawer
 * layout, toolbar and two integer values) in private fields; the class defines no other members,
 * so storing these five values is all it does.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using ViewCompat = AndroidX.Core.View.ViewCompat;
using InputMethodManager = Android.Views.InputMethods.InputMethodManager;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Fep.Widget;
using Color = Android.Graphics.Color;
using Android.Graphics;
using Android.Content;
using Gartatec.ValvoLio.Setting;
using Gartatec.M2CloudClient;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;

namespace Gartatec.Fep.App
{
    class CustomActionBarDrawerToggle
    {

        DiagramsActivity diagramsActivity;
        DrawerLayout drawer;
        Toolbar toolbar;
        int navigation_drawer_open;
        int navigation_drawer_close;

        /// <summary>
        /// Copies each argument into the field of the same name without checking any of them for
        /// null.
        /// </summary>
        public CustomActionBarDrawerToggle(DiagramsActivity diagramsActivity, DrawerLayout drawer, Toolbar toolbar, int navigation_drawer_open, int navigation_drawer_close)
        {
            this.diagramsActivity = diagramsActivity;
            this.drawer = drawer;
            this.toolbar = toolbar;
            this.navigation_drawer_open = navigation_drawer_open;
            this.navigation_drawer_close = navigation_drawer_close;
        }
    }
}
