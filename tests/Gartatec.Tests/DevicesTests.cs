/*
 * Tests laser meters over Bluetooth LE, a Meazor room outline and the DXF export. Meters are
 * reached either through a paired device or through a scan collected by Scan. Each test sets an
 * OnMeasured handler, connects, and sends a reading once the device is connected. It then pumps
 * the activity thread until the handler has run. Until drives every wait, retrying its condition,
 * side effects included, until it holds or five seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using System.IO;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Gartatec.Bluetooth;
using Gartatec.Bluetooth.Dewalt;
using Gartatec.Bluetooth.Disto;
using Gartatec.Bluetooth.Dobiy;
using Gartatec.Bluetooth.Ixdalin;
using Gartatec.Bluetooth.Meazor;
using Gartatec.Fep.Export;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using Xunit;

namespace Gartatec.Tests
{
    // Part 005's devices and exports: the meters' readings and a Meazor's room outline, the DXF export.
    [Collection("Laser meter")]
    public class DevicesTests
    {
        public DevicesTests()
        {
            // xUnit builds a new instance for each test, so the shape model is initialised before
            // every test.
            FepShape.Initialize(null);
        }

        /// <summary>
        /// Gathers scan results. The list is locked because results may arrive on another thread
        /// while a test reads them under the same lock.
        /// </summary>
        class Scan : ScanCallback
        {
            public readonly List<ScanResult> Results = new List<ScanResult>();
            public override void OnScanResult(ScanCallbackType callbackType, ScanResult result) { lock (Results) Results.Add(result); }
        }

        /// <summary>
        /// Polls every 20 ms for up to five seconds, then evaluates once more, so a condition met
        /// right at the deadline still counts. It returns false on timeout.
        /// </summary>
        static bool Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000) Thread.Sleep(20);
            return done();
        }

        [Fact]
        public void IxdalinMeterReadingArrivesThroughTheMtProtocol()
        {
            // First throws if no bonded device name starts with "Ixdalin".
            var paired = BluetoothAdapter.DefaultAdapter.BondedDevices.First(d => d.Name.StartsWith("Ixdalin"));
            var device = BleDeviceFactory.CreateBleDevice(paired);
            MeasureData measured = null;
            device.OnMeasured = (d, data) => measured = data;

            Assert.True(device.Connect(new Application()));
            Assert.True(Until(() => device.BleConnectionState == BleConnectionState.Connected && LaserMeter.Send(3.25) > 0));
            // Running pending work inside the poll lets callbacks posted to the main thread
            // deliver the reading.
            Assert.True(Until(() => { ActivityThread.RunPending(); return measured != null; }));
            device.Disconnect();

            Assert.Equal(3250, measured.Length, 1);
        }

        [Theory]
        [InlineData("Ixdalin GLM 120 C x1234", true)]
        [InlineData("Ixdalin GLM50-27 CG x0042", true)]
        [InlineData("Ixdalin GLM 120 C", false)]
        public void IxdalinBleModelsAreKnownByTheirDisplayName(string name, bool known)
        {
            // Per these cases, a name passes only with the trailing " x" plus digits.
            Assert.Equal(known, IxdalinUtils.ValidateEDCName(name));
        }

        [Fact]
        public void DxfExportWritesTheRoomOutlineOnTheLevelsLayer()
        {
            IModel model = Shape.Factory.CreateModel();
            using (model.CommandMgr.Start())
            {
                // A 4000 x 3000 mm rectangle becomes the room's floor. It is added inside a
                // command that is committed.
                model.Layers[0].Rooms.Add(Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(new Size2d(4000, 3000)))));
                model.CommandMgr.Commit();
            }
            string file = Path.GetTempFileName();

            Assert.True(DxfExport.Export(file, model.Layers.ToArray(), Gartatec.Dimensions.Units.Millimeter));

            // Group code / value pairs; each LINE as "layer x1 y1 z1 x2 y2 z2".
            var pairs = File.ReadAllLines(file).Select(l => l.Trim()).Chunk(2).ToList();
            File.Delete(file);
            // Each LINE marker is paired with its index. The values of the pairs that follow it,
            // up to the next code 0, are joined with spaces and their group codes dropped.
            var lines = pairs.Select((p, i) => (p, i)).Where(e => e.p[0] == "0" && e.p[1] == "LINE")
                .Select(e => string.Join(" ", pairs.Skip(e.i + 1).TakeWhile(p => p[0] != "0").Select(p => p[1]))).ToList();
            // The outline, moved so that its corner is at the origin, in millimetres.
            Assert.Contains("1_Main Floor_Common 0.0 0.0 0.0 4000.0 0.0 0.0", lines);
            // The other three edges continue around the rectangle, so together the four asserts
            // trace the closed outline.
            Assert.Contains("1_Main Floor_Common 4000.0 0.0 0.0 4000.0 3000.0 0.0", lines);
            Assert.Contains("1_Main Floor_Common 4000.0 3000.0 0.0 0.0 3000.0 0.0", lines);
            Assert.Contains("1_Main Floor_Common 0.0 3000.0 0.0 0.0 0.0 0.0", lines);
        }

        [Theory]
        [InlineData("DW0165s", 1.5, 1500)]
        [InlineData("Dobiy", 1.234, 1234)]
        public void MeterReadingReachesTheDeviceInMillimetres(string name, double metres, double millimetres)
        {
            var scan = new Scan();
            BluetoothAdapter.DefaultAdapter.BluetoothLeScanner.StartScan(new List<ScanFilter>(), null, scan);
            Assert.True(Until(() => { lock (scan.Results) return scan.Results.Any(r => r.Device.Name.StartsWith(name)); }));
            var result = scan.Results.First(r => r.Device.Name.StartsWith(name));
            // The creators are tried in order, and the first that returns a device for this scan
            // result is used.
            var device = new BleDeviceCreator[] { new DistoDeviceCreator(), new DewaltDeviceCreator(), new DobiyDeviceCreator() }
                .Select(c => c.CreateBleDevice(result)).First(d => d != null);
            MeasureData measured = null;
            device.OnMeasured = (d, data) => measured = data;

            device.Connect(null);
            // Notifications are switched on half a second after the services are found.
            Assert.True(Until(() => device.BleConnectionState == BleConnectionState.Connected && LaserMeter.Send(metres) > 0));
            Assert.True(Until(() => { ActivityThread.RunPending(); return measured != null; }));
            device.Disconnect();

            // For example, 1.234 m sent arrives as 1234 mm, within three decimals.
            Assert.Equal(millimetres, measured.Length, 3);
        }

        // A Meazor's room outline, as its frames arrive: ends close together are joined (MiscJobsTests draws one whose
        // ends are apart).
        [Fact]
        public void AnOutlineEndingCloseToItsStartEndsOnIt()
        {
            // Ends 10 cm apart: the last corner is taken for the first.
            const string corners = "0,0 4,0 4,-3 0,-3 0,-0.1";
            var scan = new Scan();
            BluetoothAdapter.DefaultAdapter.BluetoothLeScanner.StartScan(new List<ScanFilter>(), null, scan);
            Assert.True(Until(() => { lock (scan.Results) return scan.Results.Any(r => r.Device.Name.StartsWith("Meazor")); }));
            var device = new MeazorDeviceCreator().CreateBleDevice(scan.Results.First(r => r.Device.Name.StartsWith("Meazor")).Device);
            MeasureData measured = null;
            device.OnMeasured = (d, data) => measured = data;
            // Invariant parsing keeps "-0.1" and "4" independent of the test machine's locale.
            // Each corner becomes an (x, y) pair in metres.
            var room = corners.Split(' ').Select(c => c.Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray())
                .Select(c => (c[0], c[1])).ToList();

            device.Connect(null);
            // Sent once: a second frame close behind would join the first.
            int sent = 0;
            // The sent > 0 check short-circuits once a frame has gone out, so later polls do not
            // send again.
            Assert.True(Until(() => sent > 0 || device.BleConnectionState == BleConnectionState.Connected && (sent = LaserMeter.SendRoom(room)) > 0));
            Assert.True(Until(() => { ActivityThread.RunPending(); return measured != null; }));
            device.Disconnect();

            Assert.Equal(MeasureDataType.Room, measured.Type);
            // Five corners remain: the near-closing corner is replaced by the start, not dropped.
            Assert.Equal(5, measured.RoomData.Count);
            Assert.Equal(measured.RoomData[0], measured.RoomData[^1]);
            // (4, -3) m is at (4000, -3000) mm.
            Assert.Equal(4000, measured.RoomData[2].X, 10.0);
            // A 10 mm tolerance allows for rounding in the frame's encoding.
            Assert.Equal(-3000, measured.RoomData[2].Y, 10.0);
        }
    }
}
