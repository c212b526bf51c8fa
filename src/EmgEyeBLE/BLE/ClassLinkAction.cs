/*
 * Drives the link life cycle on the shared DevInfo and Gatt structs, which every method takes by
 * ref. ChangeLinkState toggles the link. From OFF it opens BLE, starts the command and relink
 * BackgroundWorkers, and queues start-up commands through stDev.Send.Cmd, spinning until each one
 * changes. From any other state it closes the link. Send.Cmd works as a one-slot mailbox between
 * these methods and the command worker. DoWorkRelink advances one step of a reconnect state
 * machine per call. It uses the standby machine while measurement is stopped and the measurement
 * machine while it runs, and each mode resets the other machine to its first step.
 */
#region "デバイス動作制御クラス"
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

namespace EmgEyeBLE.BLE
{
    /// <summary>
    /// Keeps no state of its own. Every step counter, retry count and command slot lives in stDev,
    /// so the state machines resume correctly across separate calls.
    /// </summary>
    class ClassLinkAction
    {
        #region リンク状態変更
        /// <summary>
        /// 通信可能状態への遷移
        /// </summary>
        /// <param name="BgWorkerCmd">コマンド送信BGW</param>
        /// <param name="BgWorkerRelink">再接続BGW</param>
        /// <param name="stDev">データ制御</param>
        void ChangeLink(
                        ref BackgroundWorker BgWorkerCmd,
                        ref BackgroundWorker BgWorkerRelink,
                        ref ClassLinkSturct.DevInfo stDev)
        {
            //リンク状態を【通信確立中】へ変更
            stDev.State.Link = LinkDef.SYSTEM_LINK_EXE;

            // The command worker is started before any command is placed in Send.Cmd.
            BgWorkerCmd.RunWorkerAsync();

            // Stop, version and settings requests are sent in turn. Each one busy-waits, with no
            // timeout, until the command worker clears Send.Cmd, so the link only becomes ON after
            // the device has answered all three.
            BgWorkerRelink.RunWorkerAsync();
            
            //デバイスとバージョンチェック
            stDev.Send.Cmd = LinkDef.SYSTEM_CMD_SND_STOP;
            //送信完了待ち
            do
            {
            } while (stDev.Send.Cmd == LinkDef.SYSTEM_CMD_SND_STOP);

            // Version and settings requests follow the stop, each queued only after the previous
            // command has left the mailbox.
            stDev.Send.Cmd = LinkDef.SYSTEM_CMD_SND_VER;
            //送信完了待ち
            do
            {
            } while (stDev.Send.Cmd == LinkDef.SYSTEM_CMD_SND_VER);

            stDev.Send.Cmd = LinkDef.SYSTEM_CMD_SND_ALL_CONF;
            //送信完了待ち
            do
            {
            } while (stDev.Send.Cmd == LinkDef.SYSTEM_CMD_SND_ALL_CONF);

            //リンク状態を【通信可能】へ変更
            stDev.State.Link = LinkDef.SYSTEM_LINK_ON;
        }
        
        /// <summary>
        /// BLE接続状態を変更（GUI上ボタンの表示）
        /// </summary>
        /// <param name="BgWorkerCmd">コマンド送信BGW</param>
        /// <param name="BgWorkerRelink">再接続BGW</param>
        /// <param name="stGatt">BluetoothLEデバイスステータス</param>
        /// <param name="stDev">デバイス制御</param>
        public void ChangeLinkState(
                        ref BackgroundWorker BgWorkerCmd,
                        ref BackgroundWorker BgWorkerRelink,
                        ref ClassLinkSturct.Gatt stGatt,
                        ref ClassLinkSturct.DevInfo stDev)
        {
            // Link OFF opens; every other state (ST, EXE, ON or QUIT) takes the close branch, so
            // repeated calls toggle the link.
            ClassLink classLink = new ClassLink();

            //リンク状態が【通信停止】
            if (stDev.State.Link == LinkDef.SYSTEM_LINK_OFF)
            {
                //リンク状態を【通信開始】へ変更
                stDev.State.Link = LinkDef.SYSTEM_LINK_ST;
                
                if (!classLink.OpenBluetoothLE(ref stGatt, true))
                {
                    // The close also clears a characteristic that OpenBluetoothLE may have stored
                    // before a later step failed.
                    classLink.CloseBluetoothLE(ref stGatt, true);
                    stDev.State.Link = LinkDef.SYSTEM_LINK_OFF;
                    return;
                }

                ChangeLink(ref BgWorkerCmd, ref BgWorkerRelink, ref stDev);
            }
            else
            {
                //QUIT無応答対策
                stDev.State.Link = LinkDef.SYSTEM_LINK_QUIT;

                // Close runs with error dialogs enabled. The link returns to OFF whether or not
                // disposal succeeded.
                classLink.CloseBluetoothLE(ref stGatt, true);

                //リンク状態を【Linkなし】へ変更
                stDev.State.Link = LinkDef.SYSTEM_LINK_OFF;
            }
        }
        
