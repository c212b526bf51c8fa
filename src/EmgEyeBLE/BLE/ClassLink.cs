/*
 * Opens a Bluetooth LE link to the device chosen from stGatt.Adv, looks up one fixed service and
 * characteristic by UUID, hooks FormMain.CharValueChanged to it and turns on notifications, and
 * then offers writes, closing and an open check. Each WinRT async call is polled with 500 ms
 * sleeps until it reports Completed, or gives up with null or false on Error, so every public call
 * blocks its caller. On the receive side, RecvData walks the byte buffer in stDev.Recv.Raw. It
 * drops bytes until one is STX, then picks a ClassLinkCmd check by the command byte at index 1,
 * and repeats until a check reports true or too few bytes remain.
 */
#region "BLE制御クラス"
using System;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using System.Threading;
using System.Linq;
using System.Windows.Forms;

namespace EmgEyeBLE.BLE
{
    /// <summary>
    /// Holds no fields, so callers create a fresh instance for each call and keep all link state in
    /// the Gatt and DevInfo structs they pass by ref.
    /// </summary>
    class ClassLink
    {
        #region 内部制御関数
        /// <summary>
        /// BluetoothLEDeviceオブジェクトの取得
        /// </summary>
        /// <param name="stGatt">ギャット制御</param>
        /// <returns>BluetoothLEDeviceオブジェクト</returns>
        private BluetoothLEDevice GetBluetoothLEDev(
                        ref ClassLinkSturct.Gatt stGatt)
        {
            UInt64 ulBtAddr;

            // SelectPos of -1 means no advertised device is selected; the prompt appears even when
            // the caller asked for silent errors, because this method takes no bDisp flag.
            if (stGatt.Adv.SelectPos == -1)
            {
                MessageBox.Show("デバイスを選択して下さい",
                                "確認",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return (null);
            }

            // The selected advertisement supplies the 64-bit Bluetooth address used to open the
            // device.
            ulBtAddr = stGatt.Adv.ArgsList[stGatt.Adv.SelectPos].BluetoothAddress;

            var AsyncResult = BluetoothLEDevice.FromBluetoothAddressAsync(ulBtAddr);
            // Polls the status every 500 ms instead of awaiting, so the calling thread stays
            // blocked until the device object is ready.
            while (AsyncResult.Status != Windows.Foundation.AsyncStatus.Completed)
            {
                if (AsyncResult.Status == Windows.Foundation.AsyncStatus.Error)
                {
                    return (null);
                }
                Thread.Sleep(500);
            }
            return (AsyncResult.GetResults());
        }

        /// <summary>
        /// GattDeviceServicesResultオブジェクトの取得
        /// </summary>
        /// <param name="BleDev">BluetoothLEDeviceオブジェクト</param>
        /// <returns>GattDeviceServicesResultオブジェクト</returns>
        private GattDeviceServicesResult GetDevServ(
                        ref BluetoothLEDevice BleDev)
        {
            // Asks the device for its GATT services, polled the same way as the device lookup; a
            // status of Error gives null.
            var servicesResult = BleDev.GetGattServicesAsync();
            while (servicesResult.Status != Windows.Foundation.AsyncStatus.Completed)
            {
                if (servicesResult.Status == Windows.Foundation.AsyncStatus.Error)
                {
                    return (null);
                }
                Thread.Sleep(500);
            }
            return (servicesResult.GetResults());
        }

        /// <summary>
        /// デバイスサービスからのキャラクタリスティク情報取得
        /// </summary>
        /// <param name="GattDevServ">GattDeviceServicesResultオブジェクト</param>
        /// <param name="bDisp">『エラーメッセージ』の表示有無</param>
        /// <returns>GattCharacteristicsResultオブジェクト</returns>
        private GattCharacteristicsResult GetCharAsyncResult(
                        GattDeviceServicesResult GattDevServ,
                        bool bDisp)
        {
            var uuidServ = Guid.Parse("49535343-fe7d-4ae5-8fa9-9fafd205e455");

            Windows.Foundation.IAsyncOperation<GattCharacteristicsResult> CharAsyncResult;
            try
            {
                // Single requires exactly one service with this UUID; none or more than one
                // throws, which is caught below and turned into null.
                CharAsyncResult = GattDevServ.Services.Single(gattServ => gattServ.Uuid == uuidServ).GetCharacteristicsAsync();
            }
            catch(Exception ex)
            {
                // The error box appears only when bDisp is true; the relink code passes false so
                // that reconnect attempts run without dialogs.
                if (bDisp)
                {
                    MessageBox.Show(ex.Message,
                                    "エラー",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
                return (null);
            }

	        while (CharAsyncResult.Status != Windows.Foundation.AsyncStatus.Completed)
	        {
		        if (CharAsyncResult.Status == Windows.Foundation.AsyncStatus.Error)
		        {
			        return (null);
		        }
		        Thread.Sleep(500);
	        }
            return (CharAsyncResult.GetResults());
        }

        /// <summary>
        /// キャラクタリスティック情報取得処理
        /// </summary>
        /// <param name="stGatt">ギャット制御</param>
        /// <param name="GattDevServ">GattDeviceServicesResultオブジェクト</param>
        /// <param name="bDisp">『エラーメッセージ』の表示有無</param>
        /// <returns>処理結果</returns>
        private bool GetChar(
                        ref ClassLinkSturct.Gatt stGatt,
                        GattDeviceServicesResult GattDevServ,
                        bool bDisp)
        {
            var uuidChar = Guid.Parse("49535343-1e4d-4bd9-ba61-23c647249616");

            // A null here covers both a missing service and a characteristic query that ended in
            // Error.
            GattCharacteristicsResult result = GetCharAsyncResult(GattDevServ, bDisp);
            if (result == null)
            {
                return (false);
            }

            // Single throws if the characteristic is absent or appears more than once, and this
            // method does not catch that exception.
            stGatt.Char = result.Characteristics.Single(gattChar => gattChar.Uuid == uuidChar);
            // The handler is attached before notifications are enabled, so values the device
            // notifies once the descriptor write completes already have a receiver.
            stGatt.Char.ValueChanged += FormMain.CharValueChanged;

            // Writes the Client Characteristic Configuration descriptor with Notify so that the
            // device starts pushing values; the result is true only when this write reports
            // Success.
            var resCfg = stGatt.Char.WriteClientCharacteristicConfigurationDescriptorAsync(
                GattClientCharacteristicConfigurationDescriptorValue.Notify);
            while (resCfg.Status != Windows.Foundation.AsyncStatus.Completed)
            {
                if (resCfg.Status == Windows.Foundation.AsyncStatus.Error)
                {
                    return (false);
                }
                Thread.Sleep(500);
            }
            if (resCfg.GetResults() != GattCommunicationStatus.Success)
            {
                return (false);
            }
            return (true);
        }
        #endregion

        #region 公開関数
        /// <summary>
        /// BLEのオープン処理
        /// </summary>
        /// <param name="stGatt">ギャット転送先</param>
        /// <param name="bDisp">『エラーメッセージ』の表示有無</param>
        /// <returns>処理結果</returns>
        public bool OpenBluetoothLE(
                        ref ClassLinkSturct.Gatt stGatt,
                        bool bDisp)
        {
            // Order matters: device, then services, then characteristic. A failure at any step
            // returns false; only the last step sets stGatt.Char, before it enables notifications,
            // so a failure there leaves the new characteristic in stGatt.Char.
            BluetoothLEDevice BleDev = GetBluetoothLEDev(ref stGatt);
            if(BleDev == null)
            {
                return (false);
            }

            // The device object is passed by ref only so its services can be queried; it is not
            // stored in stGatt.
            GattDeviceServicesResult GattDevServ = GetDevServ(ref BleDev);
            if (GattDevServ == null)
            {
                return (false);
            }

            return(GetChar(ref stGatt, GattDevServ, bDisp));
        }

        /// <summary>
        /// BLEのクローズ処理
        /// </summary>
        /// <param name="stGatt">ギャット転送先</param>
        /// <param name="bDisp">『エラーメッセージ』の表示有無</param>
        public void CloseBluetoothLE(
                        ref ClassLinkSturct.Gatt stGatt,
                        bool bDisp)
        {
            if (stGatt.Char != null)
            {
                try
                {
                    // Disposing the characteristic's service ends the GATT session. If Dispose
                    // throws, Char is not cleared and stays non-null.
                    stGatt.Char.Service.Dispose();
                    stGatt.Char = null;
                }
                catch (Exception ex)
                {
                    if (bDisp)
                    {
                        MessageBox.Show(ex.Message,
                                        "エラー",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// BLEのオープンチェック
        /// </summary>
        /// <param name="stGatt">ギャット制御</param>
        /// <returns>オープン結果</returns>
        public bool CheckBluetoothLEOpen(
                        ref ClassLinkSturct.Gatt stGatt)
        {
            bool bRet = false;

            try
            {
                // Used as a probe: any exception, including a NullReferenceException when Char is
                // null after a close, gives false, and a normal return counts as open.
                String sVal = stGatt.Char.Service.ToString();
                bRet = true;
            }
            catch (Exception)
            {
            }
            return (bRet);
        }

        /// <summary>
        /// キャラクタリスティックへの書込み処理
        /// </summary>
        /// <param name="stGatt">ギャット制御</param>
        /// <param name="hData">書込みデータ</param>
        /// <returns>処理結果</returns>
        public bool SendData(ref ClassLinkSturct.Gatt stGatt, byte[] hData)
        {
            if (stGatt.Char == null)
            {
                return (false);
            }

            // Only the Write property is accepted, so a characteristic that allows only
            // write-without-response is refused here.
            if (!stGatt.Char.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Write))
            {
                return (false);
            }

            var writer = new Windows.Storage.Streams.DataWriter();
            // Byte order matters only for multi-byte numbers; WriteBytes sends hData in the order
            // given.
            writer.ByteOrder = Windows.Storage.Streams.ByteOrder.LittleEndian;
            writer.WriteBytes(hData);

            // DetachBuffer hands the written bytes to WriteValueAsync as one buffer; the result is
            // true only on a Success status.
            var resWrite = stGatt.Char.WriteValueAsync(writer.DetachBuffer());
            while (resWrite.Status != Windows.Foundation.AsyncStatus.Completed)
            {
                if (resWrite.Status == Windows.Foundation.AsyncStatus.Error)
                {
                    return (false);
                }
                Thread.Sleep(500);
            }
            if(resWrite.GetResults() != GattCommunicationStatus.Success)
            {
                return (false);
            }
            return (true);
        }
        #endregion

        #region 解析関数
        /// <summary>
        /// 受信データのチェック処理
        /// </summary>
        /// <param name="stDev">デバイス制御</param>
        /// <returns>判定結果</returns>
        bool CheckRecvData(
                        ref ClassLinkSturct.DevInfo stDev)
        {
            bool bRet = false;

            // Returns true for "skip": the buffer is empty, or its first byte is not STX and has
            // been dropped. False means Data[0] is STX and a frame can be dispatched. For example,
            // Len 5 with a non-STX head shifts the bytes left by one, leaves Len 4 and returns
            // true.
            if (stDev.Recv.Raw.Len < 1)
            {
                bRet = true;
            }
            else
            {
                if (stDev.Recv.Raw.Data[0] != LinkDef.STX)
                {
                    Array.Copy(stDev.Recv.Raw.Data, 1,
                               stDev.Recv.Raw.Data, 0,
                               (int)stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len--;
                    bRet = true;
                }
            }
            return (bRet);
        }

        /// <summary>
        /// データ解析処理
        /// </summary>
        /// <param name="stDev">デバイス制御</param>
        /// <param name="stGatt">BluetoothLEデバイスステータス</param>
        /// <returns>判定結果</returns>
        bool DivRecvData(
                        ref ClassLinkSturct.DevInfo stDev,
                        ref ClassLinkSturct.Gatt stGatt)
        {
            ClassLinkCmd cLnkCmd = new ClassLinkCmd();
            bool bRet = false;

            // Data[1] is the command byte that follows the STX at Data[0].
            switch (stDev.Recv.Raw.Data[1])
            {
                //スタートコマンド
                case LinkDef.UINT8_CMD_START:
                    bRet = cLnkCmd.CheckStartCmd(ref stDev);
                    break;
                //ストップコマンド
                case LinkDef.UINT8_CMD_STOP:
                    bRet = cLnkCmd.CheckStopCmd(ref stDev);
                    break;
                //バージョン確認コマンド
                case LinkDef.UINT8_CMD_VERSION_REQ:
                    bRet = cLnkCmd.CheckVerCmd(ref stDev);
                    break;
                //ackコマンド
                case LinkDef.UINT8_CMD_ACK:
                    bRet = cLnkCmd.CheckAckCmd(ref stDev);
                    // ProcAckCmdType runs only when CheckAckCmd returns false, and it is the only
                    // handler here that also receives stGatt.
                    if (!bRet)
                    {
                        cLnkCmd.ProcAckCmdType(ref stDev, ref stGatt);
                    }
                    break;
                //電池残量確認コマンド
                case LinkDef.UINT8_CMD_AH_REQ:
                    bRet = cLnkCmd.CheckAhCmd(ref stDev);
                    break;
                //conf送信コマンド
                case LinkDef.UINT8_CMD_CONF_READ_ALL_REQ:
                    bRet = cLnkCmd.CheckAllConfReadCmd(ref stDev);
                    break;
                //SRAMエラー発生コマンド
                case LinkDef.UINT8_CMD_ERR_SRAM:
                    bRet = cLnkCmd.CheckSramErrCmd(ref stDev);
                    break;
                //FLASHエラー発生コマンド
                case LinkDef.UINT8_CMD_ERR_FLASH:
                    bRet = cLnkCmd.CheckFlashErrCmd(ref stDev);
                    break;
                //不正モード発生コマンド
                case LinkDef.UINT8_CMD_ERR_MODE:
                    bRet = cLnkCmd.CheckModeErrCmd(ref stDev);
                    break;

                default:
                    //データ送出コマンド(ショート)
                    if ((stDev.Recv.Raw.Data[1] & LinkDef.UINT8_CMD_MASK) == LinkDef.UINT8_CMD_DATA_SHORT)
                    {
                        bRet = cLnkCmd.CheckShortDataCmd(ref stDev);
                    }
                    //データ送出コマンド(ロング)
                    else if ((stDev.Recv.Raw.Data[1] & LinkDef.UINT8_CMD_MASK) == LinkDef.UINT8_CMD_DATA_LONG)
                    {
                        bRet = cLnkCmd.CheckLongDataCmd(ref stDev);
                    }
                    //送信要求コマンド
                    else if ((stDev.Recv.Raw.Data[1] & LinkDef.UINT8_CMD_MASK) == LinkDef.UINT8_CMD_DATA_REQ)
                    {
                        bRet = cLnkCmd.CheckDataReqCmd(ref stDev);
                    }
                    else
                    {
                        // An unknown command drops the leading byte and leaves bRet false, so
                        // RecvData rescans the buffer from the next byte.
                        Array.Copy(stDev.Recv.Raw.Data, 1,
                        stDev.Recv.Raw.Data, 0,
                        (int)stDev.Recv.Raw.Len);
                        stDev.Recv.Raw.Len--;
                    }
                    break;
            }
            return (bRet);
        }

        /// <summary>
        /// 受信データの解析処理
        /// </summary>
        /// <param name="stDev">デバイス制御</param>
        /// <param name="stGatt">BluetoothLEデバイスステータス</param>
        public void RecvData(ref ClassLinkSturct.DevInfo stDev,
                             ref ClassLinkSturct.Gatt stGatt)
        {
            // bRet stays false while bytes are dropped, so the loop ends only when a ClassLinkCmd
            // check returns true or the buffer falls below UINT8_RCV_MIN_LEN.
            bool bRet = false;
            do
            {
                //最小データサイズより受信データが少ない場合は終了
                if(stDev.Recv.Raw.Len < LinkDef.UINT8_RCV_MIN_LEN)
                {
                    break;
                }

                // Dispatch happens only when the head byte is already STX; otherwise this pass
                // just trimmed the buffer and the loop checks it again.
                if(!CheckRecvData(ref stDev))
                {
                    bRet = DivRecvData(ref stDev, ref stGatt);
                }
            } while (bRet == false);
        }

        #endregion
    }
}
#endregion
