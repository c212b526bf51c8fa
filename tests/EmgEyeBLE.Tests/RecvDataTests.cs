/*
 * Drives ClassLink.RecvData with hand-built byte frames and checks what it leaves in a DevInfo:
 * the pending command in Send.Cmd, the raw buffer length, sequence counter, graph and save arrays,
 * and State flags. Each test appends bytes with Feed, which keeps unparsed bytes between calls, so
 * a frame split over two calls behaves like a stream arriving in pieces. Frames seen here start
 * with 0x02 and a command byte and end with 0x03. The final test instead round-trips the mode
 * setting through ClassMainDisp and ClassMainFile with real WinForms controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EmgEyeBLE.BLE;
using EmgEyeBLE.Main;
using Xunit;

namespace EmgEyeBLE.Tests
{
    /// <summary>
    /// The rules the jobs rest on: bytes fed to ClassLink.RecvData with a DevInfo of the test's own.
    /// </summary>
    public class RecvDataTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every Fact starts from a fresh
        /// DevInfo; a test that loops over frames must call NewDev itself to keep them apart.
        /// </summary>
        private ClassLinkSturct.DevInfo dev = NewDev();

        private static ClassLinkSturct.DevInfo NewDev()
        {
            var dev = new ClassLinkSturct.DevInfo();
            dev.Recv.Raw.Data = new byte[LinkDef.RAW_MAX];
            dev.Recv.Graph.Data = new int[LinkDef.GRAPH_MAX];
            dev.Recv.Save.Data = new int[1024];
            return dev;
        }

        private void Feed(params byte[] bytes)
        {
            // Bytes go in after those still unparsed from earlier calls, so the parser sees the
            // whole stream so far; feeding more than RAW_MAX bytes in total would make Array.Copy
            // throw.
            Array.Copy(bytes, 0, dev.Recv.Raw.Data, dev.Recv.Raw.Len, bytes.Length);
            dev.Recv.Raw.Len += (uint)bytes.Length;
            var gatt = new ClassLinkSturct.Gatt();
            new ClassLink().RecvData(ref dev, ref gatt);
        }

        /// <summary>
        /// A data frame whose samples are the bytes AB CD EF over and over.
        /// </summary>
        private static byte[] DataFrame(bool isLong, int seq = 0)
        {
            var frame = Enumerable.Repeat(new byte[] { 0xAB, 0xCD, 0xEF }, isLong ? 16 : 8).SelectMany(b => b).ToList();
            // Long frames carry a little-endian sequence number after command 0x04; short frames
            // (command 0x03) carry none. Each AB CD EF triple packs two 12-bit samples, 0xABC and
            // 0xDEF, so a long frame holds 32 samples and a short one 16.
            frame.InsertRange(0, isLong ? new byte[] { 0x02, 0x04, (byte)(seq % 256), (byte)(seq / 256) } : new byte[] { 0x02, 0x03 });
            frame.AddRange(new byte[] { 0x00, 0x03 });
            return frame.ToArray();
        }

        /// <summary>
        /// Each row pairs the command left pending with a well-formed reply to it; the tests below
        /// reuse the rows and corrupt or truncate the bytes.
        /// </summary>
        private static readonly object[][] Replies =
        {
            new object[] { LinkEnum.Cmd.Start, new byte[] { 0x02, 0x01, 0x03 } },
            new object[] { LinkEnum.Cmd.Stop, new byte[] { 0x02, 0x02, 0x03 } },
            new object[] { LinkEnum.Cmd.Ver, new byte[] { 0x02, 0x05, 0x01, 0x07, 0x00, 0x03 } },
            new object[] { LinkEnum.Cmd.Ah, new byte[] { 0x02, 0x07, 0x2A, 0x00, 0x03 } },
            new object[] { LinkEnum.Cmd.ReadConf, new byte[] { 0x02, 0x0B, 0x23, 0xA0, 0x00, 0x03 } },
        };

        [Fact]
        public void GoodReplies_CloseTheirCommandAndTakeTheirValues()
        {
            // Starting from 99 shows that the replies as a set bring the sequence counter back to
            // 0.
            dev.Recv.Seq.Now = 99;
            foreach (object[] reply in Replies)
            {
                dev.Send.Cmd = (byte)(LinkEnum.Cmd)reply[0];
                // Start is set true only before the Stop reply, so the check below proves that
                // Start sets it, Stop clears it, and the other replies leave it false.
                dev.State.Start = (LinkEnum.Cmd)reply[0] == LinkEnum.Cmd.Stop;
                Feed((byte[])reply[1]);
                Assert.Equal(LinkDef.SYSTEM_CMD_SND_NONE, dev.Send.Cmd);
                Assert.Equal(0u, dev.Recv.Raw.Len);
                Assert.Equal((LinkEnum.Cmd)reply[0] == LinkEnum.Cmd.Start, dev.State.Start);
            }
            Assert.Equal(0, dev.Recv.Seq.Now);
            Assert.Equal(1, dev.State.Ver.Major);
            Assert.Equal(7, dev.State.Ver.Minor);
            Assert.Equal(42, dev.State.Ah.Value);
            // The payload 23 A0 of the ReadConf reply is expected to give gain 3, frequency 2 and
            // mode 10.
            Assert.Equal(new[] { 3, 2, 10 }, new[] { dev.State.Conf.Gain.Value, dev.State.Conf.Freq.Value, dev.State.Conf.Mode.Value });
        }

        [Fact]
        public void WrongReplies_AreConsumedAndLeaveTheCommandPending()
        {
            foreach (object[] reply in Replies)
            {
                var frame = (byte[])((byte[])reply[1]).Clone();
                // Only the end byte is wrong: the frame must still leave the buffer, but neither
                // close its command nor change any state.
                frame[frame.Length - 1] = 0x04;
                dev.Send.Cmd = (byte)(LinkEnum.Cmd)reply[0];
                Feed(frame);
                Assert.Equal((byte)(LinkEnum.Cmd)reply[0], dev.Send.Cmd);
                Assert.Equal(0u, dev.Recv.Raw.Len);
            }
            Assert.False(dev.State.Start);
            Assert.Equal(0, dev.State.Ah.Value);
            Assert.Equal(0, dev.State.Conf.Gain.Value);
        }

        [Fact]
        public void ShortFrames_WaitForTheRest()
        {
            // The resend answer (command 0x0C) is added so every reply kind is checked for waiting
            // on its end byte.
            foreach (byte[] frame in Replies.Select(r => (byte[])r[1]).Concat(new[] { DataFrame(true), DataFrame(false), new byte[] { 0x02, 0x0C, 0, 0, 0, 0x03 } }))
            {
                dev = NewDev();
                // Ver is pending while the Ver reply itself is cut short, so an early close would
                // show up as a changed Send.Cmd.
                dev.Send.Cmd = (byte)LinkEnum.Cmd.Ver;
                Feed(frame.Take(frame.Length - 1).ToArray());
                Assert.Equal((uint)frame.Length - 1, dev.Recv.Raw.Len);
                Assert.Equal((byte)LinkEnum.Cmd.Ver, dev.Send.Cmd);
                Feed(frame.Last());
                Assert.Equal(0u, dev.Recv.Raw.Len);
            }
        }

        [Fact]
        public void LeadingJunkAndUnknownCommandBytes_AreSkipped()
        {
            dev.Send.Cmd = (byte)LinkEnum.Cmd.Stop;
            dev.State.Start = true;
            // 0x55 and 0x66 come before any start byte, and 02 09 is an unknown command, so the
            // parser must resynchronise on the next 0x02 to find the Stop reply.
            Feed(0x55, 0x66, 0x02, 0x09, 0x02, 0x02, 0x03);
            Assert.False(dev.State.Start);
            Assert.Equal(LinkDef.SYSTEM_CMD_SND_NONE, dev.Send.Cmd);
            Assert.Equal(0u, dev.Recv.Raw.Len);
        }

        [Fact]
        public void ErrorNotices_AreConsumedWithoutStateChange()
        {
            dev.Send.Cmd = (byte)LinkEnum.Cmd.Ver;
            // Three notices in one call must all be consumed, and none of them may close the
            // pending Ver.
            Feed(0x02, 0x0F, 0x03, 0x02, 0x2F, 0x03, 0x02, 0x3F, 0x03);
            Assert.Equal(0u, dev.Recv.Raw.Len);
            Assert.Equal((byte)LinkEnum.Cmd.Ver, dev.Send.Cmd);
        }

        [Fact]
        public void Acks_WriteGainThenFrequencyThenModeThenEndTheOffset()
        {
            dev.Send.Cmd = (byte)LinkEnum.Cmd.Gain;
            Feed(0x02, 0x06, 0x03);
            Assert.Equal((byte)LinkEnum.Cmd.Freq, dev.Send.Cmd);
            // An ack ending in 0x04 is not an ack: the chain stays on Freq.
            Feed(0x02, 0x06, 0x04);
            Assert.Equal((byte)LinkEnum.Cmd.Freq, dev.Send.Cmd);
            Feed(0x02, 0x06, 0x03);
            Assert.Equal((byte)LinkEnum.Cmd.CalcMode, dev.Send.Cmd);
            // Write turns true only after the last ack of the chain, once CalcMode is closed.
            Assert.False(dev.State.Conf.Write);
            Feed(0x02, 0x06, 0x03);
            Assert.Equal(LinkDef.SYSTEM_CMD_SND_NONE, dev.Send.Cmd);
            Assert.True(dev.State.Conf.Write);

            // With no command pending, an ack clears the offset flag instead.
            dev.State.Offset.On = true;
            Feed(0x02, 0x06, 0x03);
            Assert.False(dev.State.Offset.On);
        }

        [Fact]
        public void DataFrames_UnpackTwelveBitSamplesAndMoveTheSequenceOn()
        {
            dev.State.Save = true;
            Feed(DataFrame(true, 0));
            Assert.Equal(32, dev.Recv.Seq.Now);
            Feed(DataFrame(false));
            // Short frames carry no sequence, so the counter just grows by their 16 samples: 32 +
            // 16 = 48, and the next long frame must bring 48.
            Assert.Equal(48, dev.Recv.Seq.Now);
            Feed(DataFrame(true, 48));
            Assert.Equal(80, dev.Recv.Seq.Now);
            Assert.Equal(0u, dev.Recv.Raw.Len);
            int[] expected = Enumerable.Repeat(new[] { 0xABC, 0xDEF }, 40).SelectMany(v => v).ToArray();
            // New samples are shifted in at the end of the graph array, so the 80 received take
            // its last 80 slots.
            Assert.Equal(expected, dev.Recv.Graph.Data.Skip(LinkDef.GRAPH_MAX - 80));
            Assert.Equal(expected, dev.Recv.Save.Data.Take(dev.Recv.Save.Pos));
        }

        [Fact]
        public void LongFrameWithWrongSequence_DropsTheBufferAndAsksForAResend()
        {
            dev.Recv.Seq.Now = 64;
            // Frame sequence 96 against expected 64 is a mismatch; the trailing 02 02 shows that
            // bytes after the bad frame are dropped too.
            Feed(DataFrame(true, 96).Concat(new byte[] { 0x02, 0x02 }).ToArray());
            Assert.Equal(0u, dev.Recv.Raw.Len);
            Assert.Equal((byte)LinkEnum.Cmd.DataReq, dev.Send.Cmd);
            Assert.Equal(64, dev.Recv.Seq.Now);
            Assert.All(dev.Recv.Graph.Data, v => Assert.Equal(0, v));
        }

        [Fact]
        public void ResendAnswer_MustRepeatTheExpectedSequence()
        {
            dev.Recv.Seq.Now = 0x0140;
            dev.Send.Cmd = (byte)LinkEnum.Cmd.DataReq;
            // 0x0141 (321) does not match the expected 0x0140 (320), so the resend request stays
            // pending until the answer bytes 40 01 arrive.
            Feed(0x02, 0x0C, 0x41, 0x01, 0x00, 0x03);
            Assert.Equal((byte)LinkEnum.Cmd.DataReq, dev.Send.Cmd);
            Feed(0x02, 0x0C, 0x40, 0x01, 0x00, 0x03);
            Assert.Equal((byte)LinkEnum.Cmd.DataReqAck, dev.Send.Cmd);
            Assert.Equal(0u, dev.Recv.Raw.Len);
        }

        [Fact]
        public void DataFrames_AreDroppedWhileAReconnectIsPastCheckSeq()
        {
            // In the close step of a reconnect, data frames are consumed with no sequence check,
            // no resend request and no samples stored.
            dev.State.Relink.Act.Step = LinkDef.RELNK_ACT_STEP_CLOSE;
            foreach (byte[] frame in new[] { DataFrame(true, 0), DataFrame(false) })
            {
                Feed(frame);
                Assert.Equal(0u, dev.Recv.Raw.Len);
                Assert.Equal(0, dev.Recv.Seq.Now);
                Assert.Equal(LinkDef.SYSTEM_CMD_SND_NONE, dev.Send.Cmd);
            }
            Assert.All(dev.Recv.Graph.Data, v => Assert.Equal(0, v));
        }

        [Fact]
        public void ModeIndex_MapsZeroToZeroAndNToNPlusSeven()
        {
            AppHarness.OnUi(() =>
            {
                var text = new TextBox();
                var gain = new ComboBox();
                var freq = new ComboBox();
                var mode = new ComboBox();
                var rate = new ComboBox();
                foreach (ComboBox combo in new[] { gain, freq, mode, rate })
                {
                    // Seven items in every combo allow index 6, the value the mode box is set to
                    // before each read.
                    combo.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6" });
                    combo.SelectedIndex = 0;
                }
                dev.State.Link = LinkDef.SYSTEM_LINK_ON;
                foreach (int index in new[] { 0, 3 })
                {
                    mode.SelectedIndex = index;
                    new ClassMainDisp().GetDispConf(ref text, ref gain, ref freq, ref mode, ref rate, ref dev);
                    // Index 0 stays 0, and any other index n gives n + 7, so index 3 stores 10.
                    Assert.Equal(index == 0 ? 0 : 10, dev.State.Conf.Mode.Value);
                    // Moving the selection off the expected index first proves that ReadParamConf
                    // really sets it back from Mode.Value.
                    mode.SelectedIndex = 6;
                    new ClassMainFile().ReadParamConf(ref text, ref gain, ref freq, ref mode, ref rate, ref dev);
                    Assert.Equal(index, mode.SelectedIndex);
                }
            });
        }
    }
}
