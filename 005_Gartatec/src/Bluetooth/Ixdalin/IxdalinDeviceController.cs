/*
 * Drives a laser meter over a vendor measuring protocol and turns its messages into millimetre
 * values for MeasureAction. Init tears down any earlier protocol, creates a BLE or non-BLE
 * protocol for the connection, registers this class as observer and, 500 ms later, sends one
 * message turning automatic sync on, its type chosen from the device name. OnEvent receives every
 * protocol event, resets on fatal errors, skips the first input message after Init, and passes
 * measurement results to BroadcastMeasurement, which drops non-positive values and multiplies by
 * 1000.
 */
using Android.Util;
using Com.Ixdalin.Mtprotocol;
using Com.Ixdalin.Mtprotocol.Glm100C;
using Com.Ixdalin.Mtprotocol.Glm100C.Connection;
using Com.Ixdalin.Mtprotocol.Glm100C.Event;
using Com.Ixdalin.Mtprotocol.Glm100C.Message.Edc;
using Com.Ixdalin.Mtprotocol.Glm100C.Message.Sync;
using Com.Ixdalin.Mtprotocol.Thermo.Message.Edct;
using System;
using System.Threading.Tasks;

namespace Gartatec.Bluetooth.Ixdalin
{
    using Log = Android.Util.Log;

    public class IxdalinDeviceController : Java.Lang.Object, IMtProtocolMTProtocolEventObserver
    {
        private const string TAG = "GLMDeviceController"; // 通知訊息類別名稱 GLM 指新型号 100C

        private string _deviceName; // 裝置名稱
        private IMtProtocol _protocol; // Bosh G 系列協定

        /// <summary>
        /// Set by Init; the first Sync, EDC or EDCT input message afterwards is swallowed as the
        /// reply to the auto-sync request, and any other event clears it.
        /// </summary>
        private bool _initSyncRequest = false; // 初始化請求
        /// <summary>
        /// Cleared while a request is outstanding and set again by every protocol event, so only
        /// one request goes out at a time.
        /// </summary>
        private bool _ready = false; // 可用

        // 量測值更新代理對象
        public Action<float> MeasureAction { get; set; }

        // 客端是否能使用 Protocol 來下指令給 GLM100C
        private bool Ready => _protocol != null && _ready;

        /// <summary>
        /// 初始化裝置控制器。
        /// </summary>
        /// <param name="deviceName">裝置名稱。</param>
        /// <param name="connection">裝置連線。</param>
        public void Init(string deviceName, IMtAsyncConnection connection)
        {
            // Called first so a repeated Init removes the observer from the earlier protocol
            // instead of leaving two protocols reporting here.
            Destory();

            _deviceName = deviceName;
            _protocol = CreateMtProtocol(connection);
            _protocol.AddObserver(this);
            _protocol.SetTimeout(5000);
            _protocol.Initialize(connection);

            _ready = true;
            _initSyncRequest = true;

            // The auto-sync request goes out 500 ms later on a thread-pool task; if Destory runs
            // first, Ready is false and nothing is sent.
            Task.Run(async () =>
            {
                await Task.Delay(500);
                TurnAutoSyncOn();
            });
        }

        private IMtProtocol CreateMtProtocol(IMtAsyncConnection connection)
        {
            // A BLE connection gets the BLE protocol implementation; any other connection gets the
            // default one.
            if (connection is IxdalinBleConnection)
                return new MtProtocolBLEImpl();

            return new MtProtocolImpl();
        }

        public void Destory()
        {
            if (_protocol != null)
            {
                _protocol.RemoveObserver(this);
                _protocol.Destroy();
                _protocol = null;
            }
        }

