/*
 * Drives a real FormMain for the tests: each harness makes a fresh temp folder with its own
 * EmgEyeBLE.ini, makes it the working directory, then builds and shows the form on one shared STA
 * thread. All control access is marshalled onto that thread through Ui and OnUi, and link state
 * lives in the form's statics, so it outlives any one form; the constructor and Dispose both close
 * a link left open. The assembly attribute runs the tests one at a time, since they share that
 * thread, the statics and the working directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EmgEyeBLE;
using EmgEyeBLE.BLE;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EmgEyeBLE.Tests
{
    /// <summary>
    /// A real FormMain shown on a UI thread of its own, in a working directory that holds an
    /// EmgEyeBLE.ini, with its private handlers and static state reached by reflection.
    /// </summary>
    internal sealed class AppHarness : IDisposable
    {
        /// <summary>
        /// NonPublic with Instance and Static finds the form's private control fields, its static
        /// stDev and stGatt, and protected members such as Control.OnClick.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Made once per test run by StartUiThread and shared by every harness, so it outlives each
        /// form.
        /// </summary>
        private static Control invoker;

        public readonly FormMain Form;
        public readonly string Dir;

        public AppHarness(string ini = "[BluetoothLE]\r\nFrameRate=0\r\n")
        {
            Dir = Path.Combine(Path.GetTempPath(), "EmgEyeBLE.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            File.WriteAllText(Path.Combine(Dir, "EmgEyeBLE.ini"), ini.Replace("{dir}", Dir));
            Directory.SetCurrentDirectory(Dir);
            // Link state is static and can be left on by an earlier test; it is set off before the
            // old service is disposed.
            if (Dev.State.Link != LinkDef.SYSTEM_LINK_OFF)
            {
                //前のテストが残したリンクを閉じる
                SetLink(LinkDef.SYSTEM_LINK_OFF);
                CloseLink();
            }
            StartUiThread();
            Form = Ui(() =>
            {
                var form = new FormMain();
                form.Show();
                return form;
            });
            // The form counts as ready only once its display timer runs and it is visible, both
            // read on the UI thread.
            WaitFor(() => Ui(() => Get<System.Windows.Forms.Timer>("TimerDisp").Enabled && Form.Visible), "form shown");
        }

        public static ClassLinkSturct.DevInfo Dev
        {
            get { return (ClassLinkSturct.DevInfo)typeof(FormMain).GetField("stDev", Private).GetValue(null); }
        }

        public static ClassLinkSturct.Gatt Gatt
        {
            get { return (ClassLinkSturct.Gatt)typeof(FormMain).GetField("stGatt", Private).GetValue(null); }
        }

        /// <summary>
        /// Ends the workers of a form that was closed while linked, as the end of the process would.
        /// </summary>
        public static void SetLink(byte link)
        {
            // The whole field is read, changed and written back, so the change holds even if
            // DevInfo is a value type, for which GetValue hands out a boxed copy.
            FieldInfo field = typeof(FormMain).GetField("stDev", Private);
            var dev = (ClassLinkSturct.DevInfo)field.GetValue(null);
            dev.State.Link = link;
            field.SetValue(null, dev);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(FormMain).GetField(field, Private).GetValue(Form);
        }

        public T Ui<T>(Func<T> work)
        {
            // Invoke blocks until work has run on the UI thread, returns its result as object for
            // the cast, and rethrows anything work throws.
            return (T)invoker.Invoke(work);
        }

        /// <summary>
        /// Runs on the one UI thread of the test run: Mono's Windows Forms wants every control made
        /// there.
        /// </summary>
        public static void OnUi(Action work)
        {
            StartUiThread();
            invoker.Invoke(work);
        }

        public void Ui(Action work)
        {
            OnUi(work);
        }

        /// <summary>
        /// Clicks a check box as the user would: it toggles, then its Click handler runs.
        /// </summary>
        public void Click(string checkBox)
        {
            Ui(() => typeof(Control).GetMethod("OnClick", Private).Invoke(Get<CheckBox>(checkBox), new object[] { EventArgs.Empty }));
        }

        public void Handler(string name)
        {
            Ui(() => typeof(FormMain).GetMethod(name, Private).Invoke(Form, new object[] { Form, EventArgs.Empty }));
        }

        /// <summary>
        /// Picks the sensor listed at index, once it is listed.
        /// </summary>
        public SimulatedSensor Select(int index)
        {
            ComboBox devices = Get<ComboBox>("ComboDevList");
            // The sensor is looked up in Gatt.Adv.ArgsList at the same index, so the combo box and
            // that list must hold the sensors in the same order.
            WaitFor(() => Ui(() => devices.Items.Count) > index, "sensor listed");
            Ui(() => devices.SelectedIndex = index);
            return SimulatedSensor.Find(Gatt.Adv.ArgsList[index].BluetoothAddress);
        }

        public SimulatedSensor Connect(int index)
        {
            SimulatedSensor sensor = Select(index);
            ClickLink();
            // Waiting for the link worker as well as the ON state means the worker's steps after
            // linking have run through.
            WaitFor(() => Dev.State.Link == LinkDef.SYSTEM_LINK_ON && !LinkWorkerBusy, "linked");
            return sensor;
        }

        public static void WaitFor(Func<bool> condition, string what, int seconds = 15)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting for " + what + $" (link {Dev.State.Link}, start {Dev.State.Start}, cmd {Dev.Send.Cmd}, relink {Dev.State.Relink.Standby.Step}/{Dev.State.Relink.Act.Step})");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                if (Dev.State.Start)
                {
                    Click("CheckAction");
                    // Stopping counts as done only when the pending command is back to none as
                    // well.
                    WaitFor(() => !Dev.State.Start && Dev.Send.Cmd == LinkDef.SYSTEM_CMD_SND_NONE, "stopped");
                }
                if (Dev.State.Link == LinkDef.SYSTEM_LINK_ON)
                {
                    ClickLink();
                }
                WaitFor(() => Dev.State.Link == LinkDef.SYSTEM_LINK_OFF, "unlinked");
                Ui(() => Form.Close());
            }
            WaitFor(() => !WorkerBusy("BgWorkerCmd") && !WorkerBusy("BgWorkerRelink") && !LinkWorkerBusy, "workers ended");
            // Disposes any service still held in stGatt, so the simulated sensor drops this link
            // before the next harness.
            CloseLink();
        }

        public bool LinkWorkerBusy
        {
            get { return WorkerBusy("BgWorkerLink"); }
        }

        private bool WorkerBusy(string worker)
        {
            return Ui(() => Get<System.ComponentModel.BackgroundWorker>(worker).IsBusy);
        }

        /// <summary>
        /// 接続/切断, once the last one has run through, as the user can click it only then.
        /// </summary>
        public void ClickLink()
        {
            WaitFor(() => !LinkWorkerBusy, "link worker idle");
            Click("CheckLink");
        }

        private static void CloseLink()
        {
            if (Gatt.Char != null)
            {
                Gatt.Char.Service.Dispose();
            }
        }

        private static void StartUiThread()
        {
            if (invoker != null)
            {
                return;
            }
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                // Reading Handle forces the window handle into being before ready is set, so
                // Invoke from other threads has a target.
                var handle = invoker.Handle;
                ready.Set();
                Application.Run();
            });
            // Background so this never-ending message loop can't keep the process alive; STA as
            // Windows Forms requires.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }
    }
}
