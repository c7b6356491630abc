/*
 * Wraps one FirebaseAnalytics instance behind static methods that build a parameter Bundle and log
 * a named event. Init must run before any other method, because each call goes through the stored
 * instance, which is null until then. Most helpers take FirebaseEvent, FirebaseParam and
 * FirebaseContent values, use their GetDescription text as the event and parameter names, and
 * route through the private LogEvent. The import-failure and obsolete methods log literal event
 * names instead. Nested classes hold string constants for callers, and an extension class lets
 * activities and fragments log screen views and clicks about themselves.
 */
using System;
using Android.Content;
using Android.OS;
using Firebase.Analytics;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.Firebase
{
    public class FirebaseAnalyticsHelper
    {
        /// <summary>
        /// Set only by Init and shared by every static method; it stays null until Init runs.
        /// </summary>
        static FirebaseAnalytics _instance;

        /// <summary>
        /// Call this with a Context before any logging; a later call simply reassigns the stored
        /// instance.
        /// </summary>
        public static void Init(Context context)
        {
            _instance = FirebaseAnalytics.GetInstance(context);
        }

        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private FirebaseAnalyticsHelper()
        {

        }

        /// <summary>
        /// Firebase attaches these parameters to each later event, in addition to the bundle passed
        /// with each call.
        /// </summary>
        public static void SetDefaultEventParameters(Bundle parameters)
        {
            _instance.SetDefaultEventParameters(parameters);
        }

        public static void SetUserId(string userId)
        {
            _instance.SetUserId(userId);
        }

        /// <summary>
        /// Logs the event with an empty bundle, so it carries only the default parameters.
        /// </summary>
        public static void LogEvent(FirebaseEvent e)
        {
            Bundle parameters = new Bundle();
            LogEvent(e, parameters);
        }

        /// <summary>
        /// Logs FirebaseEvent.ScreenView with the given class name as its only parameter;
        /// FirebaseAnalyticsExtension passes a fragment's runtime type name here.
        /// </summary>
        public static void LogScreenViewEvent(string screenClass)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.ScreenClass.GetDescription(), screenClass);

            LogEvent(FirebaseEvent.ScreenView, parameters);
        }

        /// <summary>
        /// The method parameter defaults to FirebaseMethod.New when the caller leaves it out.
        /// </summary>
        public static void LogDiagramObjectEvent(FirebaseEvent e, FirebaseContent content, FirebaseMethod method = FirebaseMethod.New)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.Content.GetDescription(), content.GetDescription());
            parameters.PutString(FirebaseParam.Method.GetDescription(), method.GetDescription());

            LogEvent(e, parameters);
        }

        /// <summary>
        /// Always logs AssignProduct. The tradeType string is stored as given, while the enum
        /// values go through GetDescription.
        /// </summary>
        public static void LogAssignProductEvent(FirebaseContent content, string tradeType, FirebaseMethod method)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.Content.GetDescription(), content.GetDescription());
            parameters.PutString(FirebaseParam.TradeType.GetDescription(), tradeType);
            parameters.PutString(FirebaseParam.Method.GetDescription(), method.GetDescription());

            LogEvent(FirebaseEvent.AssignProduct, parameters);
        }

        public static void LogContentEvent(FirebaseEvent e, FirebaseContent content)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.Content.GetDescription(), content.GetDescription());

            LogEvent(e, parameters);
        }

        public static void LogMethodEvent(FirebaseEvent e, FirebaseMethod method)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.Method.GetDescription(), method.GetDescription());

            LogEvent(e, parameters);
        }

        /// <summary>
        /// A null content leaves the content parameter out instead of logging an empty one.
        /// </summary>
        public static void LogClickEvent(FirebaseEvent e, string name, FirebaseContent? content)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.Name.GetDescription(), name);
            if (content != null)
            {
                parameters.PutString(FirebaseParam.Content.GetDescription(), content.Value.GetDescription());
            }

            LogEvent(e, parameters);
        }

        public static void LogNameEvent(FirebaseEvent e, string name)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.Name.GetDescription(), name);

            LogEvent(e, parameters);
        }

        /// <summary>
        /// The project type is stored under the Content parameter name, and the style under Style.
        /// </summary>
        public static void LogAddProjectOrderEvent(string type, string style)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(FirebaseParam.Content.GetDescription(), type);
            parameters.PutString(FirebaseParam.Style.GetDescription(), style);

            LogEvent(FirebaseEvent.AddProjectOrder, parameters);
        }

        /// <summary>
        /// Uses the runtime type name rather than the declared type, passed through
        /// CamelToUnderline, then adds an underscore and the name. For example, an object of class
        /// MainActivity with the name "save" gives CamelToUnderline("MainActivity") followed by
        /// "_save".
        /// </summary>
        public static string GetObjectClickName(object o, string name)
        {
            return o.GetType().Name.CamelToUnderline() + "_" + name;
        }

        /// <summary>
        /// The single route for events named by enum: the event's description text is the name sent
        /// to Firebase.
        /// </summary>
        static void LogEvent(FirebaseEvent e, Bundle p)
        {
            _instance.LogEvent(e.GetDescription(), p);
        }

        /// <summary>
        /// The import type becomes the parameter key and the exception message its value, under the
        /// fixed event name import_file_failed. A null exception throws when its Message is read.
        /// </summary>
        public static void LogImportFileFailed(string importType, Exception e)
        {
            Bundle parameters = new Bundle();
            parameters.PutString(importType, e.Message);

            _instance.LogEvent("import_file_failed", parameters);
        }

        [Obsolete]
        public static void LogRoomActionsEvent(string action)
        {
            LogSelectContentEvents("room_actions", action);
        }

        [Obsolete]
        public static void LogElevationActionsEvent(string action)
        {
            LogSelectContentEvents("elevation_actions", action);
        }

        [Obsolete]
        public static void LogStairActionsEvent(string action)
        {
            LogSelectContentEvents("stair_actions", action);
        }

        [Obsolete]
        public static void LogWallLayerActionsEvent(string action)
        {
            LogSelectContentEvents("wall_layer_actions", action);
        }

        /// <summary>
        /// Shared by the obsolete helpers above: it logs select_content with content_type set to
        /// the helper's fixed category and item_id set to the action string.
        /// </summary>
        [Obsolete]
        static void LogSelectContentEvents(string contentType, string itemId)
        {
            Bundle parameters = new Bundle();
            parameters.PutString("content_type", contentType);
            parameters.PutString("item_id", itemId);
            _instance.LogEvent("select_content", parameters);
        }

        /// <summary>
        /// Content-type strings for callers; the private constructor leaves only the constants
        /// usable.
        /// </summary>
        public class AnalyticsContentType
        {
            public const string TYPE_FORGOT_PASSWORD = "forgot_password";
            public const string TYPE_LOGOUT = "logout";
            public const string TYPE_MAIN = "main";
            public const string TYPE_DIAGRAM_MENU = "diagram_menu";
            public const string TYPE_DIAGRAM = "diagram";
            public const string TYPE_TOOLS = "tools";
            public const string TYPE_PRODUCT = "product";
            public const string TYPE_ESTIMATE = "estimate";
            public const string TYPE_REPORTS = "reports";
            public const string TYPE_SHARE = "share";
            public const string TYPE_VIEWS = "views";
            public const string TYPE_SETTINGS = "settings";
            public const string TYPE_HELP = "help";

            public const string TYPE_PHONE_ADD = "phone_add";
            public const string TYPE_PHONE_MORE = "phone_more";
            public const string TYPE_DISTANCE_METER = "distance_meter";
            public const string TYPE_TEMPLATE = "template_tool";
            public const string TYPE_ASSIGNMENT = "assignment";
            public const string TYPE_DETAILS = "details";
            public const string TYPE_ROOM_ACTIONS = "room_actions";
            public const string TYPE_ELEVATION_ACTIONS = "elevation_actions";
            public const string TYPE_STAIR_ACTIONS = "stair_actions";
            public const string TYPE_OPENING_ACTIONS = "opening_actions";
            public const string TYPE_WALL_ACTIONS = "wall_actions";
            public const string TYPE_WALL_LAYER_ACTIONS = "wall_layer_actions";
            public const string TYPE_INSTRUCTION_ACTIONS = "instruction_actions";
            public const string TYPE_DIMENSION_ACTIONS = "dimension_actions";
            public const string TYPE_HANDWRITING_ACTIONS = "hand_writing_actions";
            public const string TYPE_DRAW_IMAGE_ACTIONS = "draw_image_actions";

            private AnalyticsContentType()
            {
            }
        }

        /// <summary>
        /// Action names for rooms; elevations, stairs, openings and wall layers follow, each with
        /// its own set, and the same text can appear in several sets.
        /// </summary>
        public class RoomActionsType
        {
            public const string TYPE_LABEL_HEIGHT_COVING = "label_height_coving";
            public const string TYPE_RESET_LAYOUT_DIRECTION = "reset_layout_direction";
            public const string TYPE_LAYOUT_DIRECTION = "layout_direction";
            public const string TYPE_PRODUCTS = "products";
            public const string TYPE_RESIZE = "resize";
            public const string TYPE_ROTATE = "rotate";
            public const string TYPE_SET_PATTERN_POSITION = "set_pattern_position";
            public const string TYPE_MISC = "misc";
            public const string TYPE_DEACTIVATE = "deactivate";
            public const string TYPE_DELETE = "delete";

            private RoomActionsType()
            {
            }
        }

        public class ElevationActionsType
        {
            public const string TYPE_DETAIL = "detail";
            public const string TYPE_RESIZE = "resize";
            public const string TYPE_SAVE_AS_TEMPLATE = "save_as_template";
            public const string TYPE_ROTATE = "rotate";
            public const string TYPE_DELETE = "delete";

            private ElevationActionsType()
            {
            }
        }

        public class StairActionsType
        {
            public const string TYPE_DETAIL = "detail";
            public const string TYPE_PRODUCTS = "products";
            public const string TYPE_ROTATE = "rotate";
            public const string TYPE_DEACTIVATE = "deactivate";
            public const string TYPE_MISC = "misc";
            public const string TYPE_DELETE = "delete";

            private StairActionsType()
            {
            }
        }

        public class OpeningActionsType
        {
            public const string TYPE_DETAIL = "detail";
            public const string TYPE_DELETE = "delete";

            private OpeningActionsType()
            {
            }
        }

        public class WallLayerActionsType
        {
            public const string TYPE_COPY_PROFILE = "copy_pofile";

            private WallLayerActionsType()
            {
            }
        }

        /// <summary>
        /// Import type names; a value passed to LogImportFileFailed becomes the parameter key
        /// there.
        /// </summary>
        public class ImportFileType
        {
            public const string TYPE_IMPORT_FEZ = "import_fez";
            public const string TYPE_IMPORT_PDF = "import_pdf";

            private ImportFileType()
            {
            }
        }
    }

    /// <summary>
    /// Extension methods that let an activity or fragment log events about itself under its own
    /// runtime type name.
    /// </summary>
    public static class FirebaseAnalyticsExtension
    {
        public static void LogScreenViewEvent(this AndroidX.Fragment.App.Fragment fragment)
        {
            FirebaseAnalyticsHelper.LogScreenViewEvent(fragment.GetType().Name);
        }

        /// <summary>
        /// Although it is declared on object, it logs only for activities and fragments and does
        /// nothing for anything else. The event name joins the caller's type name with the given
        /// name.
        /// </summary>
        public static void LogClickEvent(this object o, string name, FirebaseContent? content = null)
        {
            if (o is Android.App.Activity || o is AndroidX.Fragment.App.Fragment)
            {
                var eventName = FirebaseAnalyticsHelper.GetObjectClickName(o, name);
                FirebaseAnalyticsHelper.LogClickEvent(FirebaseEvent.ClickAction, eventName, content);
            }
        }
    }
}