        /// <summary>
        /// BLE接続状態を変更
        /// </summary>
        /// <param name="Check">CheckBoxクラス</param>
        /// <param name="stGatt">BluetoothLEデバイスステータス</param>
        public void StopLinkState(ref CheckBox Check, ref ClassLinkSturct.Gatt stGatt)
        {
            ClassLink classLink = new ClassLink();

            // Closes without dialogs and only when the box is checked; the Link state is left
            // unchanged here.
            if (Check.Checked == true)
            {
                classLink.CloseBluetoothLE(ref stGatt, false);
            }
        }
        #endregion

        #region 解析開始アクション
        /// <summary>
        /// 測定開始の状態変更
        /// </summary>
        /// <param name="stDev">デバイス制御</param>
        public void ChangeStartState(ref ClassLinkSturct.DevInfo stDev)
        {
            ClassLinkCmd clsCmd = new ClassLinkCmd();

            //測定開始中の場合
            if (stDev.State.Start == true)
            {
                // START is queued without waiting; the stop path below waits for STOP to be taken
                // before queuing QUIT.
                stDev.Send.Cmd = LinkDef.SYSTEM_CMD_SND_START;
            }
            else
            {
                //デバイスへ停止を送信
                stDev.Send.Cmd = LinkDef.SYSTEM_CMD_SND_STOP;
                //送信完了待ち
                do
                {
                }while (stDev.Send.Cmd == 
                        LinkDef.SYSTEM_CMD_SND_STOP);

                stDev.Send.Cmd = LinkDef.SYSTEM_CMD_SND_QUIT;
            }
            //シーケンスを合わせておく
            stDev.Recv.Seq.Prev = stDev.Recv.Seq.Now;
        }
        #endregion

        #region リンク再接続
        /// <summary>
        /// リンク状態の確認
        /// </summary>
        /// <param name="stDev">デバイス制御</param>
        /// <param name="stGatt">ギャット制御</param>
        void CheckLinkDev(
                        ref ClassLinkSturct.DevInfo stDev,
                        ref ClassLinkSturct.Gatt stGatt)
        {
            ClassLink cLink = new ClassLink();

            // Each failed open check adds one retry and sleeps 500 ms. With a limit of N, the
            // (N+1)th consecutive failure moves the standby machine to CLOSE. A successful check
            // resets the count.
            if (cLink.CheckBluetoothLEOpen(ref stGatt) == false)
            {
                stDev.State.Relink.Standby.Retry++;
                Thread.Sleep(500);
                if (stDev.State.Relink.Standby.Retry > LinkDef.LINKSTATE_RTRY_MAX)
                {
                    stDev.State.Relink.Standby.Step = LinkDef.RELNK_INI_STEP_CLOSE;
                }
            }
            else
            {
                stDev.State.Relink.Standby.Retry = 0;
            }
        }

