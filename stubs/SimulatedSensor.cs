// Stand-in for the wireless EMG amplifier, which can't be had here: it speaks the sensor's wire
// protocol (../shared/PROTOCOL.md) with state of its own and answers on a thread of its own.
// EMG_SENSOR_DROPOUT=N makes it fall silent after N data frames of a measurement, as if out of
// range, until the app links again (a new Notify write). RefusesNotify makes it turn the Notify
// write down, as a sensor whose firmware refuses it.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Stubs
{
    public class SimulatedSensor
    {
        public static readonly Guid ServiceUuid = Guid.Parse("49535343-fe7d-4ae5-8fa9-9fafd205e455");
        public static readonly Guid CharacteristicUuid = Guid.Parse("49535343-1e4d-4bd9-ba61-23c647249616");

        public static readonly SimulatedSensor[] All =
        {
            new SimulatedSensor(0x001B2C3D4E01, "EMG Sensor 1", 1, 5, 80),
            new SimulatedSensor(0x001B2C3D4E02, "EMG Sensor 2", 2, 1, 18),
        };

        public readonly ulong Address;
        public readonly string Name;
        public volatile byte Gain = 1;
        public volatile byte Freq = 1;
        public volatile byte Mode;
        public volatile byte Battery;
        public volatile bool Measuring;
        public volatile bool RefusesNotify;

        private readonly byte major;
        private readonly byte minor;
        private int dropoutAfter;
        private readonly BlockingCollection<byte[]> inbox = new BlockingCollection<byte[]>();
        private volatile GattCharacteristic link;
        private volatile bool silent;
        private bool paused;
        private bool droppedOut;
        private int framesSent;
        private ushort sequence;
        private DateTime nextFrame;
        private DateTime offsetDone = DateTime.MaxValue;
        private DateTime nextDrain;

        private SimulatedSensor(ulong address, string name, byte major, byte minor, byte battery)
        {
            Address = address;
            Name = name;
            this.major = major;
            this.minor = minor;
            Battery = battery;
            new Thread(Run) { IsBackground = true, Name = name }.Start();
        }

        public static SimulatedSensor Find(ulong address)
        {
            return All.FirstOrDefault(sensor => sensor.Address == address);
        }

        /// <summary>
        /// Takes the Notify write and sends to that characteristic from then on; false, and no
        /// link, while RefusesNotify is set.
        /// </summary>
        internal bool Link(GattCharacteristic characteristic)
        {
            if (RefusesNotify)
            {
                return false;
            }
            link = characteristic;
            silent = false;
            return true;
        }

        internal void Unlink(GattDeviceService service)
        {
            GattCharacteristic current = link;
            if (current != null && current.Service == service)
            {
                link = null;
            }
        }

        /// <summary>
        /// Takes a written command; false while the sensor is out of range.
        /// </summary>
        internal bool Receive(byte[] command)
        {
            if (silent)
            {
                return false;
            }
            inbox.Add(command);
            return true;
        }

        private int SampleRate
        {
            get { return Freq == 2 ? 200 : 500; }
        }

        private int FrameSamples
        {
            get { return Freq == 2 ? 16 : 32; }
        }

        private int FramePeriodMs
        {
            get { return FrameSamples * 1000 / SampleRate; }
        }

        private void Run()
        {
            while (true)
            {
                byte[] command;
                if (inbox.TryTake(out command, 10))
                {
                    Handle(command);
                }
                Tick();
            }
        }

        private void Handle(byte[] command)
        {
            if (command.Length < 2 || command[0] != 0x0D)
            {
                return;
            }
            byte code = command[1];
            byte setting = (byte)(code & 0x0F);
            switch (code >> 4)
            {
                case 0x1:
                    Measuring = true;
                    paused = false;
                    droppedOut = false;
                    framesSent = 0;
                    int.TryParse(Environment.GetEnvironmentVariable("EMG_SENSOR_DROPOUT"), out dropoutAfter);
                    sequence = 0;
                    nextFrame = DateTime.Now.AddMilliseconds(FramePeriodMs);
                    Send(0x02, 0x01, 0x03);
                    break;
                case 0x2:
                    Measuring = false;
                    if (code == 0x20)
                    {
                        Send(0x02, 0x02, 0x03);
                    }
                    break;
                case 0x4:
                    if (code == 0x40)
                    {
                        Send(0x02, 0x07, Battery, 0x00, 0x03);
                    }
                    else if (code == 0x41)
                    {
                        Send(0x02, 0x05, major, minor, 0x00, 0x03);
                    }
                    break;
                case 0x5:
                    Gain = setting;
                    Send(0x02, 0x06, 0x03);
                    break;
                case 0x6:
                    Freq = setting;
                    Send(0x02, 0x06, 0x03);
                    break;
                case 0x7:
                    Mode = setting;
                    Send(0x02, 0x06, 0x03);
                    break;
                case 0x8:
                    if (code == 0x80 && command.Length >= 4)
                    {
                        paused = true;
                        sequence = (ushort)(command[2] | (command[3] << 8));
                        Send(0x02, 0x0C, command[2], command[3], 0x00, 0x03);
                    }
                    else if (code == 0x81)
                    {
                        paused = false;
                        nextFrame = DateTime.Now;
                    }
                    break;
                case 0xE:
                    Send(0x02, 0x0B, (byte)((Freq << 4) | Gain), (byte)(Mode << 4), 0x00, 0x03);
                    break;
                case 0xF:
                    offsetDone = DateTime.Now.AddSeconds(3);
                    break;
            }
        }

        private void Tick()
        {
            DateTime now = DateTime.Now;
            if (now >= offsetDone)
            {
                offsetDone = DateTime.MaxValue;
                Send(0x02, 0x06, 0x03);
            }
            if (link == null)
            {
                nextDrain = now.AddSeconds(20);
            }
            else if (now >= nextDrain && Battery > 0)
            {
                nextDrain = now.AddSeconds(20);
                Battery--;
            }
            if (Measuring && !paused && now >= nextFrame)
            {
                nextFrame = nextFrame.AddMilliseconds(FramePeriodMs);
                if (nextFrame < now)
                {
                    nextFrame = now;
                }
                Send(BuildFrame());
                if (++framesSent == dropoutAfter && !droppedOut)
                {
                    droppedOut = true;
                    silent = true;
                }
            }
        }

        private byte[] BuildFrame()
        {
            int count = FrameSamples;
            int head = count == 32 ? 4 : 2;
            var frame = new byte[head + count * 3 / 2 + 2];
            frame[0] = 0x02;
            frame[1] = (byte)(count == 32 ? 0x04 : 0x03);
            if (count == 32)
            {
                frame[2] = (byte)(sequence & 0xFF);
                frame[3] = (byte)(sequence >> 8);
            }
            for (int i = 0; i < count; i += 2)
            {
                int first = Sample(sequence + i);
                int second = Sample(sequence + i + 1);
                int at = head + i * 3 / 2;
                frame[at] = (byte)(first >> 4);
                frame[at + 1] = (byte)(((first & 0x0F) << 4) | (second >> 8));
                frame[at + 2] = (byte)(second & 0xFF);
            }
            frame[frame.Length - 1] = 0x03;
            sequence = (ushort)(sequence + count);
            return frame;
        }

        /// <summary>
        /// A 12-bit sample at the given sample number: a 10 Hz wave around mid-scale whose
        /// amplitude grows with the gain setting.
        /// </summary>
        private int Sample(int number)
        {
            double seconds = (double)number / SampleRate;
            int amplitude = Math.Min(2047, 300 * Math.Max(1, (int)Gain));
            return 2048 + (int)Math.Round(amplitude * Math.Sin(2 * Math.PI * 10 * seconds));
        }

        private void Send(params byte[] bytes)
        {
            GattCharacteristic current = link;
            if (current != null && !silent)
            {
                current.Notify(bytes);
            }
        }
    }
}
