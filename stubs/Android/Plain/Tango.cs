// Plain stand-in for the Tango SDK (Com.Google.Atap.Tangoservice, Com.Projecttango.Tangosupport): a device that
// stands still in the middle of a box room (Tango.StandInRoomWidth x StandInRoomDepth metres, camera at
// StandInCameraHeight). Its camera is panoramic: u runs once round the room, v from 45 degrees up to 45 down. The
// service binds at once, every pose is valid and the device frame is the area frame (x right, y ahead, z up); the
// depth sensor reports the room's walls, floor and ceiling as planes.
using System;
using System.Collections.Generic;
using global::Android.Content;

namespace Com.Google.Atap.Tangoservice
{
    public class Tango : Java.Lang.Object
    {
        public static double StandInRoomWidth { get; set; } = 4;
        public static double StandInRoomDepth { get; set; } = 5;
        public static double StandInCameraHeight { get; set; } = 1.2;

        private const int StandInCoreVersion = 13636;

        private readonly Context context;
        private TangoUpdateCallback listener;
        private double time;

        public Tango(Context context, Java.Lang.IRunnable onReady)
        {
            this.context = context;
            global::Android.App.ActivityThread.Post(onReady.Run);
        }

        public static int GetVersion(Context context) => StandInCoreVersion;

        public static bool HasPermission(Context context, string permissionType) => true;

        public static Intent GetRequestPermissionIntent(string permissionType) => new Intent("android.intent.action.REQUEST_TANGO_PERMISSION");

        public TangoConfig GetConfig(int configType) => new TangoConfig();

        public void Connect(TangoConfig config) { }

        public void Disconnect() => listener = null;

        public void DisconnectCamera(int cameraId) { }

        public void ConnectTextureId(int cameraId, int textureId) { }

        /// <summary>
        /// The device starts sending: a colour frame and a depth frame.
        /// </summary>
        public void ConnectListener(IList<TangoCoordinateFramePair> framePairs, TangoUpdateCallback callback)
        {
            listener = callback;
            global::Android.App.ActivityThread.Post(() =>
            {
                listener?.OnFrameAvailable(TangoCameraIntrinsics.TangoCameraColor);
                listener?.OnPointCloudAvailable(TangoPointCloudData.OfRoom(NextTimestamp()));
            });
        }

        public double UpdateTexture(int cameraId) => NextTimestamp();

        public TangoPoseData GetPoseAtTime(double timestamp, TangoCoordinateFramePair framePair) =>
            new TangoPoseData { StatusCode = TangoPoseData.PoseValid, Timestamp = timestamp };

        public string SaveAreaDescription() => Guid.NewGuid().ToString();

        private double NextTimestamp() => time += 1.0 / 30;

        public abstract class TangoUpdateCallback : Java.Lang.Object
        {
            public virtual void OnFrameAvailable(int cameraId) { }

            public virtual void OnPointCloudAvailable(TangoPointCloudData pointCloud) { }
        }
    }

    public class TangoConfig : Java.Lang.Object
    {
        public const int ConfigTypeDefault = 0;
        public const int TangoDepthModePointCloud = 0;

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutBoolean(string key, bool value) => values[key] = value;

        public void PutInt(string key, int value) => values[key] = value;
    }

    public class TangoCameraIntrinsics : Java.Lang.Object
    {
        public const int TangoCameraColor = 0;

        public int Width { get; set; } = 1920;
        public int Height { get; set; } = 1080;
        public double Fx { get; set; } = 1040;
        public double Fy { get; set; } = 1040;
        public double Cx { get; set; } = 960;
        public double Cy { get; set; } = 540;
    }

    public class TangoCoordinateFramePair : Java.Lang.Object
    {
        public TangoCoordinateFramePair(int baseFrame, int targetFrame)
        {
            BaseFrame = baseFrame;
            TargetFrame = targetFrame;
        }

        public int BaseFrame { get; }
        public int TargetFrame { get; }
    }

    public class TangoPoseData : Java.Lang.Object
    {
        public const int CoordinateFrameStartOfService = 1;
        public const int CoordinateFrameAreaDescription = 2;
        public const int CoordinateFrameDevice = 4;
        public const int CoordinateFrameCameraColor = 7;
        public const int CoordinateFrameCameraDepth = 8;
        public const int PoseValid = 1;

        public int StatusCode { get; set; }
        public double Timestamp { get; set; }
    }

    /// <summary>
    /// One depth frame: the surfaces the stand-in's sensor sees, as planes a·x + b·y + c·z + d = 0
    /// around the device, with their outward normals (a, b, c) pointing at it.
    /// </summary>
    public class TangoPointCloudData : Java.Lang.Object
    {
        public double Timestamp { get; set; }

