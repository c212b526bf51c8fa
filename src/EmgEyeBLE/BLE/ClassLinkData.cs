/*
 * Decodes received EMG frames into sample values and keeps the display and recording buffers
 * current. Samples are packed as 12-bit values, two per three bytes, starting at byte 4 of a long
 * frame or byte 2 of a short one. Each decoded block drops the oldest samples off the front of the
 * fixed-length graph window and is appended at its end, and Graph.Pos advances modulo
 * SCALE_DATA_CNT. While State.Save is set, the block is also appended to Save.Data for
 * ClassLinkFile to write later. Save.Data must have room for Save.Pos plus the block, or
 * Array.Copy throws. UpdateAhData queues a battery request only when the link is complete, not
 * started, not in a relink past CheckSeq, and has no pending command.
 */
using System;

namespace EmgEyeBLE.BLE
{
    class ClassLinkData
    {
        //EMGグラフ反映（LongData）
        public void ConvGraphLongData(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            int[] emg_temp = new int[LinkDef.RECV_EMG_LONG_MAX];

            //数値変換
            for (int i = 0; i < LinkDef.RECV_EMG_LONG_MAX; i++)
            {
                // Even i takes a full byte plus the high nibble of the next byte, and odd i takes
                // the low nibble of that shared byte plus the following byte. With 0xAB 0xCD 0xEF
                // at bytes 4 to 6, i=0 gives 0xABC (2748) and i=1 gives 0xDEF (3567). Since i +
                // i/2 steps 0, 1, 3, 4, 6, each pair uses three bytes and every value lies in 0 to
                // 4095.
                switch (i % 2)
                {
                    case 0:
                        emg_temp[i] = ((stDev.Recv.Raw.Data[4 + i + i / 2] * 16) +
                                             stDev.Recv.Raw.Data[4 + i + (i / 2) + 1] / 16);
                        break;
                    case 1:
                        // The & 0x0F drops the nibble already used by the previous sample.
                        emg_temp[i] = ((stDev.Recv.Raw.Data[4 + i + i / 2] & 0x0F) * 256 +
                                             stDev.Recv.Raw.Data[4 + i + (i / 2) + 1]);
                        break;
                }
            }

            //前半シフト
            Array.Copy(stDev.Recv.Graph.Data, LinkDef.RECV_EMG_LONG_MAX,
                       stDev.Recv.Graph.Data, 0, LinkDef.GRAPH_MAX - LinkDef.RECV_EMG_LONG_MAX);

            //後半セット
            Array.Copy(emg_temp, 0,
                       stDev.Recv.Graph.Data, LinkDef.GRAPH_MAX - LinkDef.RECV_EMG_LONG_MAX, LinkDef.RECV_EMG_LONG_MAX);

            //位置インクリメント
            stDev.Recv.Graph.Pos = (stDev.Recv.Graph.Pos + LinkDef.RECV_EMG_LONG_MAX) % LinkDef.SCALE_DATA_CNT;

            //EMG保存
            if (stDev.State.Save == true)
            {
                //保存配列にセット
                Array.Copy(emg_temp, 0,
                           stDev.Recv.Save.Data, stDev.Recv.Save.Pos, LinkDef.RECV_EMG_LONG_MAX);

                //位置インクリメント
                stDev.Recv.Save.Pos += LinkDef.RECV_EMG_LONG_MAX;
            }
        }

        //EMGグラフ反映（ShortData）
        public bool ConvGraphShortData(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            int[] emg_temp = new int[LinkDef.RECV_EMG_SHORT_MAX];

            //数値変換
            for (int i = 0; i < LinkDef.RECV_EMG_SHORT_MAX; i++)
            {
                // Same unpacking as the long frame, but starting at byte 2 because short frames
                // carry no sequence bytes.
                switch (i % 2)
                {
                    case 0:
                        emg_temp[i] = ((stDev.Recv.Raw.Data[2 + i + i / 2] * 16) +
                                             stDev.Recv.Raw.Data[2 + i + (i / 2) + 1] / 16);
                        break;
                    case 1:
                        emg_temp[i] = ((stDev.Recv.Raw.Data[2 + i + i / 2] & 0x0F) * 256 +
                                             stDev.Recv.Raw.Data[2 + i + (i / 2) + 1]);
                        break;
                }
            }

            //前半シフト
            Array.Copy(stDev.Recv.Graph.Data, LinkDef.RECV_EMG_SHORT_MAX,
                       stDev.Recv.Graph.Data, 0, LinkDef.GRAPH_MAX - LinkDef.RECV_EMG_SHORT_MAX);

            //後半セット
            Array.Copy(emg_temp, 0,
                       stDev.Recv.Graph.Data, LinkDef.GRAPH_MAX - LinkDef.RECV_EMG_SHORT_MAX, LinkDef.RECV_EMG_SHORT_MAX);

            //位置インクリメント
            stDev.Recv.Graph.Pos = (stDev.Recv.Graph.Pos + LinkDef.RECV_EMG_SHORT_MAX) % LinkDef.SCALE_DATA_CNT;

            //EMG保存
            if (stDev.State.Save == true)
            {
                //保存配列にセット
                Array.Copy(emg_temp, 0,
                           stDev.Recv.Save.Data, stDev.Recv.Save.Pos, LinkDef.RECV_EMG_SHORT_MAX);

                //位置インクリメント
                stDev.Recv.Save.Pos += LinkDef.RECV_EMG_SHORT_MAX;
            }

            //結果を返す
            return true;
        }

        //電池残量更新
        public void UpdateAhData(ref ClassLinkSturct.DevInfo stDev, bool bConf)
        {
            //リンク中
            if ((stDev.State.Link == (byte)LinkEnum.State.Comp) &&
                (bConf == false) &&
                (stDev.State.Relink.Standby.Step <= (byte)LinkEnum.Step.CheckSeq) &&
                (stDev.State.Start == false) &&
                (stDev.Send.Cmd == (byte)LinkEnum.Cmd.Non))
            {
                //電池残量要求へ
                stDev.Send.Cmd = (byte)LinkEnum.Cmd.Ah;
            }
        }
    }
}
