/*
 * Builds the short command frames sent to the EMG device and parses the frames it sends back.
 * SendSlcCmd picks what to send from the single pending code in DevInfo.Send.Cmd and writes it
 * through ClassLink.SendData, always with 0x0D as the lead byte. Incoming bytes collect at the
 * front of Recv.Raw. Each Check* method waits until its frame length is buffered, then matches
 * STX, the reply code and ETX, applies the payload, clears or advances Send.Cmd, and shifts the
 * frame off the buffer. The data methods also track the sample sequence in Recv.Seq, hand samples
 * to ClassLinkData, and switch Send.Cmd to a resend request when the stream gets out of step.
 */
using System;

namespace EmgEyeBLE.BLE
{
    /// <summary>
    /// Holds no state of its own. Every method works on the DevInfo and Gatt structs passed by ref,
    /// so the caller's copies are updated in place.
    /// </summary>
    class ClassLinkCmd
    {
        //開始要求送信
        private void SendStartCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // The request byte 0x10 is not the code CheckStartCmd matches in the reply. The reply
            // carries the Start enum value 0x01 between STX and ETX.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x10 };
            class_link.SendData(ref stGatt, cmd_buff);            
        }

        //開始要求確認
        public bool CheckStartCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_START)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == (byte)LinkEnum.Cmd.Start) &&
                    (stDev.Recv.Raw.Data[2] == LinkDef.ETX))
                {
                    //送信コマンドを閉じる
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;

                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_START,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // Len drops by one frame after the shift, so the next Check* call finds the
                    // following frame at index 0. Seq.Now is then zeroed, so the first long data
                    // frame must carry sequence bytes 0x00 0x00 to pass UpdateLongData. Here a
                    // true return only ever means that fewer than LEN_START bytes are buffered.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_START;

                    //受信シーケンスカウンタリセット
                    stDev.Recv.Seq.Now = 0;

                    //スタート状態
                    stDev.State.Start = true;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_START,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // A frame that does not match is still consumed, and the method returns false
                    // as on success. Only Send.Cmd and State.Start show whether the reply was
                    // accepted.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_START;
                }
            }

            //結果を返す
            return bRet;
        }

        //終了要求送信
        private void SendStopCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // Stop goes out as 0x20 and stays pending in Send.Cmd until CheckStopCmd sees a reply
            // carrying the Stop code 0x02.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x20 };
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //終了要求送信（ACKなし）
        private void SendPerfStopCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // The 0x21 variant has no reply check, so SendSlcCmd clears Send.Cmd right after
            // sending it and it goes out once.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x21 };
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //終了要求確認
        public bool CheckStopCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_STOP)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == (byte)LinkEnum.Cmd.Stop) &&
                    (stDev.Recv.Raw.Data[2] == LinkDef.ETX))
                {
                    //送信コマンドを閉じる
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;

                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_STOP,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // Clearing State.Start here is the only place shown that leaves the started
                    // state. The stop reply has the same three-byte STX, code, ETX shape as the
                    // start reply.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_STOP;

                    //停止状態
                    stDev.State.Start = false;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_STOP,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_STOP;
                }
            }

            //結果を返す
            return bRet;
        }

        //ゲイン要求送信
        private void SendGainCmd(ref ClassLinkSturct.Gatt stGatt, byte hConf)
        {
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x50 };
            // The setting is ORed into the low nibble, so gain value 3 gives 0x53. A value above
            // 0x0F would also change the high nibble and with it the command itself.
            cmd_buff[1] |= hConf;
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //周波数要求送信
        private void SendFreqCmd(ref ClassLinkSturct.Gatt stGatt, byte hConf)
        {
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x60 };
            // Same nibble packing as gain, so frequency value 2 gives 0x62.
            cmd_buff[1] |= hConf;
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //時定数要求送信
        private void SendCalcModeCmd(ref ClassLinkSturct.Gatt stGatt, byte hConf)
        {
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x70 };
            // This is the last step of the gain, frequency and mode chain. SendSlcCmd clears
            // Conf.Write just before calling it.
            cmd_buff[1] |= hConf;
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //コマンド受領確認
        public bool CheckAckCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_ACK)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //受諾チェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == LinkDef.ACK) &&
                    (stDev.Recv.Raw.Data[2] == LinkDef.ETX))
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_ACK,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // A good ACK only consumes its frame. Moving Send.Cmd to the next step is left
                    // to ProcAckCmdType.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_ACK;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_ACK,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // Unlike the other Check* methods, a mismatched frame returns true here, the
                    // same value as too little data. A bad ACK and a short buffer therefore look
                    // alike to the caller.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_ACK;

                    //再送にする
                    bRet = true;
                }
            }

            //結果を返す
            return bRet;
        }

        //電池残量要求送信
        private void SendAhCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // Request 0x40 carries no payload, and the reply's ETX is checked at index 4 rather
            // than 2.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x40 };
            // Send.Cmd stays Ah until CheckAhCmd takes a matching reply, so it is resent until
            // then.
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //電池残量要求確認
        public bool CheckAhCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_AH)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == (byte)LinkEnum.Cmd.Ah) &&
                    (stDev.Recv.Raw.Data[4] == LinkDef.ETX))
                {
                    //送信コマンドを閉じる
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;

                    //残量反映
                    stDev.State.Ah.Value = stDev.Recv.Raw.Data[2];

                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_AH,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // Only Data[2] is taken as the battery value. Data[3], which sits between it
                    // and ETX, is not read.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_AH;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_AH,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_AH;
                }
            }

            //結果を返す
            return bRet;
        }

        //ファーム番号要求送信
        private void SendVerCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // The reply is matched on code UINT8_CMD_VERSION_REQ rather than the Ver enum value,
            // with ETX at index 5.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x41 };
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //ファーム番号要求確認
        public bool CheckVerCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_VER)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == LinkDef.UINT8_CMD_VERSION_REQ) &&
                    (stDev.Recv.Raw.Data[5] == LinkDef.ETX))
                {
                    //送信コマンドを閉じる
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;

                    //バージョン反映
                    stDev.State.Ver.Major = stDev.Recv.Raw.Data[2];
                    // Major and minor come from bytes 2 and 3. Byte 4, just before the ETX at
                    // index 5, is not read.
                    stDev.State.Ver.Minor = stDev.Recv.Raw.Data[3];

                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_VER,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_VER;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_VER,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_VER;
                }
            }

            //結果を返す
            return bRet;
        }

        //オフセット要求送信
        private void SendOffsetCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // Request 0xF0 has no reply parser. SendSlcCmd clears Send.Cmd and records Offset.On
            // with its start time. ProcAckCmdType clears Offset.On on the next ACK handled while
            // no gain, frequency or mode step is pending.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0xF0 };
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //測定設定要求送信
        private void SendAllConfCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // The reply is matched on code UINT8_CMD_CONF_READ_ALL_REQ with ETX at index 5.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0xE0 };
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //測定設定要求確認
        public bool CheckAllConfReadCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_CONF)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == LinkDef.UINT8_CMD_CONF_READ_ALL_REQ) &&
                    (stDev.Recv.Raw.Data[5] == LinkDef.ETX))
                {
                    //送信コマンドを閉じる
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;

                    //反映
                    stDev.State.Conf.Freq.Value = (stDev.Recv.Raw.Data[2] / 16);
                    // Freq has just taken the high nibble of byte 2. Gain is its low nibble and
                    // mode the high nibble of byte 3. For example, Data[2]=0x23 and Data[3]=0x10
                    // give Freq 2, Gain 3, Mode 1, the same nibble values the Gain, Freq and
                    // CalcMode requests OR into their command byte. The low nibble of byte 3 is
                    // unused.
                    stDev.State.Conf.Gain.Value = (stDev.Recv.Raw.Data[2] & 0x0f);
                    stDev.State.Conf.Mode.Value = (stDev.Recv.Raw.Data[3] / 16);

                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_CONF,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_CONF;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_CONF,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_CONF;
                }
            }

            //結果を返す
            return bRet;
        }

        //長データチェック
        private void UpdateLongData(ref ClassLinkSturct.DevInfo stDev)
        {
            // Called only after CheckLongDataCmd has matched STX and ETX. Bytes 2 and 3 hold the
            // frame's sequence number, low byte first, and must equal Seq.Now. For example,
            // Seq.Now 300 needs 0x2C then 0x01.
            ClassLinkData clink_data = new ClassLinkData();

            //シーケンスチェック
            if ((stDev.Recv.Raw.Data[2] == (byte)(stDev.Recv.Seq.Now % 256)) &&
                (stDev.Recv.Raw.Data[3] == (byte)(stDev.Recv.Seq.Now / 256)))
            {
                //EMGグラフ反映
                clink_data.ConvGraphLongData(ref stDev);

                //シーケンス更新
                stDev.Recv.Seq.Prev = stDev.Recv.Seq.Now;
                // Prev keeps the value just matched. Now is rebuilt from the frame bytes, which
                // equal the old Now once the check has passed.
                stDev.Recv.Seq.Now = (ushort)((stDev.Recv.Raw.Data[2] & 0xFF) +
                                              (stDev.Recv.Raw.Data[3] & 0xFF) * 256);
                // Advancing by the number of samples per frame means sequence numbers count
                // samples. The % 65536 wraps the counter: with Now 65530 and an advance of 10, the
                // result is 4.
                stDev.Recv.Seq.Now = (ushort)((stDev.Recv.Seq.Now + LinkDef.RECV_EMG_LONG_MAX) % 65536);

                //受信バッファ前詰め
                Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_LONG_DATA,
                           stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                stDev.Recv.Raw.Len -= LinkDef.LEN_LONG_DATA;
            }
            else
            {
                //受信バッファ前詰め
                Array.Copy(stDev.Recv.Raw.Data, stDev.Recv.Raw.Len,
                           stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                // On a sequence mismatch the whole buffer is dropped, not just this frame.
                // Send.Cmd becomes DataReq, so the next SendSlcCmd asks for a resend from Seq.Now,
                // which is left unchanged.
                stDev.Recv.Raw.Len = 0;

                //データ再送要求
                stDev.Send.Cmd = (byte)LinkEnum.Cmd.DataReq;
            }
        }

        //長データ受信
        public bool CheckLongDataCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_LONG_DATA)
            {
                //受信データ待ち
                return true;
            }

            //リンク復帰成功済かチェック
            if (stDev.State.Relink.Act.Step > (byte)LinkEnum.Step.CheckSeq)
            {
                //全受信バッファクリア
                Array.Copy(stDev.Recv.Raw.Data, stDev.Recv.Raw.Len,
                           stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                // While the active relink step is past CheckSeq (Unlink onward), received data is
                // thrown away unparsed and the sequence counter is left as it is.
                stDev.Recv.Raw.Len = 0;

                //処理を抜ける
                return bRet;
            }

            //フレームチェック
            if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                (stDev.Recv.Raw.Data[53] == LinkDef.ETX))
            {
                //更新
                UpdateLongData(ref stDev);
            }
            else
            {
                //タイミング不正

                //受信バッファクリア
                Array.Copy(stDev.Recv.Raw.Data, stDev.Recv.Raw.Len,
                           stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                // Only the first byte and the ETX at index 53 frame the check. A misaligned buffer
                // is dropped whole and a resend from Seq.Now is requested, which overwrites any
                // command that was pending.
                stDev.Recv.Raw.Len = 0;

                //データ再送要求
                stDev.Send.Cmd = (byte)LinkEnum.Cmd.DataReq;
            }

            //結果を返す
            return bRet;
        }

        //短データチェック
        private void UpdateShortData(ref ClassLinkSturct.DevInfo stDev)
        {
            // Short frames carry no sequence bytes, so no sequence check is made here.
            // ConvGraphShortData's return value is ignored.
            ClassLinkData clink_data = new ClassLinkData();

            //EMGグラフ反映
            clink_data.ConvGraphShortData(ref stDev);

            //シーケンスチェック
            stDev.Recv.Seq.Prev = stDev.Recv.Seq.Now;
            // Seq.Now still advances by the short sample count, which keeps it in step for the
            // check on the next long frame.
            stDev.Recv.Seq.Now = (ushort)((stDev.Recv.Seq.Now + LinkDef.RECV_EMG_SHORT_MAX) % 65536);
                
            //受信バッファ前詰め
            Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_SHORT_DATA,
                       stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
            stDev.Recv.Raw.Len -= LinkDef.LEN_SHORT_DATA;
        }

        //短データ受信
        public bool CheckShortDataCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_SHORT_DATA)
            {
                //受信データ待ち
                return true;
            }

            //リンク復帰成功済かチェック
            if (stDev.State.Relink.Act.Step > (byte)LinkEnum.Step.CheckSeq)
            {
                //全受信バッファクリア
                Array.Copy(stDev.Recv.Raw.Data, stDev.Recv.Raw.Len,
                            stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                // Same relink gate as the long path: data is discarded unparsed while
                // Relink.Act.Step is past CheckSeq.
                stDev.Recv.Raw.Len = 0;

                //処理を抜ける
                return bRet;
            }

            //フレームチェック
            if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                (stDev.Recv.Raw.Data[27] == LinkDef.ETX))
            {
                //更新
                UpdateShortData(ref stDev);
            }
            else
            {
                //タイミング不正

                //受信バッファクリア
                Array.Copy(stDev.Recv.Raw.Data, stDev.Recv.Raw.Len,
                           stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                // The short frame's ETX sits at index 27. On a mismatch the buffer is cleared and
                // a resend request replaces the pending command.
                stDev.Recv.Raw.Len = 0;

                //データ再送要求
                stDev.Send.Cmd = (byte)LinkEnum.Cmd.DataReq;
            }

            //結果を返す
            return bRet;
        }

        //データ再送要求(0x80)送信
        public void SendDataReqCmd(ref ClassLinkSturct.Gatt stGatt, ClassLinkSturct.SeqInfo Seq)
        {
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x80, 0x00, 0x00 };
            // The sequence goes out low byte first, the same order UpdateLongData checks. For
            // example, 300 is sent as 0x0D 0x80 0x2C 0x01.
            cmd_buff[2] = (byte)(Seq.Now % 256);
            cmd_buff[3] = (byte)(Seq.Now / 256);
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //データ再送要求（ACKチェック）
        public bool CheckDataReqCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_REQ)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == (byte)LinkEnum.Cmd.DataReqAck) &&
                    (stDev.Recv.Raw.Data[2] == (byte)(stDev.Recv.Seq.Now % 256)) &&
                    (stDev.Recv.Raw.Data[3] == (byte)(stDev.Recv.Seq.Now / 256)) &&
                    (stDev.Recv.Raw.Data[5] == LinkDef.ETX))
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_REQ,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // The device must echo the DataReqAck code 0x0C with the same sequence bytes
                    // and an ETX at index 5. A match sets Send.Cmd to DataReqAck, so SendSlcCmd
                    // next sends 0x81 once and then clears it.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_REQ;

                    //データ再送要求ACKへ
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.DataReqAck;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_REQ,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // A reply that does not match is consumed, but Send.Cmd stays DataReq, so a
                    // later SendSlcCmd repeats the request.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_REQ;
                }
            }

            //結果を返す
            return bRet;
        }

        //データ再送要求(0x81)送信
        public void SendDataReqAckCmd(ref ClassLinkSturct.Gatt stGatt)
        {
            // No reply is checked for 0x81, and SendSlcCmd clears Send.Cmd right after sending it.
            ClassLink class_link = new ClassLink();
            //宣言
            byte[] cmd_buff = { 0x0D, 0x81 };
            class_link.SendData(ref stGatt, cmd_buff);
        }

        //SRAMエラー通知
        public bool CheckSramErrCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_SRAM_ERR)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == LinkDef.UINT8_CMD_ERR_SRAM) &&
                    (stDev.Recv.Raw.Data[2] == LinkDef.ETX))
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_SRAM_ERR,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // The SRAM error notice is only consumed, and no state changes whether it
                    // matches or not. The return value tells only whether enough bytes were
                    // buffered.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_SRAM_ERR;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_SRAM_ERR,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_SRAM_ERR;
                }
            }

            //結果を返す
            return bRet;
        }

        //FLASHエラー通知
        public bool CheckFlashErrCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_FLASH_ERR)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == LinkDef.UINT8_CMD_ERR_FLASH) &&
                    (stDev.Recv.Raw.Data[2] == LinkDef.ETX))
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_FLASH_ERR,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // Handled like the SRAM notice: the frame is consumed and no state changes.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_FLASH_ERR;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_FLASH_ERR,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_FLASH_ERR;
                }
            }

            //結果を返す
            return bRet;
        }

        //動作モードエラー通知
        public bool CheckModeErrCmd(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            bool bRet = false;

            //受信データ長を判定
            if (stDev.Recv.Raw.Len < LinkDef.LEN_MODE_ERR)
            {
                //受信データ待ち
                bRet = true;
            }
            else
            {
                //コマンドチェック
                if ((stDev.Recv.Raw.Data[0] == LinkDef.STX) &&
                    (stDev.Recv.Raw.Data[1] == LinkDef.UINT8_CMD_ERR_MODE) &&
                    (stDev.Recv.Raw.Data[2] == LinkDef.ETX))
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_MODE_ERR,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    // Handled like the SRAM and FLASH notices: consumed with no state change.
                    stDev.Recv.Raw.Len -= LinkDef.LEN_MODE_ERR;
                }
                else
                {
                    //受信バッファ前詰め
                    Array.Copy(stDev.Recv.Raw.Data, LinkDef.LEN_MODE_ERR,
                               stDev.Recv.Raw.Data, 0, stDev.Recv.Raw.Len);
                    stDev.Recv.Raw.Len -= LinkDef.LEN_MODE_ERR;
                }
            }

            //結果を返す
            return bRet;
        }

        //SLC送信
        public void SendSlcCmd(ref ClassLinkSturct.DevInfo stDev, ref ClassLinkSturct.Gatt stGatt)
        {
            //送信
            switch (stDev.Send.Cmd)
            {
                //開始要求
                case (byte)LinkEnum.Cmd.Start:
                    // Each call sends at most one command, the one in Send.Cmd. Non matches no
                    // case, so nothing is sent, yet every call still blocks the calling thread for
                    // 300 ms after the switch.
                    SendStartCmd(ref stGatt);
                    break;
                //終了要求
                case (byte)LinkEnum.Cmd.Stop:
                    SendStopCmd(ref stGatt);
                    break;
                //終了要求（ACKなし）
                case (byte)LinkEnum.Cmd.PerfStop:
                    SendPerfStopCmd(ref stGatt);
                    // PerfStop has no reply check, so it is cleared at once.
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;
                    break;
                //ゲイン要求
                case (byte)LinkEnum.Cmd.Gain:
                    SendGainCmd(ref stGatt, (byte)stDev.State.Conf.Gain.Value);
                    break;
                //周波数要求
                case (byte)LinkEnum.Cmd.Freq:
                    SendFreqCmd(ref stGatt, (byte)stDev.State.Conf.Freq.Value);
                    break;
                //動作要求
                case (byte)LinkEnum.Cmd.CalcMode:
                    // Write goes false as the mode step is sent. ProcAckCmdType sets it true only
                    // once this step is acknowledged.
                    stDev.State.Conf.Write = false;
                    SendCalcModeCmd(ref stGatt, (byte)stDev.State.Conf.Mode.Value);
                    break;
                //電池残量要求
                case (byte)LinkEnum.Cmd.Ah:
                    SendAhCmd(ref stGatt);
                    break;
                //ファーム番号要求
                case (byte)LinkEnum.Cmd.Ver:
                    SendVerCmd(ref stGatt);
                    break;
                //オフセット要求
                case (byte)LinkEnum.Cmd.Offset:
                    // The command is cleared before sending. Offset.On and its start time mark the
                    // offset as running until ProcAckCmdType handles an ACK.
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;
                    stDev.State.Offset.On = true;
                    stDev.State.Offset.Start = DateTime.Now;
                    SendOffsetCmd(ref stGatt);
                    break;
                //測定設定要求
                case (byte)LinkEnum.Cmd.ReadConf:
                    SendAllConfCmd(ref stGatt);
                    break;
                //データ再送要求
                case (byte)LinkEnum.Cmd.DataReq:
                    // Seq is passed by value, and the request carries the sequence currently
                    // expected.
                    SendDataReqCmd(ref stGatt, stDev.Recv.Seq);
                    break;
                //データ再送要求ACK
                case (byte)LinkEnum.Cmd.DataReqAck:
                    SendDataReqAckCmd(ref stGatt);
                    // Cleared after one send, since nothing answers the 0x81.
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;
                    break;
            }

            //送信待ち
            System.Threading.Thread.Sleep(300);
        }

        //ACK
        public void ProcAckCmdType(ref ClassLinkSturct.DevInfo stDev, ref ClassLinkSturct.Gatt stGatt)
        {
            // Each ACK moves the settings write one step: Gain goes to Freq, Freq to CalcMode, and
            // CalcMode to Non with Conf.Write set true. Writing all three settings therefore
            // starts by setting Send.Cmd to Gain with the values already in Conf.
            switch (stDev.Send.Cmd)
            {
                //ゲイン要求
                case (byte)LinkEnum.Cmd.Gain:
                    //周波数要求へ
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Freq;
                    break;
                //周波数要求
                case (byte)LinkEnum.Cmd.Freq:
                    //動作要求へ
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.CalcMode;
                    break;
                //動作要求
                case (byte)LinkEnum.Cmd.CalcMode:
                    stDev.State.Conf.Write = true;
                    stDev.Send.Cmd = (byte)LinkEnum.Cmd.Non;
                    break;
                //その他要求
                default:
                    //オフセット中
                    if (stDev.State.Offset.On == true)
                    {
                        //オフセット完了
                        stDev.State.Offset.On = false;
                    }
                    // Any other pending command is left unchanged by the ACK. The ACK only ends an
                    // offset in progress.
                    break;
            }
        }
    }
}
