using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Gartatec.Bluetooth;
using Gartatec.Bluetooth.Dewalt;
using Gartatec.Bluetooth.Disto;
using Gartatec.Bluetooth.Dobiy;
using Xunit;

namespace Gartatec.Tests
{
    [Collection("Laser meter")]
    public class AndroidGraphicsTests
    {
        class Scan : ScanCallback
        {
            public readonly List<ScanResult> Results = new List<ScanResult>();
            public override void OnScanResult(ScanCallbackType callbackType, ScanResult result) { lock (Results) Results.Add(result); }
        }

        static bool Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000) Thread.Sleep(20);
            return done();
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
            var device = new BleDeviceCreator[] { new DistoDeviceCreator(), new DewaltDeviceCreator(), new DobiyDeviceCreator() }
                .Select(c => c.CreateBleDevice(result)).First(d => d != null);
            MeasureData measured = null;
            device.OnMeasured = (d, data) => measured = data;

            device.Connect(null);
            // Notifications are switched on half a second after the services are found.
            Assert.True(Until(() => device.BleConnectionState == BleConnectionState.Connected && LaserMeter.Send(metres) > 0));
            Assert.True(Until(() => { ActivityThread.RunPending(); return measured != null; }));
            device.Disconnect();

            Assert.Equal(millimetres, measured.Length, 3);
        }
    }
}