        private void TurnAutoSyncOn()
        {
            // 客端可否存取 mtProtocol 交換資料
            if (Ready == false)
                return;

            // Cleared before sending so no second request goes out until OnEvent sets it again.
            _ready = false;

            // 判斷讀取模式
            if (IxdalinUtils.ValidateGLM100Name(_deviceName))
            {
                SyncOutputMessage message = new SyncOutputMessage
                {
                    SyncControl = 1 // ON
                };
                _protocol.SendMessage(message);
            }
            else if (IxdalinUtils.ValidateEDCName(_deviceName))
            {
                EDCOutputMessage message = new EDCOutputMessage();
                message.SyncControl = 1; // ON
                message.DevMode = 0; // EDC 模式
                _protocol.SendMessage(message);
            }
            else if (IxdalinUtils.ValidateGISName(_deviceName))
            {
                EDCTOutputMessage message = new EDCTOutputMessage();
                message.SyncControl = 1;
                message.RemoteMode = 1;
                message.RemoteCtrlData = 20;
                _protocol.SendMessage(message);
            }
        }

        // 實作 IMtProtocolMTProtocolEventObserver 通道事件。
        public void OnEvent(IMtProtocolMTProtocolEvent protocolEvent)
        {
            // Any event, errors and timeouts included, marks the protocol usable again.
            _ready = true;

            if (protocolEvent is MtProtocolFatalErrorEvent)
            {
                // 在O3, O4模式下 _protocol.reset(); 會因沒有SendMessage();導致等待回應Timeout
                _protocol.Reset();
            }
            else if (protocolEvent is MtProtocolRequestTimeoutEvent)
            {
            }
            else if (protocolEvent is MtProtocolReceiveMessageEvent receiveMessageEvent)
            {
                IMtMessage m = receiveMessageEvent.Message;

                if (m is SyncInputMessage theMessage)
                {
                    // 第一次初始化請求就是要求同步
                    if (_initSyncRequest)
                    {
                        _initSyncRequest = false;
                        return;
                    }

                    Log.Debug(TAG, "SyncInputMessageReceived: " + theMessage.ToString());

                    // Only single-measurement results are forwarded, and only once the laser is
                    // off.
                    if (theMessage.Mode == SyncInputMessage.MeasModeSingle) // Single Measure Mode
                    {
                        // 若 LaserOn 為1，代表正在量測中。
                        if (theMessage.LaserOn == 0)
                            BroadcastMeasurement(theMessage.Result);
                    }
                }
                else if (m is EDCInputMessage edcInputMessage)
                {
                    // 第一次初始化請求就是要求同步
                    if (_initSyncRequest)
                    {
                        _initSyncRequest = false;
                        return;
                    }

                    Log.Debug(TAG, "EDCInputMessageReceived: " + edcInputMessage.ToString());

                    // Both single and continuous distance results are forwarded, so continuous
                    // mode can send a stream of values.
                    if (edcInputMessage.DevMode == EDCInputMessage.ModeSingleDistance || edcInputMessage.DevMode == EDCInputMessage.ModeContinuousDistance) // Spot, Continouous Mode
                    {
                        BroadcastMeasurement(edcInputMessage.Result);
                    }
                }
                else if (m is EDCTInputMessage edctInputMessage)
                {
                    // 第一次初始化請求就是要求同步
                    if (_initSyncRequest)
                    {
                        _initSyncRequest = false;
                        return;
                    }

                    if (edctInputMessage.PacketNum == 1) // 凡手動量測量之型態先設成第一筆。
                        BroadcastMeasurement(edctInputMessage.Result);
                }
                else
                {
                    Log.Debug(TAG, "Received Unknown message");
                }
            }
            else
            {
                Log.Debug(TAG, "Received Unknown message");
            }

            // Reached by every path except the three early returns, so whatever event comes first
            // after Init ends the one-time skip.
            _initSyncRequest = false;
        }

        // 廣播量測 毫米
        private void BroadcastMeasurement(float value)
        {
            Console.WriteLine($"BroadcastMeasurement: {value}");

            // Zero or negative results count as failed and are dropped; 0.0 produces nothing while
            // 1.234 becomes 1234.
            if (value <= 0.0f) // 失敗
                return;

            // 單位 mm
            MeasureAction?.Invoke(value * 1000.0f);
        }
    }
}
