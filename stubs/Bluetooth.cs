// Stand-in for Windows.Devices.Bluetooth, .Advertisement and .GenericAttributeProfile (Windows
// Runtime): the advertisement watcher, the device lookup and the one GATT service and
// characteristic of the simulated amplifier (SimulatedSensor).
using System;
using System.Collections.Generic;
using System.Threading;
using Stubs;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth
{
    /// <summary>
    /// Only the one simulated service is ever returned, with no status to check, while Windows
    /// lists every service of the device and reports a status.
    /// </summary>
    public class BluetoothLEDevice
    {
        private readonly SimulatedSensor sensor;

        private BluetoothLEDevice(SimulatedSensor sensor)
        {
            this.sensor = sensor;
        }

        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            return new AsyncOperation<BluetoothLEDevice>(() =>
            {
                SimulatedSensor sensor = SimulatedSensor.Find(bluetoothAddress);
                return sensor == null ? null : new BluetoothLEDevice(sensor);
            });
        }

        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesAsync()
        {
            return new AsyncOperation<GattDeviceServicesResult>(
                () => new GattDeviceServicesResult(new GattDeviceService(sensor)));
        }
    }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisement
    {
        public string LocalName { get; internal set; }
    }

    public class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; internal set; }
        public BluetoothLEAdvertisement Advertisement { get; internal set; }
    }

    /// <summary>
    /// Once started, raises Received about once a second for each advertiser in range, on a
    /// thread of its own, until stopped: the simulated sensors and one advertiser with no name.
    /// </summary>
    public class BluetoothLEAdvertisementWatcher
    {
        private const ulong NamelessAddress = 0x001B2C3D4E00;
        private volatile Thread scanner;

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public void Start()
        {
            scanner = new Thread(Scan) { IsBackground = true };
            scanner.Start();
        }

        public void Stop()
        {
            scanner = null;
        }

        private void Scan()
        {
            while (scanner == Thread.CurrentThread)
            {
                foreach (SimulatedSensor sensor in SimulatedSensor.All)
                {
                    Advertise(sensor.Address, sensor.Name);
                }
                Advertise(NamelessAddress, "");
                Thread.Sleep(1000);
            }
        }

        private void Advertise(ulong address, string name)
        {
            var handler = Received;
            if (handler != null && scanner == Thread.CurrentThread)
            {
                handler(this, new BluetoothLEAdvertisementReceivedEventArgs
                {
                    BluetoothAddress = address,
                    Advertisement = new BluetoothLEAdvertisement { LocalName = name },
                });
            }
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    [Flags]
    public enum GattCharacteristicProperties
    {
        None = 0,
        Write = 8,
        Notify = 16,
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        Notify = 1,
    }

    public enum GattCommunicationStatus
    {
        Success,
        Unreachable,
        ProtocolError,
    }

    public class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(params GattDeviceService[] services)
        {
            Services = services;
        }

        public IReadOnlyList<GattDeviceService> Services { get; private set; }
    }

    public class GattCharacteristicsResult
    {
        internal GattCharacteristicsResult(params GattCharacteristic[] characteristics)
        {
            Characteristics = characteristics;
        }

        public IReadOnlyList<GattCharacteristic> Characteristics { get; private set; }
    }

    /// <summary>
    /// The sensor's data service. Disposing it ends the link; a closed service throws on use.
    /// </summary>
    public class GattDeviceService : IDisposable
    {
        internal readonly SimulatedSensor Sensor;
        internal volatile bool Closed;

        internal GattDeviceService(SimulatedSensor sensor)
        {
            Sensor = sensor;
        }

        public Guid Uuid
        {
            get { return SimulatedSensor.ServiceUuid; }
        }

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsAsync()
        {
            return new AsyncOperation<GattCharacteristicsResult>(() =>
            {
                CheckOpen();
                return new GattCharacteristicsResult(new GattCharacteristic(this));
            });
        }

        public void Dispose()
        {
            Closed = true;
            Sensor.Unlink(this);
        }

        public override string ToString()
        {
            CheckOpen();
            return base.ToString();
        }

        internal void CheckOpen()
        {
            if (Closed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }

    public class GattValueChangedEventArgs
    {
        internal GattValueChangedEventArgs(IBuffer value)
        {
            CharacteristicValue = value;
        }

        public IBuffer CharacteristicValue { get; private set; }
    }

    /// <summary>
    /// The one characteristic: commands are written to it, replies and data come back as
    /// ValueChanged notifications once Notify is written to its client configuration descriptor.
    /// </summary>
    public class GattCharacteristic
    {
        internal GattCharacteristic(GattDeviceService service)
        {
            Service = service;
        }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public Guid Uuid
        {
            get { return SimulatedSensor.CharacteristicUuid; }
        }

        public GattDeviceService Service { get; private set; }

        public GattCharacteristicProperties CharacteristicProperties
        {
            // Always Write and Notify, whatever the device, while the Windows property reports
            // what the peripheral declares.
            get { return GattCharacteristicProperties.Write | GattCharacteristicProperties.Notify; }
        }

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(
            GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            return new AsyncOperation<GattCommunicationStatus>(() =>
            {
                Service.CheckOpen();
                // The descriptor value is ignored here: any value links the characteristic and
                // notifications start, whereas writing None on Windows turns them off.
                return Service.Sensor.Link(this)
                    ? GattCommunicationStatus.Success
                    : GattCommunicationStatus.ProtocolError;
            });
        }

        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            return new AsyncOperation<GattCommunicationStatus>(() =>
            {
                Service.CheckOpen();
                // Only a buffer made by these stubs can be written; any other IBuffer fails the
                // cast and the operation ends in Error, where Windows accepts any IBuffer.
                return Service.Sensor.Receive(((Storage.Streams.Buffer)value).Data)
                    ? GattCommunicationStatus.Success
                    : GattCommunicationStatus.Unreachable;
            });
        }

        internal void Notify(byte[] value)
        {
            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, new GattValueChangedEventArgs(new Storage.Streams.Buffer(value)));
            }
        }
    }
}
