/*
 * Pointer wrappers over Marshal's HGlobal heap, sized as element count times Marshal.SizeOf(T) and
 * returned as raw void*. Memory from Alloc, AllocAndInit or Resize is released with Free. Alloc
 * leaves the contents as they are, while AllocAndInit zeroes them; for example,
 * AllocAndInit<float>(6) zeroes 24 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Gartatec.Fep.Drawing3D
{
    public static class Unmanaged
    {
        // Allocate unmanaged memory.
        public unsafe static void* Alloc<T>(int elementCount)
            where T : struct
        {
            return Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)) * elementCount).ToPointer();
        }

        // Allocate unmanaged memory.
        public unsafe static void* AllocAndInit<T>(int elementCount)
            where T : struct
        {
            var size = Marshal.SizeOf(typeof(T)) * elementCount;
            var p = (byte*)Marshal.AllocHGlobal(size).ToPointer();

            // Zeroes one byte at a time across the full byte size, not the element count.
            for (int i = 0; i < size; i++)
                p[i] = 0;

            return p;
        }

        // Free unmanaged memory.
        public unsafe static void Free(void* pointerToUnmanagedMemory)
        {
            Marshal.FreeHGlobal(new IntPtr(pointerToUnmanagedMemory));
        }

        // Reallocate unmanaged memory to increase memoey space.
        public unsafe static void* Resize<T>(void* oldPointer, int newElementCount)
            where T : struct
        {
            // The returned pointer may differ from oldPointer, so callers must keep the returned
            // value; the new size is counted in elements.
            return Marshal.ReAllocHGlobal(new IntPtr(oldPointer), new IntPtr(Marshal.SizeOf(typeof(T)) * (newElementCount))).ToPointer();
        }
    }
}
