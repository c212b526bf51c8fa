/*
 * Defines the value-type state shared by the link classes: GATT and advertisement handles,
 * per-device state, the pending command, and the receive buffers. Because these are structs,
 * methods take them by ref so changes reach the caller's copy. The arrays inside are references
 * and must be allocated before any Check* or Conv method runs.
 */
using System;
using System.Collections.Generic;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Bluetooth.Advertisement;

namespace EmgEyeBLE.BLE
{
    class ClassLinkSturct
    {
        //Gatt情報
        public struct Gatt
        {
            public GattCharacteristic Char;
            public AdvInfo Adv;
        };

        //Adv情報
        public struct AdvInfo
        {
            public BluetoothLEAdvertisementWatcher Watcher;
            public List<BluetoothLEAdvertisementReceivedEventArgs> ArgsList;
            public int SelectPos;
        };

        //デバイス情報
        public struct DevInfo
        {
            public DevState State;
            public DevSend Send;
            public DevRecv Recv;
        };

        //Dev-State情報
        public struct DevState
        {
            /// <summary>
            /// Holds a LinkEnum.State value; UpdateAhData requires Comp.
            /// </summary>
            public byte Link;
            public AppState Relink;
            public bool Start;
            public bool Save;
            public Ah Ah;
            public Offset Offset;
            public DevVer Ver;
            public DevConf Conf;
        };
        public struct AppState
        {
            /// <summary>
            /// Each field holds a LinkEnum.Step value and a retry count. The data Check* methods
            /// test Act.Step, and UpdateAhData tests Standby.Step, against CheckSeq.
            /// </summary>
            public Relink Standby;
            public Relink Act;
        }
        public struct Relink
        {
            public byte Step;
            public byte Retry;
        };
        public struct Ah
        {
            public byte Value;
            public byte Color;
        };
        public struct Offset
        {
            public bool On;
            public DateTime Start;
        };
        public struct DevVer
        {
            public byte Major;
            public byte Minor;
        };
        public struct DevConf
        {
            public ConfDetail Gain;
            public ConfDetail Freq;
            public ConfDetail Mode;
            public bool Write;
            public int Rate;
            public string Path;
        }
        public struct ConfDetail
        {
            /// <summary>
            /// Value is the 4-bit setting ORed into a command byte and read back by
            /// CheckAllConfReadCmd. Text is what the CSV header prints.
            /// </summary>
            public int Value;
            public string Text;
        }

        //Dev-Send情報
        public struct DevSend
        {
            /// <summary>
            /// Holds one LinkEnum.Cmd code at a time; Non means nothing is pending.
            /// </summary>
            public byte Cmd;
        };

        //Dev-Recv情報
        public struct DevRecv
        {
            public RawInfo Raw;
            public GraphInfo Graph;
            public SaveInfo Save;
            public SeqInfo Seq;
        };
        public struct RawInfo
        {
            public byte[] Data;
            /// <summary>
            /// Number of valid bytes at the front of Data; every Check* method shifts consumed
            /// frames off and reduces it.
            /// </summary>
            public uint Len;
        };
        public struct GraphInfo
        {
            public int[] Data;
            public int Pos;
        };
        public struct SaveInfo
        {
            public int[] Data;
            public int Pos;
        };
        public struct SeqInfo
        {
            public ushort Prev;
            /// <summary>
            /// Next expected sample sequence number; it wraps at 65536.
            /// </summary>
            public ushort Now;
        };
    }
}
