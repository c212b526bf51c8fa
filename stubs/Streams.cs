// Stand-in for Windows.Storage.Streams (Windows Runtime): a byte buffer, and the writer and
// reader that the app packs and unpacks it with.
using System;
using System.Collections.Generic;

namespace Windows.Storage.Streams
{
    public enum ByteOrder
    {
        LittleEndian,
        BigEndian,
    }

    public interface IBuffer
    {
        uint Length { get; }
    }

    internal class Buffer : IBuffer
    {
        public readonly byte[] Data;

        public Buffer(byte[] data)
        {
            Data = data;
        }

        public uint Length
        {
            get { return (uint)Data.Length; }
        }
    }

    public class DataWriter
    {
        private readonly List<byte> bytes = new List<byte>();

        public ByteOrder ByteOrder { get; set; }

        public void WriteBytes(byte[] value)
        {
            bytes.AddRange(value);
        }

        public IBuffer DetachBuffer()
        {
            var buffer = new Buffer(bytes.ToArray());
            bytes.Clear();
            return buffer;
        }
    }

    public class DataReader : IDisposable
    {
        private readonly byte[] data;
        private int position;

        private DataReader(byte[] data)
        {
            this.data = data;
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            // Only this stub's own Buffer can be read; any other IBuffer throws
            // InvalidCastException here, while the Windows reader takes any IBuffer.
            return new DataReader(((Buffer)buffer).Data);
        }

        public void ReadBytes(byte[] value)
        {
            Array.Copy(data, position, value, 0, value.Length);
            position += value.Length;
        }

        public void Dispose()
        {
        }
    }
}
