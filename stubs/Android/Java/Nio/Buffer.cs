// Stand-in for the Android host: Java.Nio buffers (ByteBuffer, IntBuffer, ByteOrder) over managed arrays.
using System;
using System.Buffers.Binary;

namespace Java.Nio
{
    public abstract class Buffer : Java.Lang.Object
    {
        // The buffer's content as it lies in memory, for pixel copies.
        internal abstract byte[] ToByteArray();
    }

    public sealed class ByteOrder : Java.Lang.Object
    {
        private ByteOrder() { }

        public static readonly ByteOrder BigEndian = new ByteOrder();
        public static readonly ByteOrder LittleEndian = new ByteOrder();
    }

    public class ByteBuffer : Buffer
    {
        private readonly byte[] array;
        private int position;
        private ByteOrder order = ByteOrder.BigEndian;

        private ByteBuffer(byte[] array) { this.array = array; }

        public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);

        public ByteBuffer Order(ByteOrder bo)
        {
            order = bo;
            return this;
        }

        // Reads four bytes at the position, in the buffer's byte order, and moves past them.
        public float Float
        {
            get
            {
                var bytes = array.AsSpan(position, 4);
                position += 4;
                return order == ByteOrder.LittleEndian ? BinaryPrimitives.ReadSingleLittleEndian(bytes) : BinaryPrimitives.ReadSingleBigEndian(bytes);
            }
        }

        internal override byte[] ToByteArray() => array;
    }

    public class IntBuffer : Buffer
    {
        internal readonly int[] Array;

        private IntBuffer(int capacity) { Array = new int[capacity]; }

        public static IntBuffer Allocate(int capacity) => new IntBuffer(capacity);

        internal override byte[] ToByteArray()
        {
            var bytes = new byte[Array.Length * 4];
            System.Buffer.BlockCopy(Array, 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
