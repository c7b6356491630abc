using System;

namespace Gartatec.Fep.Drawing3D
{
    /// <summary>
    /// Unmanaged scratch memory for vertex data before it is uploaded to GL. Size is in bytes;
    /// Resize doubles it and may move the data, so Data must be read again afterwards.
    /// </summary>
    public unsafe class GLBuffer : IDisposable
    {
        private const int InitialFloats = 1024;

        private void* _data;

        public GLBuffer()
        {
            _data = Unmanaged.AllocAndInit<float>(InitialFloats);
            Size = InitialFloats * sizeof(float);
        }

        public IntPtr Data => new IntPtr(_data);

        public int Size { get; private set; }

        public void Resize()
        {
            _data = Unmanaged.Resize<float>(_data, Size / sizeof(float) * 2);
            Size *= 2;
        }

        public void Dispose()
        {
            if (_data != null)
            {
                Unmanaged.Free(_data);
                _data = null;
            }
        }
    }
}
