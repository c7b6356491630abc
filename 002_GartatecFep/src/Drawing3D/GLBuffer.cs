using System;

namespace Gartatec.Fep.Drawing3D
{
    /// <summary>
    /// A growing block of unmanaged floats that vertex data is written into before it is uploaded.
    /// </summary>
    public unsafe class GLBuffer : IDisposable
    {
        private const int INITIAL_FLOAT_COUNT = 1024;

        private int _floatCount = INITIAL_FLOAT_COUNT;

        public GLBuffer()
        {
            Data = Unmanaged.AllocAndInit<float>(_floatCount);
        }

        public void* Data { get; private set; }

        /// <summary>
        /// In bytes.
        /// </summary>
        public int Size => _floatCount * sizeof(float);

        /// <summary>
        /// Doubles the room; the data moves, so a pointer taken before is no longer valid.
        /// </summary>
        public void Resize()
        {
            _floatCount *= 2;
            Data = Unmanaged.Resize<float>(Data, _floatCount);
        }

        public void Dispose()
        {
            if (Data != null)
            {
                Unmanaged.Free(Data);
                Data = null;
            }
        }
    }
}