        /// <summary>
        /// シーケンス確認
        /// </summary>
        /// <param name="stDev">デバイス制御</param>
        void CheckRelinkSeq(
                        ref ClassLinkSturct.DevInfo stDev)
        {
            // Differing sequence counters count as activity and send the machine back to INI,
            // which clears Retry before the next check.
            if(stDev.Recv.Seq.Now != stDev.Recv.Seq.Prev)
            {
                stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_INI;
            }
            else
            {
                // With no new sequence, the machine waits up to LINKSTATE_RTRY_MAX extra rounds of
                // 500 ms, then closes the link to reconnect.
                if(stDev.State.Relink.Act.Retry > LinkDef.LINKSTATE_RTRY_MAX)
                {
                    stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_CLOSE;
                }
                else
                {
                    stDev.State.Relink.Act.Retry++;
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// 受信完了待ち
        /// </summary>
        /// <param name="stDev">デバイス制御</param>
        void RecvRelinkWait(
                        ref ClassLinkSturct.DevInfo stDev)
        {
            // DataReqAck is the sign that the sensor acknowledged the resend request. Until then it
            // retries every 500 ms, and after the limit it goes back to the END step to send the
            // request again.
            if(stDev.Send.Cmd == (byte)LinkEnum.Cmd.DataReqAck)
            {
                stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_INI;
            }
            else
            {
                if (stDev.State.Relink.Act.Retry > LinkDef.LINKSTATE_RTRY_MAX)
                {
                    //リトライ回数のクリア
                    stDev.State.Relink.Act.Retry = 0;

                    // Retry is cleared here so that the new request after END gets a full set of
                    // retries.
                    stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_END;
                }
                else
                {
                    stDev.State.Relink.Act.Retry++;
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// 通常時リンク切れ確認
        /// </summary>
        /// <param name="stDev">データ制御</param>
        /// <param name="stGatt">BluetoothLEデバイスステータス</param>
        void DoWorkRelinkStandby(
                        ref ClassLinkSturct.DevInfo stDev,
                        ref ClassLinkSturct.Gatt stGatt)
        {
            ClassLink cLink = new ClassLink();

            // The cycle is INI, then CLOSE after too many failed checks, then WAIT, then back to
            // INI once the link reopens.
            switch (stDev.State.Relink.Standby.Step)
            {
                //リンク状態の確認
                case LinkDef.RELNK_INI_STEP_INI:
                    CheckLinkDev(ref stDev, ref stGatt);
                    break;

                //クローズ
                case LinkDef.RELNK_INI_STEP_CLOSE:
                    // Close and a 500 ms pause come before the reopen attempt in the next step.
                    cLink.CloseBluetoothLE(ref stGatt, false);
                    Thread.Sleep(500);
                    stDev.State.Relink.Standby.Step = LinkDef.RELNK_INI_STEP_WAIT;
                    break;

                //オープン
                case LinkDef.RELNK_INI_STEP_WAIT:
                    // A failed open leaves the step at WAIT, so the next call tries again. Only
                    // its internal 500 ms polls pace these attempts.
                    if (cLink.OpenBluetoothLE(ref stGatt, false))
                    {
                        stDev.State.Relink.Standby.Step = LinkDef.RELNK_INI_STEP_INI;
                    }
                    break;
            }
        }

        /// <summary>
        /// 測定中リンク切れ確認
        /// </summary>
        /// <param name="stDev">データ制御</param>
        /// <param name="stGatt">BluetoothLEデバイスステータス</param>
        void DoWorkRelinkAct(
                        ref ClassLinkSturct.DevInfo stDev,
                        ref ClassLinkSturct.Gatt stGatt)
        {
            ClassLink cLink = new ClassLink();

            switch (stDev.State.Relink.Act.Step)
            {
                //測定開始コマンド待ち
                case LinkDef.RELNK_ACT_STEP_INI:
                    // Monitoring starts only when measurement is running and no command is waiting
                    // in the mailbox.
                    if ((stDev.Send.Cmd == LinkDef.SYSTEM_CMD_SND_NONE) &&
                        (stDev.State.Start == true))
                    {
                        //リトライ回数のクリア
                        stDev.State.Relink.Act.Retry = 0;

                        stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_CHK;
                    }
                    break;

                //シーケンス確認
                case LinkDef.RELNK_ACT_STEP_CHK:
                    CheckRelinkSeq(ref stDev);
                    break;

                //クローズ
                case LinkDef.RELNK_ACT_STEP_CLOSE:
                    cLink.CloseBluetoothLE(ref stGatt, false);
                    Thread.Sleep(500);
                    stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_WAIT;
                    break;

                //オープン
                case LinkDef.RELNK_ACT_STEP_WAIT:
                    // After a reopen the machine goes to END, which asks the device to resend data
                    // before monitoring resumes.
                    if (cLink.OpenBluetoothLE(ref stGatt, false))
                    {
                        //リトライ回数のクリア
                        stDev.State.Relink.Act.Retry = 0;

                        stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_END;
                    }
                    break;

                //バージョンチェック
                case LinkDef.RELNK_ACT_STEP_END:
                    // A resend request is queued after reconnecting; the RCV step then waits for
                    // Send.Cmd to become DataReqAck.
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.DataReq;
                    //受信完了待ち
                    stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_RCV;
                    break;

                //受信待ち
                case LinkDef.RELNK_ACT_STEP_RCV:
                    RecvRelinkWait(ref stDev);
                    break;
            }
        }

        /// <summary>
        /// リンク切れ確認
        /// </summary>
        /// <param name="stDev">データ制御</param>
        /// <param name="stGatt">BluetoothLEデバイスステータス</param>
        public void DoWorkRelink(ref ClassLinkSturct.DevInfo stDev,
                                 ref ClassLinkSturct.Gatt stGatt)
        {
            //測定開始コマンドを送信していない場合
            if (stDev.State.Start == false)
            {
                // While measurement is stopped, the measurement machine is held at INI so that it
                // starts fresh on the next start.
                stDev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_INI;

                DoWorkRelinkStandby(ref stDev, ref stGatt);
            }
            //測定開始コマンドを送信した場合
            else
            {
                // Likewise, the standby machine is reset to INI so that it begins with a link
                // check when measurement stops.
                stDev.State.Relink.Standby.Step
                    = LinkDef.RELNK_INI_STEP_INI;

                DoWorkRelinkAct(ref stDev, ref stGatt);
            }
        }
        #endregion
    }
}
#endregion
