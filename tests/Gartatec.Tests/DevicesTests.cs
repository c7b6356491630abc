using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using System.IO;
using Android.Bluetooth;
using Gartatec.Bluetooth;
using Gartatec.Bluetooth.Ixdalin;
using Gartatec.Fep.Export;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using Xunit;

namespace Gartatec.Tests
{
    // Part 005's devices and exports: the Ixdalin meter through the MT protocol, the DXF export.
    [Collection("Laser meter")]
    public class DevicesTests
    {
        public DevicesTests()
        {
            FepShape.Initialize(null);
        }

        static bool Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000) Thread.Sleep(20);
            return done();
        }

        [Fact]
        public void IxdalinMeterReadingArrivesThroughTheMtProtocol()
        {
            var paired = BluetoothAdapter.DefaultAdapter.BondedDevices.First(d => d.Name.StartsWith("Ixdalin"));
            var device = BleDeviceFactory.CreateBleDevice(paired);
            MeasureData measured = null;
            device.OnMeasured = (d, data) => measured = data;

            Assert.True(device.Connect(new Application()));
            Assert.True(Until(() => device.BleConnectionState == BleConnectionState.Connected && LaserMeter.Send(3.25) > 0));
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
            Assert.Equal(known, IxdalinUtils.ValidateEDCName(name));
        }

        [Fact]
        public void DxfExportWritesTheRoomOutlineOnTheLevelsLayer()
        {
            IModel model = Shape.Factory.CreateModel();
            using (model.CommandMgr.Start())
            {
                model.Layers[0].Rooms.Add(Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(new Size2d(4000, 3000)))));
                model.CommandMgr.Commit();
            }
            string file = Path.GetTempFileName();

            Assert.True(DxfExport.Export(file, model.Layers.ToArray(), Gartatec.Dimensions.Units.Millimeter));

            // Group code / value pairs; each LINE as "layer x1 y1 z1 x2 y2 z2".
            var pairs = File.ReadAllLines(file).Select(l => l.Trim()).Chunk(2).ToList();
            File.Delete(file);
            var lines = pairs.Select((p, i) => (p, i)).Where(e => e.p[0] == "0" && e.p[1] == "LINE")
                .Select(e => string.Join(" ", pairs.Skip(e.i + 1).TakeWhile(p => p[0] != "0").Select(p => p[1]))).ToList();
            // The outline, moved so that its corner is at the origin, in millimetres.
            Assert.Contains("1_Main Floor_Common 0.0 0.0 0.0 4000.0 0.0 0.0", lines);
            Assert.Contains("1_Main Floor_Common 4000.0 0.0 0.0 4000.0 3000.0 0.0", lines);
            Assert.Contains("1_Main Floor_Common 4000.0 3000.0 0.0 0.0 3000.0 0.0", lines);
            Assert.Contains("1_Main Floor_Common 0.0 3000.0 0.0 0.0 0.0 0.0", lines);
        }
    }
}