        internal List<double[]> Planes { get; } = new List<double[]>();

        internal static TangoPointCloudData OfRoom(double timestamp)
        {
            double w = Tango.StandInRoomWidth / 2, d = Tango.StandInRoomDepth / 2, h = Tango.StandInCameraHeight;
            var data = new TangoPointCloudData { Timestamp = timestamp };
            data.Planes.Add(new[] { -1.0, 0, 0, w });   // right wall, x = w
            data.Planes.Add(new[] { 1.0, 0, 0, w });    // left wall, x = -w
            data.Planes.Add(new[] { 0, -1.0, 0, d });   // front wall, y = d
            data.Planes.Add(new[] { 0, 1.0, 0, d });    // back wall, y = -d
            data.Planes.Add(new[] { 0, 0, 1.0, h });    // floor, z = -h
            return data;
        }
    }

    public class TangoException : Java.Lang.Exception
    {
        public TangoException(string message) : base(message) { }
    }

    public class TangoErrorException : TangoException
    {
        public TangoErrorException(string message) : base(message) { }
    }

    public class TangoOutOfDateException : TangoException
    {
        public TangoOutOfDateException(string message) : base(message) { }
    }

    public class TangoInvalidException : TangoException
    {
        public TangoInvalidException(string message) : base(message) { }
    }
}

namespace Com.Projecttango.Tangosupport
{
    using Com.Google.Atap.Tangoservice;

    public static class TangoSupport
    {
        public const int TangoSupportEngineTango = 1;
        public const int TangoSupportEngineOpengl = 2;

        public static void Initialize() { }

        /// <summary>
        /// Turned a quarter (rotation 1 or 3) the image is as tall as it was wide.
        /// </summary>
        public static TangoCameraIntrinsics GetCameraIntrinsicsBasedOnDisplayRotation(int cameraId, int displayRotation)
        {
            var i = new TangoCameraIntrinsics();
            if (displayRotation % 2 == 1)
            {
                i = new TangoCameraIntrinsics { Width = i.Height, Height = i.Width, Fx = i.Fy, Fy = i.Fx, Cx = i.Cy, Cy = i.Cx };
            }
            return i;
        }

        /// <summary>
        /// The device never moves, so every frame is the area frame: the identity.
        /// </summary>
        public static TangoMatrixTransformData GetMatrixTransformAtTime(double timestamp, int baseFrame, int targetFrame, int baseEngine, int targetEngine, int displayRotation)
        {
            var m = new float[16];
            m[0] = m[5] = m[10] = m[15] = 1;
            return new TangoMatrixTransformData { StatusCode = TangoPoseData.PoseValid, Timestamp = timestamp, Matrix = m };
        }

        /// <summary>
        /// The nearest surface the ray through (u, v) of the panoramic camera meets, with the point
        /// where it meets it; null when it meets none.
        /// </summary>
        public static IntersectionPointPlaneModelPair FitPlaneModelNearPoint(TangoPointCloudData pointCloud, float u, float v, int displayRotation)
        {
            double yaw = (u - 0.5) * 2 * Math.PI, pitch = (0.5 - v) * Math.PI / 2;
            double[] ray = { Math.Sin(yaw), Math.Cos(yaw), Math.Tan(pitch) };
            IntersectionPointPlaneModelPair nearest = null;
            double nearestDistance = double.MaxValue;
            foreach (var p in pointCloud.Planes)
            {
                double facing = p[0] * ray[0] + p[1] * ray[1] + p[2] * ray[2];
                if (facing >= 0) continue;
                double t = p[3] / -facing;
                if (t < nearestDistance)
                {
                    nearestDistance = t;
                    nearest = new IntersectionPointPlaneModelPair
                    {
                        IntersectionPoint = new[] { ray[0] * t, ray[1] * t, ray[2] * t },
                        PlaneModel = (double[])p.Clone()
                    };
                }
            }
            return nearest;
        }
    }

    public class TangoMatrixTransformData : Java.Lang.Object
    {
        public int StatusCode { get; set; }
        public double Timestamp { get; set; }
        public float[] Matrix { get; set; }
    }

    public class IntersectionPointPlaneModelPair : Java.Lang.Object
    {
        public double[] IntersectionPoint { get; set; }
        public double[] PlaneModel { get; set; }
    }

    public class TangoPointCloudManager : Java.Lang.Object
    {
        private TangoPointCloudData latest;

        public void UpdatePointCloud(TangoPointCloudData pointCloud) => latest = pointCloud;

        public TangoPointCloudData LatestPointCloud => latest;
    }
}
