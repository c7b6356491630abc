// Stand-in for Android.Runtime.JNIEnv: the old-style JNI calls of the bindings, over the stand-in's handle table
// (Java.Interop.JniHandles) and its call dispatch (Java.Interop.JniDispatch). No JVM: strings and arrays cross as copies.
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, IntPtr> methodIds = new Dictionary<string, IntPtr>();
        static readonly Dictionary<IntPtr, string> methodNames = new Dictionary<IntPtr, string>();
        static long nextId = 1;

        // --- references

        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;

        /// <summary>
        /// Unlike Xamarin.Android, which frees the global reference here, this stub does nothing,
        /// and NewGlobalRef hands back the same handle instead of a new reference.
        /// </summary>
        public static void DeleteGlobalRef(IntPtr jobject) { }

        public static void DeleteLocalRef(IntPtr jobject) => JniHandles.DeleteLocal(jobject);

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        // --- classes

        public static IntPtr FindClass(string classname) => JniHandles.ClassHandle(classname.Replace('.', '/'));

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = FindClass(classname);
            return cachedJniClassHandle;
        }

        public static IntPtr GetObjectClass(IntPtr jobject) => JniHandles.ClassHandle(JniHandles.JavaNames(JniHandles.Resolve(jobject)).First());

        public static string GetClassNameFromInstance(IntPtr jobject) => JniHandles.JavaNames(JniHandles.Resolve(jobject)).First().Replace('/', '.');

        public static bool IsInstanceOf(IntPtr jobject, IntPtr jclass)
        {
            var name = JniHandles.ClassName(jclass);
            return JniHandles.JavaNames(JniHandles.Resolve(jobject)).Contains(name);
        }

        // --- methods

        public static IntPtr GetMethodID(IntPtr jclass, string name, string signature)
        {
            // Method ids are keyed only by name and signature, whatever the class, and an unknown
            // method still gets an id. Xamarin.Android's GetMethodID throws when the class has no
            // such method.
            var key = name + "." + signature;
            lock (gate)
            {
                if (!methodIds.TryGetValue(key, out var id))
                {
                    id = (IntPtr)nextId++;
                    methodIds[key] = id;
                    methodNames[id] = key;
                }
                return id;
            }
        }

        static string MethodName(IntPtr id)
        {
            lock (gate)
                return methodNames[id];
        }

        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => CallVoidMethod(jobject, jmethod, null);

        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var target = JniHandles.Resolve(jobject);
            JniDispatch.Invoke(JniHandles.JavaNames(target).First(), MethodName(jmethod), target, (JniArgumentValue*)parms);
        }

        // --- instances of Java classes made for managed types (or of replaced Java classes)

        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] constructorParameters)
        {
            var type = JniHandles.JavaSideType(jniClassName);
            // For a class with no known type here, a handle that resolves to null is returned.
            // Xamarin.Android would allocate a real Java object.
            if (type == null)
                return JniHandles.Register(null);
            unsafe
            {
                fixed (JValue* p = constructorParameters)
                    return JniDispatch.Create(jniClassName, signature, (JniArgumentValue*)p);
            }
        }

        public static unsafe IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
        {
            var name = JniHandles.ClassName(jclass);
            if (JniHandles.JavaSideType(name) == null)
                return JniHandles.Register(null);
            return JniDispatch.Create(name, MethodName(constructorId).Substring("<init>.".Length), (JniArgumentValue*)constructorParameters);
        }

        /// <summary>The Java class of a managed type is the nearest [Register] name up its bases.</summary>
        public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature, JniArgumentValue* constructorParameters)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var name = System.Reflection.CustomAttributeExtensions.GetCustomAttribute<RegisterAttribute>(t, false)?.Name;
                if (name != null && JniHandles.JavaSideType(name) != null)
                    return JniDispatch.Create(name, jniCtorSignature, constructorParameters);
            }
            return JniHandles.Register(null);
        }

        public static unsafe IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JniArgumentValue* constructorParameters) =>
            StartCreateInstance(jclass, constructorId, (JValue*)constructorParameters);

        /// <summary>
        /// Empty in this stub, because StartCreateInstance has already run the constructor. In
        /// Xamarin.Android, StartCreateInstance only allocates the object and FinishCreateInstance
        /// calls its constructor.
        /// </summary>
        public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] constructorParameters) { }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) { }

        // --- strings

        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JniHandles.HandleOf(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var v = JniHandles.Resolve(value);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JniHandles.DeleteLocal(value);
            return v?.ToString();
        }

        // --- arrays: a Java array is a copy held in the handle table

        static IntPtr Store(Array array) => array == null ? IntPtr.Zero : JniHandles.HandleOf(array.Clone());

        public static IntPtr NewArray(bool[] array) => Store(array);
        public static IntPtr NewArray(byte[] array) => Store(array);
        public static IntPtr NewArray(char[] array) => Store(array);
        public static IntPtr NewArray(short[] array) => Store(array);
        public static IntPtr NewArray(int[] array) => Store(array);
        public static IntPtr NewArray(long[] array) => Store(array);
        public static IntPtr NewArray(float[] array) => Store(array);
        public static IntPtr NewArray(double[] array) => Store(array);
        public static IntPtr NewArray(string[] array) => Store(array);

        public static IntPtr NewArray<T>(T[] array)
        {
            if (array == null)
                return IntPtr.Zero;
            return JniHandles.HandleOf(array.Select(e => JniDispatch.ToJava(e, typeof(object))).ToArray());
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type = null)
        {
            var v = JniHandles.Resolve(array_ptr) as Array;
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JniHandles.DeleteLocal(array_ptr);
            if (v == null)
                return null;
            element_type ??= v.GetType().GetElementType();
            return (Array)JniDispatch.ToManaged(v.Clone(), element_type.MakeArrayType());
        }

        static void Copy(IntPtr src, Array dest)
        {
            var v = (Array)JniHandles.Resolve(src);
            var converted = (Array)JniDispatch.ToManaged(v, dest.GetType());
            Array.Copy(converted, dest, Math.Min(converted.Length, dest.Length));
        }

        static void Copy(Array src, IntPtr dest)
        {
            var v = (Array)JniHandles.Resolve(dest);
            for (int i = 0; i < Math.Min(src.Length, v.Length); i++)
                v.SetValue(JniDispatch.ToJava(src.GetValue(i), v.GetType().GetElementType()), i);
        }

        public static void CopyArray(IntPtr src, bool[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, byte[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, char[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, short[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, int[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, long[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, float[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, double[] dest) => Copy(src, dest);
        public static void CopyArray(IntPtr src, string[] dest) => Copy(src, dest);
        public static void CopyArray<T>(IntPtr src, T[] dest) => Copy(src, dest);
        public static void CopyArray(byte[] src, IntPtr dest) => Copy(src, dest);
    }
}
