/*
 * Runs a room-measuring screen: a camera preview with overlays is drawn through a GLSurfaceView
 * and OpenGlAugmentedRealityRenderer, screen taps become wall measurements grouped into rooms, and
 * the finished rooms become a FloorPlan whose vertices are returned to the caller in intent
 * extras. OnCreate builds the views and renderer. OnResume checks the Tango Core version and the
 * camera and area-description permissions, then creates the Tango object with this activity as its
 * Runnable so that Run connects the service. Tango callbacks record the newest point cloud and
 * flag new camera frames. PreRender consumes that flag to update the texture and view matrix, and
 * a tap measures against the stored cloud and frame timestamp. Several methods are Synchronized on
 * the instance because this state is shared between the UI, Tango and rendering threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Display;
using Android.Opengl;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Google.Atap.Tangoservice;
using Java.Lang;
using Java.Util.Concurrent.Atomic;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Tangos;
using Gartatec.Fep.Tangos.OpenGl;
using Com.Projecttango.Tangosupport;
using Activity = Android.App.Activity;
using Object = Java.Lang.Object;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Declaring screen size and orientation changes keeps the activity alive on rotation, so
    /// rotation is handled by the display listener and SetDisplayRotation rather than by a restart.
    /// </summary>
    [Activity(Label = "@string/floor_plan_activity_title",
                    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class FloorPlanActivity : BaseActivity, DisplayManager.IDisplayListener, Java.Lang.IRunnable, View.IOnTouchListener
    {
        /// <summary>
        /// IsTangoCoreOutOfDate compares Tango.GetVersion against this value, and an older install
        /// gets the update dialog instead of a preview.
        /// </summary>
        private const int REQUIRED_TANGO_CORE_VERSION = 13636;
        /// <summary>
        /// Marks that no camera texture is attached. Because PreRender reattaches whenever this
        /// differs from the renderer's TextureId, resetting it in OnPause forces a reconnect after
        /// the next resume.
        /// </summary>
        private const int INVALID_TEXTURE_ID = 0;
        private GLSurfaceView _surfaceView;
        private OpenGlAugmentedRealityRenderer _renderer;
        private Tango _tango;
        private TangoConfig _config;
        /// <summary>
        /// Becomes true only at the end of InitTango, after Connect and the listeners succeed, and
        /// is cleared first in OnPause. PreRender and the queued rotation update check it before
        /// touching Tango.
        /// </summary>
        private bool _isConnected;
        private int _connectedTextureIdGlThread;
        /// <summary>
        /// Timestamp that UpdateTexture returns for the frame last copied into the texture.
        /// TapSurfaceView passes it on so a tap is measured at the time of the frame on screen.
        /// </summary>
        private double _rgbTimestampGlThread;
        private int _displayRotation;
        private TextView _measureStateTextView;
        private Button _undoButton;
        private Button _doneButton;
        private ViewGroup _progressGroup;
        /// <summary>
        /// Set only by a successful FinishPlan. SaveMeasurement and the preview checkbox read it,
        /// so they depend on that call having completed.
        /// </summary>
        private FloorPlan _floorPlan;
        /// <summary>
        /// Set by OnFrameAvailable and cleared by CompareAndSet in PreRender, so each notified
        /// frame triggers at most one texture update even if several draws run.
        /// </summary>
        private AtomicBoolean _isFrameAvailableTangoThread = new AtomicBoolean(false);
        private TangoPointCloudManager _pointCloudManager = new TangoPointCloudManager();
        /// <summary>
        /// The room whose walls are being tapped now. Its walls are the only shapes the renderer
        /// shows.
        /// </summary>
        private TangoRoomMeasurement _tangoRoomMeasurement = new TangoRoomMeasurement();
        /// <summary>
        /// Finished rooms in the order they were closed. Undo reopens the last one, and BuildPlan
        /// turns each into a room of the plan.
        /// </summary>
        private List<TangoRoomMeasurement> _tangoRoomMeasurementList = new List<TangoRoomMeasurement>();

        #region Tango config call back

        /// <summary>
        /// Forwards Tango frame and point-cloud callbacks to delegates. With the null-conditional
        /// calls, a callback whose action is unset is ignored.
        /// </summary>
        private class TangoUpdateCallbackImplement : Tango.TangoUpdateCallback
        {
            public Action<int> OnFrameAvailableAction { get; set; }
            public Action<TangoPointCloudData> OnPointCloudAvailableAction { get; set; }

            public override void OnFrameAvailable(int cameraId)
            {
                OnFrameAvailableAction?.Invoke(cameraId);
            }

            public override void OnPointCloudAvailable(TangoPointCloudData pointCloud)
            {
                OnPointCloudAvailableAction?.Invoke(pointCloud);
            }
        }

        #endregion Tango config call back

        #region Save Intent

        /// <summary>
        /// Extra keys shared by SaveMeasurement and the static readers below; per-room keys are
        /// formed from ROOM_VERTIVES_KEY by CreateRoomKey.
        /// </summary>
        private const string ROOM_VERTIVES_KEY = "room_vertices";
        private const string ROOM_COUNT_KEY = "room_count";
        private const string CONTINUE_TO_MEASURE_KEY = "continue_to_measure";


        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(FloorPlanActivity));
        }

        /// <summary>
        /// Reads the room count, then one float array per index. A null intent gives null, and a
        /// missing count gives an empty list because the default is 0. With a count of 2 it reads
        /// room_vertices_0 and room_vertices_1.
        /// </summary>
        public static List<float[]> GetRoomVerticesFromData(Intent data)
        {
            if (data == null)
            {
                return null;
            }

            int roomCount = data.GetIntExtra(ROOM_COUNT_KEY, 0);
            var roomList = new List<float[]>();
            for (int i = 0; i < roomCount; i++)
            {
                string key = CreateRoomKey(i);
                float[] value = data.GetFloatArrayExtra(key);
                roomList.Add(value);
            }
            return roomList;
        }

        /// <summary>
        /// Returns false both for a null intent and when the flag was not written.
        /// </summary>
        public static bool GetContinueToMeasure(Intent data)
        {
            if (data == null)
            {
                return false;
            }

            bool continueToMeasure = data.GetBooleanExtra(CONTINUE_TO_MEASURE_KEY, false);
            return continueToMeasure;
        }

        /// <summary>
        /// For i = 3 this gives "room_vertices_3". Writer and readers must build keys the same way
        /// or the rooms are not found.
        /// </summary>
        private static string CreateRoomKey(int i)
        {
            return $"{ROOM_VERTIVES_KEY}_{i}";
        }

        #endregion Save Intent

        #region Lifecycle functions

        /// <summary>
        /// InitViews must run before SetupRenderer because it creates _surfaceView, which
        /// SetupRenderer configures.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_floor_plan);
            InitViews();

            (GetSystemService(DisplayService) as DisplayManager)?.RegisterDisplayListener(this, null);

            SetupRenderer();
        }

        /// <summary>
        /// The version check returns before the surface is resumed. The surface renders
        /// continuously until the first camera frame switches it to WhenDirty. The camera
        /// permission is requested first, then the area-description permission, and Tango is bound
        /// only when both are present. Returning from a permission screen resumes the activity, so
        /// this path runs again.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (IsTangoCoreOutOfDate())
            {
                ShowTangoCoreOutOfDateDialog();
                return;
            }

            _surfaceView.OnResume();
            _surfaceView.RenderMode = Rendermode.Continuously;

            // Clears only the walls of the room in progress; finished rooms in
            // _tangoRoomMeasurementList survive a pause and resume.
            ResetMeasurement();

            if (!PermissionManager.CheckCameraPermission(this))
            {
                PermissionManager.RequestCameraPermission(this);
                return;
            }
            if (CheckAndRequestTangoPermission())
            {
                BindTangoService();
            }
        }

        /// <summary>
        /// _isConnected is cleared before disconnecting so PreRender stops calling Tango, and the
        /// texture id is reset so the next connection reattaches it. If Tango was never bound,
        /// _tango is null and the resulting exception falls into the general catch.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            _surfaceView.OnPause();

            try
            {
                _isConnected = false;
                _tango.DisconnectCamera(TangoCameraIntrinsics.TangoCameraColor);
                _connectedTextureIdGlThread = INVALID_TEXTURE_ID;
                _tango.Disconnect();
            }
            catch (TangoErrorException ex)
            {
                ex.PrintStackTrace();
            }
            catch (System.Exception)
            {
            }
        }

        protected override void OnDestroy()
        {
            (GetSystemService(DisplayService) as DisplayManager)?.UnregisterDisplayListener(this);
            base.OnDestroy();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // The request code is the one RequestCameraPermission asks with; denial closes the
            // screen because measuring needs the camera.
            if (PermissionManager.OPEN_CAMERA_PERMISSION_PERMISSIONS_REQUEST_CODE == requestCode
                    && grantResults.Length > 0
                    && Permission.Denied == grantResults[0])
            {
                new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.exception_camera_permission)
                    .SetCancelable(false)
                    .SetNegativeButton(Resource.String.close, (s, e) => { Finish(); })
                    .Show();
            }
        }

        /// <summary>
        /// 1129 is the request code CheckAndRequestTangoPermission launches the Tango permission
        /// screen with. Cancelling that screen leads to a dialog whose only button closes the
        /// activity.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (1129 == requestCode
                    && resultCode == Result.Canceled)
            {
                new AlertDialog.Builder(this)
                  .SetMessage(Resource.String.exception_area_description_file_permission)
                  .SetCancelable(false)
                  .SetNegativeButton(Resource.String.close, (s, e) => { Finish(); })
                  .Show();
            }
        }
        #endregion Lifecycle functions

        #region Init layout

        /// <summary>
        /// Builds the preview surface in code and wires the buttons. UpdateMeasureState runs at the
        /// end so the counts and the undo button start consistent with empty data.
        /// </summary>
        private void InitViews()
        {
            // Set the Tango Preview View and Layout background.
            var surfaceParentLayout = FindViewById<FrameLayout>(Resource.Id.add_floor_plan_surface_parent);
            _surfaceView = new GLSurfaceView(this)
            {
                LayoutParameters = new ViewGroup.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.MatchParent)
            };
            // Index 0 puts the surface first among the frame layout's children, so the controls
            // declared in the layout draw above it.
            surfaceParentLayout.AddView(_surfaceView, 0);
            _surfaceView.SetOnTouchListener(this);

            _measureStateTextView = FindViewById<TextView>(Resource.Id.measure_state);
            _undoButton = FindViewById<Button>(Resource.Id.undo_btn);
            _undoButton.Click += (a, b) => { UndoMeasurement(); };
            _doneButton = FindViewById<Button>(Resource.Id.done_btn);
            _doneButton.Click += (a, b) => { FinishPlan(); };

            FindViewById(Resource.Id.measure_next_btn).Click += (a, b) => { MeasureNextRoom(); };
            FindViewById(Resource.Id.preview_btn).Click += (a, b) => { PreviewMeasurement(); };

            _progressGroup = FindViewById<ViewGroup>(Resource.Id.progress_group);

            UpdateMeasureState();
        }

        /// <summary>
        /// Previews only finished rooms; walls of the room in progress are not included. BuildPlan
        /// runs here on the UI thread.
        /// </summary>
        private void PreviewMeasurement()
        {
            if (_tangoRoomMeasurementList.Count == 0)
            {
                NotificationHelper.ShowToast(Resource.String.warning_no_measurement_data);
                return;
            }

            var previewView = new PlanView(this)
            {
                Plan = BuildPlan()
            };
            new AlertDialog.Builder(this)
              .SetView(previewView)
              .SetPositiveButton(Resource.String.cancel, (s, e) => ((Dialog)s).Dismiss())
              .Show();
        }

        /// <summary>
        /// A room is stored only when CanBuildRoom allows it. Clearing the renderer matches the new
        /// empty measurement, since only the current room's walls are drawn.
        /// </summary>
        private void MeasureNextRoom()
        {
            if (!_tangoRoomMeasurement.CanBuildRoom)
            {
                NotificationHelper.ShowToast(Resource.String.warning_measure_valid_room);
                return;
            }

            _tangoRoomMeasurementList.Add(_tangoRoomMeasurement);
            _renderer.ClearShapes();
            _tangoRoomMeasurement = new TangoRoomMeasurement();
            UpdateMeasureState();
        }

        /// <summary>
        /// First takes back the last wall of the current room, removing its shape in step. When the
        /// current room is empty, it reopens the last finished room and redraws all of its walls,
        /// because those shapes were cleared when the room was stored.
        /// </summary>
        private void UndoMeasurement()
        {
            if (_tangoRoomMeasurement.HasWallMeasurement)
            {
                _tangoRoomMeasurement.RemoveLastWallMeasurement();
                _renderer.RemoveLastShape();
            }
            else if (_tangoRoomMeasurementList.Count > 0)
            {
                var lastIndex = _tangoRoomMeasurementList.Count - 1;
                _tangoRoomMeasurement = _tangoRoomMeasurementList[lastIndex];
                _tangoRoomMeasurementList.Remove(_tangoRoomMeasurement);
                foreach (var w in _tangoRoomMeasurement.MeasurementList)
                {
                    AddShapeToRender(w);
                }
            }
            UpdateMeasureState();
        }

        /// <summary>
        /// Undo is enabled whenever a wall or a finished room exists to take back. The state text
        /// is formatted with the current wall count and the finished-room count.
        /// </summary>
        private void UpdateMeasureState()
        {
            _undoButton.Enabled = _tangoRoomMeasurement.HasWallMeasurement || _tangoRoomMeasurementList.Count > 0;
            var stateString = GetString(Resource.String.measurement_state, _tangoRoomMeasurement.WallCount, _tangoRoomMeasurementList.Count);
            _measureStateTextView.Text = stateString;
        }

        /// <summary>
        /// Needs a valid device pose because the background step saves an area description. A
        /// buildable current room is added. Otherwise the method continues only with stored rooms
        /// and an untouched current room: with 2 stored rooms and 0 current walls it proceeds with
        /// 2, but with 1 stray wall it warns and stops. On failure the current room is removed
        /// again from the list.
        /// </summary>
        private async void FinishPlan()
        {
            if (!CanSaveAdf())
            {
                NotificationHelper.ShowToast(Resource.String.warning_no_valid_pose);
                return;
            }

            if (_tangoRoomMeasurement.CanBuildRoom)
            {
                _tangoRoomMeasurementList.Add(_tangoRoomMeasurement);
            }
            else if (_tangoRoomMeasurementList.Count == 0 || _tangoRoomMeasurement.WallCount > 0)
            {
                NotificationHelper.ShowToast(Resource.String.warning_measure_valid_room);
                return;
            }

            _progressGroup.Visibility = ViewStates.Visible;
            try
            {
                _floorPlan = await DoFinishPlan();
            }
            catch (System.Exception)
            {
                _tangoRoomMeasurementList.Remove(_tangoRoomMeasurement);
                _progressGroup.Visibility = ViewStates.Gone;
                return;
            }
            _progressGroup.Visibility = ViewStates.Gone;

            // The preview layout replaces the measuring layout, so the views found in InitViews
            // are no longer shown.
            SetContentView(Resource.Layout.activity_preview_floor_plan);
            var planView = FindViewById<PlanView>(Resource.Id.floor_plan);
            planView.Plan = _floorPlan;
            planView.Invalidate();

            // Keep-measuring returns the plan with the continue flag true, rebuild recreates the
            // activity and discards every measurement, and done returns the plan with the flag
            // false.
            FindViewById(Resource.Id.keep_measure_btn).Click += (a, b) => SaveMeasurement(true);
            FindViewById(Resource.Id.rebuild_btn).Click += (a, b) => Recreate();
            FindViewById(Resource.Id.done_btn).Click += (a, b) => SaveMeasurement();

            // Checking the box first asks for an angle range, while unchecking turns the
            // adjustment off at once.
            var rightAngleCheckBox = FindViewById<CheckBox>(Resource.Id.right_angle_checkbox);
            rightAngleCheckBox.Checked = _floorPlan.AdjustRightAngle;
            rightAngleCheckBox.CheckedChange += (s, e) => {
                if (e.IsChecked)
                {
                    InputRangeToAlign(rightAngleCheckBox, planView);
                }
                else
                {
                    _floorPlan.AdjustRightAngle = e.IsChecked;
                    planView.Invalidate();
                }
            };
        }

        /// <summary>
        /// Accepts values strictly between 0 and 90. For "15", RangeToAlign becomes 15 and the
        /// adjustment turns on. "0", "90" or unparsable text are rejected. Unchecking the box then
        /// fires CheckedChange with false, which sets AdjustRightAngle false and redraws.
        /// </summary>
        private void InputRangeToAlign(CheckBox checkBox, PlanView planView)
        {
            NotificationHelper.ShowEditTextDialog(this, GetString(Resource.String.input_range_to_align), s =>
            {
                var value = ConvertToSingle(s);
                if (value <= 0 || value >= 90)
                {
                    checkBox.Checked = false;
                    NotificationHelper.ShowToast(Resource.String.warning_input_value);
                    return;
                }
                _floorPlan.RangeToAlign = System.Convert.ToSingle(s);
                _floorPlan.AdjustRightAngle = true;
                planView.Invalidate();
            },
            _floorPlan.RangeToAlign.ToString(), inputType: Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned);
        }

        /// <summary>
        /// Any parse failure yields 0, which the range check in InputRangeToAlign rejects.
        /// </summary>
        private float ConvertToSingle(string s)
        {
            var value = 0f;
            try
            {
                value = System.Convert.ToSingle(s);
            }
            catch { }

            return value;
        }

        /// <summary>
        /// Writes the continue flag, the room count and each room's Vertices under
        /// CreateRoomKey(i), which is exactly what GetContinueToMeasure and GetRoomVerticesFromData
        /// read back. The result is Ok, then the activity finishes.
        /// </summary>
        private void SaveMeasurement(bool continueToMeasure = false)
        {
            var intent = new Intent();
            var buildleData = new Bundle();
            buildleData.PutBoolean(Gartatec.Fep.App.FloorPlanActivity.CONTINUE_TO_MEASURE_KEY, continueToMeasure);

            buildleData.PutInt(Gartatec.Fep.App.FloorPlanActivity.ROOM_COUNT_KEY, _floorPlan.RoomList.Count);
            for (var i = 0; i < _floorPlan.RoomList.Count; i++)
            {
                var room = _floorPlan.RoomList[i];
                string key = Gartatec.Fep.App.FloorPlanActivity.CreateRoomKey(i);
                buildleData.PutFloatArray(key, room.Vertices);
            }
            intent.PutExtras(buildleData);
            SetResult(Result.Ok, intent);

            Finish();
        }

        /// <summary>
        /// Recomputes each finished room with UpdateMeasurements before BuildRoom(true), in list
        /// order. This runs on a worker thread from DoFinishPlan and on the UI thread from
        /// PreviewMeasurement.
        /// </summary>
        private FloorPlan BuildPlan()
        {
            var floorPlan = new FloorPlan();
            foreach (var item in _tangoRoomMeasurementList)
            {
                item.UpdateMeasurements();
                var room = item.BuildRoom(true);
                floorPlan.RoomList.Add(room);
            }
            return floorPlan;
        }

        /// <summary>
        /// Saves the area description before building the plan. An exception from either step
        /// faults the task and reaches the catch around the await in FinishPlan.
        /// </summary>
        private Task<FloorPlan> DoFinishPlan()
        {
            return Task.Run(() =>
            {
                _tango.SaveAreaDescription();
                return BuildPlan();
            });
        }

        /// <summary>
        /// Asks for the device pose relative to start of service at timestamp 0, which in the Tango
        /// API means the latest pose. It returns true only for PoseValid, and false when a
        /// TangoException is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private bool CanSaveAdf()
        {
            bool canSave = false;
            try
            {
                var poseData = _tango.GetPoseAtTime(0, new TangoCoordinateFramePair(TangoPoseData.CoordinateFrameStartOfService, TangoPoseData.CoordinateFrameDevice));
                if (poseData.StatusCode == TangoPoseData.PoseValid)
                {
                    canSave = true;
                }
            }
            catch (TangoException ex)
            {
                ex.PrintStackTrace();
            }
            return canSave;
        }

        /// <summary>
        /// Resets only the in-progress room and its drawn shapes, then refreshes the buttons and
        /// text.
        /// </summary>
        private void ResetMeasurement()
        {
            _tangoRoomMeasurement.ResetWallMeasurement();
            _renderer.ClearShapes();
            UpdateMeasureState();
        }

        #endregion

        #region Check Tango

        /// <summary>
        /// Check to see if the required version of Tango Core is installed.
        /// </summary>
        private bool IsTangoCoreOutOfDate()
        {
            return Tango.GetVersion(this) < REQUIRED_TANGO_CORE_VERSION;
        }

        /// <summary>
        /// Display a dialog that alerts the user their Tango Core is out of date.
        /// </summary>
        private void ShowTangoCoreOutOfDateDialog()
        {
            new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.exception_out_of_date)
                    .SetPositiveButton(Resource.String.update_tango, (s, e) => { UpdateTangoCore(); })
                    .SetNegativeButton(Resource.String.close, (s, e) => { Finish(); })
                    .Show();
        }

        /// <summary>
        /// Send user to market place to update Tango Core.
        /// </summary>
        private void UpdateTangoCore()
        {
            // Opens the store page through an ACTION_VIEW intent and closes this screen, since it
            // cannot run until Tango Core is updated.
            var marketIntent = new Intent();
            marketIntent.SetAction(Intent.ActionView);
            var marketUri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.google.tango");
            marketIntent.SetData(marketUri);
            StartActivity(marketIntent);
            Finish();
        }
        #endregion Check Tango

        #region Tango functions

        /// <summary>
        /// The GLES 2 context version is set before SetRenderer, which GLSurfaceView requires.
        /// PreRender is handed to the renderer as its PreRenderAction.
        /// </summary>
        private void SetupRenderer()
        {
            _surfaceView.SetEGLContextClientVersion(2);
            _renderer = new OpenGlAugmentedRealityRenderer(this) {
                PreRenderAction = PreRender
            };
            _surfaceView.SetRenderer(_renderer);
        }

        /// <summary>
        /// This activity is passed as the Runnable, and its Run method calls InitTango to connect.
        /// </summary>
        private void BindTangoService()
        {
            _tango = new Tango(this, this);
        }


        /// <summary>
        /// Does nothing until connected. Computes the projection from the color camera intrinsics
        /// for the current rotation until the renderer reports it configured, and reattaches the
        /// camera texture whenever the renderer's texture id differs. For a newly flagged frame it
        /// updates the texture and fetches the area-description-to-camera transform at that frame's
        /// timestamp. An invalid pose keeps the previous view matrix, and exceptions are caught so
        /// the frame goes on.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void PreRender()
        {
            try
            {
                if (!_isConnected)
                {
                    return;
                }
                // Connect the camera texture to the OpenGL Texture if necessary
                if (!_renderer.ProjectionMatrixConfigured)
                {
                    var intrinsics = TangoSupport.GetCameraIntrinsicsBasedOnDisplayRotation(
                        TangoCameraIntrinsics.TangoCameraColor, _displayRotation);

                    _renderer.ProjectionMatrix = ProjectionMatrixFromCameraIntrinsics(intrinsics);
                }

                if (_connectedTextureIdGlThread != _renderer.TextureId)
                {
                    _tango.ConnectTextureId(TangoCameraIntrinsics.TangoCameraColor, _renderer.TextureId);
                    _connectedTextureIdGlThread = _renderer.TextureId;
                }

                // If there is a new RGB camera frame available, update the texture and
                // depth point cloud
                if (_isFrameAvailableTangoThread.CompareAndSet(true, false))
                {
                    _rgbTimestampGlThread =
                               _tango.UpdateTexture(TangoCameraIntrinsics.TangoCameraColor);
                    var matrixTransform = TangoSupport.GetMatrixTransformAtTime(_rgbTimestampGlThread,
                        TangoPoseData.CoordinateFrameAreaDescription,
                        TangoPoseData.CoordinateFrameCameraColor,
                        TangoSupport.TangoSupportEngineOpengl,
                        TangoSupport.TangoSupportEngineOpengl, _displayRotation);
                    if (matrixTransform.StatusCode == TangoPoseData.PoseValid)
                    {
                        var viewMatrix = matrixTransform.Matrix;
                        _renderer.ViewMatrix = viewMatrix.ToArray();
                    }
                }
            }
            catch (System.Exception t)
            {
                t.ToString();
            }
        }

        /// <summary>
        /// Builds an OpenGL frustum at the near plane from pinhole intrinsics. For width 1920,
        /// height 1080, fx = fy = 1000, cx = 960 and cy = 540, scale is 0.0001 and the offsets are
        /// 0, giving left -0.096, right 0.096, bottom -0.054, top 0.054, near 0.1 and far 100. An
        /// off-centre principal point shifts the frustum, and the y offset is negated because image
        /// rows grow downward.
        /// </summary>
        private static float[] ProjectionMatrixFromCameraIntrinsics(TangoCameraIntrinsics intrinsics)
        {
            const float near_plane = 0.1f;
            const float far_plane = 100;

            var cx = intrinsics.Cx;
            var cy = intrinsics.Cy;
            var width = intrinsics.Width;
            var height = intrinsics.Height;
            var fx = intrinsics.Fx;
            var fy = intrinsics.Fy;

            var xscale = near_plane / fx;
            var yscale = near_plane / fy;
            var xoffset = (cx - (width / 2.0)) * xscale;
            var yoffset = -((cy - (height / 2.0)) * yscale);
            var xscaled = xscale * -(width / 2.0);
            var xscalep = xscale * (width / 2.0);
            var yscaleb = yscale * -(height / 2.0);
            var yscalet = yscale * (height / 2.0);
            float[] m = new float[16];
            Android.Opengl.Matrix.FrustumM(m, 0, (float)(xscaled - xoffset), (float)(xscalep - xoffset), (float)(yscaleb - yoffset), (float)(yscalet - yoffset), near_plane, far_plane);
            return m;
        }

        #endregion

        #region Tango Callback

        /// <summary>
        /// Only a change in an existing display matters here, since it may mean the screen rotated.
        /// </summary>
        public void OnDisplayAdded(int displayId) { }
        public void OnDisplayChanged(int displayId)
        {
            SetDisplayRotation();
        }
        public void OnDisplayRemoved(int displayId) { }

        /// <summary>
        /// Reads the rotation on the calling thread and queues the texture coordinate update on the
        /// surface's GL queue, skipped while disconnected. InitTango calls this after connecting so
        /// the starting rotation is applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void SetDisplayRotation()
        {
            _displayRotation = (int)WindowManager.DefaultDisplay.Rotation;
            _surfaceView.QueueEvent(() =>
            {
                if (_isConnected)
                {
                    _renderer.UpdateColorCameraTextureUv(_displayRotation);
                }
            });
        }
        #endregion

        #region Init Tango
        /// <summary>
        /// Connects in order: support library, config, Connect, listeners, then marks the
        /// connection and applies rotation. Any of the three Tango exceptions posts Finish to the
        /// UI thread, so _isConnected stays false.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void InitTango()
        {
            try
            {
                TangoSupport.Initialize();
                _config = SetupTangoConfig(_tango);
                _tango.Connect(_config);
                StartupTango();
                _isConnected = true;
                SetDisplayRotation();
            }
            catch (TangoOutOfDateException)
            {
                RunOnUiThread(() => Finish());
            }
            catch (TangoErrorException)
            {
                RunOnUiThread(() => Finish());
            }
            catch (TangoInvalidException)
            {
                RunOnUiThread(() => Finish());
            }
        }

        /// <summary>
        /// Point cloud depth feeds _pointCloudManager, the color camera supplies frame callbacks,
        /// and learning mode is what lets DoFinishPlan save an area description.
        /// </summary>
        private TangoConfig SetupTangoConfig(Tango tango)
        {
            var config = tango.GetConfig(TangoConfig.ConfigTypeDefault);
            config.PutBoolean("config_enable_low_latency_imu_integration", true);
            config.PutBoolean("config_enable_depth", true);
            config.PutInt("config_depth_mode", TangoConfig.TangoDepthModePointCloud);
            config.PutBoolean("config_enable_learning_mode", true);
            config.PutBoolean("config_enable_color_camera", true);
            return config;
        }

        /// <summary>
        /// Keeps only the newest cloud in the manager, and TapSurfaceView reads LatestPointCloud
        /// from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnPointCloudAvailable(TangoPointCloudData pointCloud)
        {
            _pointCloudManager.UpdatePointCloud(pointCloud);
        }

        /// <summary>
        /// The empty frame pair list subscribes to no pose callbacks. Poses are instead queried on
        /// demand in CanSaveAdf and PreRender.
        /// </summary>
        private void StartupTango()
        {
            var framePairs = new List<TangoCoordinateFramePair>();
            var callback = new TangoUpdateCallbackImplement()
            {
                OnFrameAvailableAction = OnFrameAvailable,
                OnPointCloudAvailableAction = OnPointCloudAvailable
            };

            _tango.ConnectListener(framePairs, callback);
        }

        /// <summary>
        /// Reacts only to color camera frames. The first one switches the surface to WhenDirty so
        /// drawing follows camera frames, and the flag is set before RequestRender so the draw it
        /// triggers sees it.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnFrameAvailable(int cameraId)
        {
            if (cameraId == TangoCameraIntrinsics.TangoCameraColor)
            {
                if (_surfaceView.RenderMode != Rendermode.WhenDirty)
                {
                    _surfaceView.RenderMode = Rendermode.WhenDirty;
                }

                _isFrameAvailableTangoThread.Set(true);
                _surfaceView.RequestRender();
            }
        }

        /// <summary>
        /// Returns true when area-description access is already granted. Otherwise it launches the
        /// request with code 1129 and returns false: a cancel is handled in OnActivityResult, and a
        /// grant leads to a new OnResume that binds Tango.
        /// </summary>
        private bool CheckAndRequestTangoPermission()
        {
            if (Tango.HasPermission(this, "ADF_LOAD_SAVE_PERMISSION"))
            {
                // Permission was already granted in the Tango Permission Activity.
                return true;
            }

            // We need permission to save or load Area Description Files,
            // so make the request
            var requestADFIntent = Tango.GetRequestPermissionIntent("ADF_LOAD_SAVE_PERMISSION");
            StartActivityForResult(requestADFIntent, 1129);

            return false;
        }
        #endregion Tango functions

        #region Touch interaction

        /// <summary>
        /// Refuses a new wall once the current room reaches the renderer's MAX_WALL_COUNT. A null
        /// measurement adds nothing, but the state text is still refreshed. Exceptions are caught
        /// so a failed tap leaves the measurement unchanged.
        /// </summary>
        private void TapSurfaceView(float u, float v)
        {
            try
            {
                if (_tangoRoomMeasurement.WallCount >= OpenGlAugmentedRealityRenderer.MAX_WALL_COUNT)
                {
                    NotificationHelper.ShowToast(Resource.String.warning_linmit_wall_count);
                    return;
                }
                var measurement = WallMeasurement.DoWallMeasurement(u, v, _pointCloudManager.LatestPointCloud, _rgbTimestampGlThread, _displayRotation);
                if (measurement != null)
                {
                    _tangoRoomMeasurement.AddWallMeasurement(measurement);
                    AddShapeToRender(measurement);
                }
                UpdateMeasureState();
            }
            catch (System.Exception t)
            {
                t.ToString();
            }
        }

        /// <summary>
        /// Adds one shape per wall in the same order as the measurement list, which is why
        /// RemoveLastShape pairs with RemoveLastWallMeasurement in UndoMeasurement.
        /// </summary>
        private void AddShapeToRender(WallMeasurement wallMeasurement)
        {
            _renderer.AddShape(wallMeasurement.OpenGlTPlaneTransform);
        }

        #endregion

        #region Interface implementions

        /// <summary>
        /// Runs through the Runnable handed to the Tango constructor in BindTangoService.
        /// </summary>
        public void Run()
        {
            InitTango();
        }

        /// <summary>
        /// Measures only on finger lift, using coordinates normalized by the view size: a lift at x
        /// = 540 on a 1080-wide view gives u = 0.5. Returning true consumes the down event, so the
        /// view keeps receiving the gesture until its lift.
        /// </summary>
        public bool OnTouch(View view, MotionEvent motionEvent)
        {
            if (MotionEventActions.Up == motionEvent.Action)
            {
                float u = motionEvent.GetX() / view.Width;
                float v = motionEvent.GetY() / view.Height;
                TapSurfaceView(u, v);
            }
            return true;
        }
        #endregion
    }
}
