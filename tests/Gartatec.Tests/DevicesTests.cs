using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Gartatec.Bluetooth;
using Gartatec.Bluetooth.Ixdalin;
using Xunit;

namespace Gartatec.Tests
{
    // Part 005's devices and exports: the Ixdalin meter through the MT protocol, the DXF export.
    [Collection("Laser meter")]
    public class DevicesTests
    {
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
            var device = new IxdalinDeviceCreator().CreateBleDevice(paired);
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
    }
}
