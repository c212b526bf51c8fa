/*
 * Runs each user job end to end against a real FormMain through AppHarness, with the simulated
 * sensors standing in for hardware. Each test opens a harness with its own ini and folder, drives
 * the form by clicking controls and menu items on the UI thread, then polls with WaitFor on the
 * form's static link state, the sensor's fields or control values, and checks what the form shows,
 * sends and writes. Some tests change the shared sensors or an environment variable and undo it in
 * finally; disposing the harness stops measuring and unlinks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EmgEyeBLE.BLE;
using Stubs;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Xunit;

namespace EmgEyeBLE.Tests
{
    /// <summary>
    /// One test a job of JOBS.md, through the program as it starts and joins its parts.
    /// </summary>
    public class JobTests
    {
        private static void WaitFor(Func<bool> condition, string what, int seconds = 15)
        {
            AppHarness.WaitFor(condition, what, seconds);
        }

        [Fact]
        public void Start_TakesFrameRateAndGainTenthFromTheIni()
        {
            using (var app = new AppHarness("[BluetoothLE]\r\nFrameRate=3\r\nGainTenth=True\r\n"))
            {
                // FrameRate=3 is expected to give a 400 ms graph timer, where the options test
                // expects 500 ms for FrameRate 4.
                Assert.Equal(400, app.Ui(() => app.Get<System.Windows.Forms.Timer>("TimerGraph").Interval));
                ComboBox gain = app.Get<ComboBox>("ComboGain");
                Assert.Equal(new[] { "x50", "x100", "x250", "x500", "x750", "x1000" },
                             app.Ui(() => gain.Items.Cast<string>().ToArray()));
            }
        }

        [Fact]
        public void FindSensors_ListsEachNamedSensorOnce()
        {
            using (var app = new AppHarness())
            {
                int heard = 0;
                // Each round advertises the two sensors and one nameless device, so nine events
                // are three full rounds, about three seconds at one round a second.
                TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> count = (s, a) => Interlocked.Increment(ref heard);
                AppHarness.Gatt.Adv.Watcher.Received += count;
                WaitFor(() => heard >= 9, "three rounds of advertisements");
                AppHarness.Gatt.Adv.Watcher.Received -= count;

                ComboBox devices = app.Get<ComboBox>("ComboDevList");
                // Despite the repeats and the nameless advertiser, only the two named sensors may
                // be listed, each once, in any order.
                WaitFor(() => app.Ui(() => devices.Items.Count) == 2, "both sensors listed");
                Assert.Equal(SimulatedSensor.All.Select(s => s.Name).OrderBy(n => n),
                             app.Ui(() => devices.Items.Cast<string>().OrderBy(n => n).ToArray()));
                Assert.Equal(2, AppHarness.Gatt.Adv.ArgsList.Count);
            }
        }

        [Fact]
        public void Connect_ShowsVersionAndFillsSettingsFromSensorAndIni()
        {
            using (var app = new AppHarness("[BluetoothLE]\r\nFilePath={dir}\r\nFrameRate=4\r\n"))
            {
                //通知の設定を断るセンサーには繋がず、接続に戻る
                SimulatedSensor refusing = app.Select(0);
                // The simulated sensors are static and shared by every test, so the refusal is
                // undone in finally even if connecting fails.
                refusing.RefusesNotify = true;
                try
                {
                    app.ClickLink();
                    WaitFor(() => !app.LinkWorkerBusy, "connect given up");
                }
                finally
                {
                    refusing.RefusesNotify = false;
                }
                Assert.Equal(LinkDef.SYSTEM_LINK_OFF, AppHarness.Dev.State.Link);
                Assert.Null(AppHarness.Gatt.Char);

                SimulatedSensor sensor = app.Connect(0);
                // The first simulated sensor reports version 1 and 5, which the form is expected
                // to show as Ver 1.05.
                WaitFor(() => app.Ui(() => app.Get<Label>("LabelOnOff").Text) == "Ver 1.05", "version shown");
                app.Ui(() =>
                {
                    Assert.Equal(Color.Blue, app.Get<Panel>("PanelOnOff").BackColor);
                    Assert.True(app.Get<CheckBox>("CheckAction").Enabled);
                    // Gain and frequency settings map to combo index setting minus one; mode 0
                    // maps to index 0 and any other mode to mode minus 7, so mode 10 is index 3.
                    Assert.Equal(sensor.Gain - 1, app.Get<ComboBox>("ComboGain").SelectedIndex);
                    Assert.Equal(sensor.Freq - 1, app.Get<ComboBox>("ComboFreq").SelectedIndex);
                    Assert.Equal(sensor.Mode == 0 ? 0 : sensor.Mode - 7, app.Get<ComboBox>("ComboMode").SelectedIndex);
                    Assert.Equal(app.Dir, app.Get<TextBox>("TextPath").Text);
                    Assert.Equal(4, app.Get<ComboBox>("ComboFrameRate").SelectedIndex);
                });
            }
        }

        [Fact]
        public void BatteryGauge_ShowsTheSensorsLevelAndClosesTheRequest()
        {
            using (var app = new AppHarness())
            {
                SimulatedSensor sensor = app.Connect(1);
                ProgressBar gauge = app.Get<ProgressBar>("ProgressAh");
                // The battery level drops by one every 20 seconds while linked, so the gauge is
                // compared with the sensor's current level rather than its starting 18.
                WaitFor(() => app.Ui(() => gauge.Value) == sensor.Battery && sensor.Battery > 0, "gauge filled");
                WaitFor(() => AppHarness.Dev.Send.Cmd == LinkDef.SYSTEM_CMD_SND_NONE, "battery request closed", 2);
            }
        }

        [Fact]
        public void Measure_StartScrollsTheSensorsSamplesAndStopStopsIt()
        {
            using (var app = new AppHarness())
            {
                SimulatedSensor sensor = app.Connect(0);
                app.Click("CheckAction");
                WaitFor(() => sensor.Measuring && AppHarness.Dev.State.Start, "measuring");
                // At frequency setting 1 each data frame carries 32 samples, so 320 means ten
                // frames have arrived.
                WaitFor(() => AppHarness.Dev.Recv.Seq.Now >= 320, "samples received");
                int[] graph = AppHarness.Dev.Recv.Graph.Data;
                // Samples are 2048 plus a wave of at most 2047, so never 0; a non-zero value among
                // the last 32 entries shows data reached the end of the graph buffer.
                Assert.Contains(graph.Skip(LinkDef.GRAPH_MAX - 32), v => v != 0);
                //描き替えた前のグラフ画像は解放される
                PictureBox picture = app.Get<PictureBox>("PicGraph");
                Image drawn = app.Ui(() => picture.Image);
                WaitFor(() => app.Ui(() => picture.Image) != drawn, "graph redrawn");
                // A disposed System.Drawing image throws ArgumentException on Width, which is how
                // the test sees that the replaced graph image was freed.
                Assert.Throws<ArgumentException>(() => drawn.Width);
                string unit = sensor.Freq == 1 ? " 2" : "5 ";
                WaitFor(() => app.Ui(() => app.Get<Label>("LabelUnitX01").Text) == unit, "time axis labelled");
                Assert.Equal("停止(&A)", app.Ui(() => app.Get<CheckBox>("CheckAction").Text));

                app.Click("CheckAction");
                WaitFor(() => !sensor.Measuring && !AppHarness.Dev.State.Start, "stopped");

                //開始のキャンセル
                app.Ui(() =>
                {
                    // Invoke from the UI thread runs at once, so click and cancel run back to back
                    // with no message handled between them; the start must be withdrawn, and 700
                    // ms later the sensor must still not be measuring.
                    app.Click("CheckAction");
                    app.Handler("ButtonStartCan_Click");
                });
                Assert.Equal(LinkDef.SYSTEM_CMD_SND_NONE, AppHarness.Dev.Send.Cmd);
                Thread.Sleep(700);
                Assert.False(sensor.Measuring);
            }
        }

        [Fact]
        public void SaveCsv_WritesHeaderAndSamples()
        {
            using (var app = new AppHarness("[BluetoothLE]\r\nFilePath={dir}\r\n"))
            {
                app.Connect(0);
                app.Click("CheckAction");
                WaitFor(() => AppHarness.Dev.State.Start, "measuring");
                app.Click("CheckSave");
                WaitFor(() => AppHarness.Dev.Recv.Save.Pos >= 64, "samples saved");
                app.Click("CheckSave");
                // The count is read after saving is switched off, and the file must hold exactly
                // that many sample lines after its three header lines.
                int saved = AppHarness.Dev.Recv.Save.Pos;

                string file = Directory.GetFiles(app.Dir, "*_EMGData.csv").Single();
                Assert.Matches(@"^\d{14}_EMGData\.csv$", Path.GetFileName(file));
                string[] lines = File.ReadAllLines(file, Encoding.GetEncoding("Shift_JIS"));
                Assert.StartsWith("EMGデータ,", lines[0]);
                Assert.Equal("増幅率,サンプリング周波数,RMS（時定数）", lines[1]);
                Assert.Equal(app.Ui(() => app.Get<ComboBox>("ComboGain").Text + "," + app.Get<ComboBox>("ComboFreq").Text + "," + app.Get<ComboBox>("ComboMode").Text), lines[2]);
                Assert.Equal(saved, lines.Length - 3);
                Assert.All(lines.Skip(3), line => Assert.InRange(int.Parse(line), 0, LinkDef.VALUE_MAX));
            }
        }

        [Fact]
        public void Options_UpdateWritesSettingsToSensorAndIni()
        {
            using (var app = new AppHarness())
            {
                SimulatedSensor sensor = app.Connect(0);
                app.Ui(() => app.Get<ToolStripMenuItem>("MenuOptionConf").PerformClick());
                app.Ui(() =>
                {
                    app.Get<TextBox>("TextPath").Text = app.Dir;
                    // Indexes 2, 1 and 3 should become gain 3, frequency 2 and mode 10 on the
                    // sensor: gain and frequency are index plus one, mode is index plus 7.
                    app.Get<ComboBox>("ComboGain").SelectedIndex = 2;
                    app.Get<ComboBox>("ComboFreq").SelectedIndex = 1;
                    app.Get<ComboBox>("ComboMode").SelectedIndex = 3;
                    app.Get<ComboBox>("ComboFrameRate").SelectedIndex = 4;
                    app.Get<Button>("ButtonUpdate").PerformClick();
                });
                WaitFor(() => app.Ui(() => app.Get<Panel>("PanelMain").Visible), "back on the main panel");
                Assert.Equal(new[] { 3, 2, 10 }, new[] { (int)sensor.Gain, sensor.Freq, sensor.Mode });
                string ini = File.ReadAllText(Path.Combine(app.Dir, "EmgEyeBLE.ini"));
                Assert.Contains("FilePath=" + app.Dir, ini);
                Assert.Contains("FrameRate=4", ini);
                Assert.Equal(500, app.Ui(() => app.Get<System.Windows.Forms.Timer>("TimerGraph").Interval));

                //元の設定に戻す
                app.Ui(() => app.Get<ToolStripMenuItem>("MenuOptionConf").PerformClick());
                app.Ui(() =>
                {
                    app.Get<ComboBox>("ComboGain").SelectedIndex = 0;
                    app.Get<ComboBox>("ComboFreq").SelectedIndex = 0;
                    app.Get<ComboBox>("ComboMode").SelectedIndex = 0;
                    app.Get<Button>("ButtonUpdate").PerformClick();
                });
                // Other tests rely on the static sensor's defaults of gain 1, frequency 1 and mode
                // 0; at frequency 2 it sends 16-sample frames without the sequence bytes that the
                // data recovery test reads.
                WaitFor(() => app.Ui(() => app.Get<Panel>("PanelMain").Visible) && sensor.Mode == 0, "settings restored");
            }
        }

        [Fact]
        public void Offset_PanelCountsSecondsUntilTheSensorsAck()
        {
            using (var app = new AppHarness())
            {
                app.Connect(0);
                app.Ui(() => app.Get<ToolStripMenuItem>("MenuOffsetCtrl").PerformClick());
                // The simulated sensor acknowledges the offset command three seconds after it
                // arrives, so the panel must show and count at least one second before it closes.
                WaitFor(() => app.Ui(() => app.Get<Panel>("PanelOffset").Visible && app.Get<ProgressBar>("ProgressOffset").Value >= 1), "seconds counting");
                WaitFor(() => !AppHarness.Dev.State.Offset.On && !app.Ui(() => app.Get<Panel>("PanelOffset").Visible), "offset done");
            }
        }

        [Fact]
        public void Disconnect_ClosesTheLinkAndResetsTheControls()
        {
            using (var app = new AppHarness())
            {
                SimulatedSensor sensor = app.Connect(1);
                // The second sensor starts at battery 18, which the app is expected to mark as
                // colour 2; after unlinking the colour must be back to 1.
                WaitFor(() => AppHarness.Dev.State.Ah.Color == 2, "low battery colour");
                app.ClickLink();
                WaitFor(() => AppHarness.Dev.State.Link == LinkDef.SYSTEM_LINK_OFF, "unlinked");
                Assert.Null(AppHarness.Gatt.Char);
                WaitFor(() => app.Ui(() => app.Get<CheckBox>("CheckLink").Text == "接続(&O)" && !app.Get<CheckBox>("CheckAction").Enabled &&
                                           app.Get<ComboBox>("ComboDevList").Enabled && app.Get<Label>("LabelOnOff").Text == "Ver -.--"), "unlinked controls");
                Assert.Equal(1, AppHarness.Dev.State.Ah.Color);
            }
        }

        [Fact]
        public void Reconnect_WhileMeasuring_ResumesAfterDropout()
        {
            // With the variable at 10, each measurement start makes the sensor go silent after its
            // tenth frame: writes fail as Unreachable and nothing is notified until a new Notify
            // write links it again. Unset, the sensor parses 0, a frame count never reached, so no
            // dropout happens.
            Environment.SetEnvironmentVariable("EMG_SENSOR_DROPOUT", "10");
            try
            {
                using (var app = new AppHarness())
                {
                    app.Connect(0);
                    GattCharacteristic before = AppHarness.Gatt.Char;
                    app.Click("CheckAction");
                    WaitFor(() => app.Ui(() => app.Get<Panel>("PanelRelink").Visible), "relink panel");
                    // Only 320 samples come before the dropout, so more than 640 means data flowed
                    // again after relinking; the 30-second limit leaves time for the relink.
                    WaitFor(() => !app.Ui(() => app.Get<Panel>("PanelRelink").Visible) && AppHarness.Dev.Recv.Seq.Now > 20 * 32, "measurement goes on", 30);
                    Assert.NotSame(before, AppHarness.Gatt.Char);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("EMG_SENSOR_DROPOUT", null);
            }
        }

        [Fact]
        public void Reconnect_WhileIdle_ReopensAClosedLink()
        {
            using (var app = new AppHarness())
            {
                app.Connect(0);
                GattCharacteristic before = AppHarness.Gatt.Char;
                // Disposing the service from outside closes it and unlinks the sensor; the app
                // must take a new characteristic and bring its standby relink step back to the
                // start.
                before.Service.Dispose();
                WaitFor(() => AppHarness.Gatt.Char != null && AppHarness.Gatt.Char != before &&
                              AppHarness.Dev.State.Relink.Standby.Step == LinkDef.RELNK_INI_STEP_INI, "link reopened");
            }
        }

        [Fact]
        public void DataRecovery_AsksForAResendAfterALostFrame()
        {
            using (var app = new AppHarness())
            {
                SimulatedSensor sensor = app.Connect(0);
                GattCharacteristic link = AppHarness.Gatt.Char;
                var sent = new List<int>();
                int lost = -1;
                // This handler is added after the form's, and the event raises a snapshot of its
                // handlers: frame 160 still reaches the form and then unhooks it, frame 192 finds
                // only this handler and so never reaches the form, and from 224 on the form is
                // hooked again. Sample 192 is the lost frame the form must ask for again.
                TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> lose = (s, a) =>
                {
                    var frame = new byte[a.CharacteristicValue.Length];
                    Windows.Storage.Streams.DataReader.FromBuffer(a.CharacteristicValue).ReadBytes(frame);
                    if (frame.Length != LinkDef.LEN_LONG_DATA)
                    {
                        return;
                    }
                    // Long frames carry their first sample number little-endian in bytes 2 and 3.
                    int seq = frame[2] + frame[3] * 256;
                    lock (sent)
                    {
                        sent.Add(seq);
                    }
                    //フレームを1つ落とす
                    if (seq == 5 * 32)
                    {
                        link.ValueChanged -= FormMain.CharValueChanged;
                    }
                    else if (seq == 6 * 32 && lost < 0)
                    {
                        lost = seq;
                        link.ValueChanged += FormMain.CharValueChanged;
                    }
                };
                link.ValueChanged += lose;
                app.Click("CheckAction");
                WaitFor(() => AppHarness.Dev.Recv.Seq.Now > 12 * 32, "stream resumed");
                link.ValueChanged -= lose;
                lock (sent)
                {
                    Assert.True(sent.Count(s => s == lost) >= 2, "lost frame sent again");
                }
            }
        }

        [Fact]
        public void EventLog_AppendsDatedLines()
        {
            using (var app = new AppHarness())
            {
                // The log goes to a Log folder under the working directory, one file per day; the
                // fresh folder makes this its only line.
                new ClassLinkFile().SaveLogData("接続テスト");
                string log = Path.Combine(app.Dir, "Log", DateTime.Today.ToString("yyyyMMdd") + "_Graph.Log");
                Assert.Matches(@"^\[.+\] >> 接続テスト$", File.ReadAllLines(log, Encoding.GetEncoding("Shift_JIS")).Single());
            }
        }

        [Fact]
        public void Exit_ClosesTheLinkAndStopsScanning()
        {
            using (var app = new AppHarness())
            {
                app.Connect(0);
                int heard = 0;
                AppHarness.Gatt.Adv.Watcher.Received += (s, a) => Interlocked.Increment(ref heard);
                app.Ui(() => app.Get<ToolStripMenuItem>("MenuClose").PerformClick());
                Assert.True(app.Form.IsDisposed);
                Assert.Null(AppHarness.Gatt.Char);
                int after = heard;
                // The watcher advertises about once a second, so two and a half quiet seconds show
                // scanning has stopped.
                Thread.Sleep(2500);
                Assert.Equal(after, heard);
                // Dispose skips its stop and unlink steps for a disposed form, so the static link
                // state is set off here directly.
                AppHarness.SetLink(LinkDef.SYSTEM_LINK_OFF);
            }
        }

        [Fact]
        public void Resize_RecentresTheStatusPanels()
        {
            using (var app = new AppHarness())
            {
                app.Ui(() =>
                {
                    app.Form.Size = new Size(1000, 700);
                    foreach (string name in new[] { "PanelStart", "PanelStop", "PanelReadConf", "PanelSaveConf", "PanelOffset", "PanelLink", "PanelUnlink", "PanelRelink" })
                    {
                        Panel panel = app.Get<Panel>(name);
                        // At 1000 by 700, a panel 200 wide and 100 high should sit at left 500 -
                        // 100 = 400 and top 350 - 100 = 250: centred across, but raised by its
                        // full height rather than half.
                        Assert.Equal(app.Form.Width / 2 - panel.Width / 2, panel.Left);
                        Assert.Equal(app.Form.Height / 2 - panel.Height, panel.Top);
                    }
                });
            }
        }
    }
}
