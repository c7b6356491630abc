// Stand-in for the JVM's reference tables: a handle table that maps JNI references (IntPtr) to objects. A handle
// names a C# replacement of a Java library object (stubs/Java/...), a string or array passed across, a Java class,
// or a managed peer (a Java.Lang.Object made in C#, which is its own Java object here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Java.Interop
{
    public static class JniHandles
    {
        sealed class Entry
        {
            public object Target;
            public WeakReference<object> Peer;
            public bool Local;
            public string ClassName;
        }

        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, Entry> entries = new Dictionary<IntPtr, Entry>();
        static readonly Dictionary<object, IntPtr> stable = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();
        static long next = 0x10000;

        static IntPtr Add(Entry e)
        {
            var h = (IntPtr)Interlocked.Add(ref next, 8);
            lock (gate)
                entries[h] = e;
            return h;
        }

        static Entry Get(IntPtr h)
        {
            lock (gate)
                return entries.TryGetValue(h, out var e) ? e : null;
        }

        /// <summary>A new handle for a managed peer that is its own Java object.</summary>
        public static IntPtr Register(object peer) => Add(new Entry { Peer = new WeakReference<object>(peer) });

        /// <summary>Binds the managed peer to the Java object behind a handle.</summary>
        public static void SetPeer(IntPtr h, object peer)
        {
            var e = Get(h);
            if (e == null)
            {
                lock (gate)
                    entries[h] = new Entry { Peer = new WeakReference<object>(peer) };
            }
            else
                e.Peer = new WeakReference<object>(peer);
        }

        /// <summary>The handle of a Java-side value: a peer's own handle, the stable handle of a replacement object,
        /// or a new local handle for a string or array.</summary>
        public static IntPtr HandleOf(object value)
        {
            switch (value)
            {
                case null: return IntPtr.Zero;
                case Android.Runtime.IJavaObject o: return o.Handle;
                case JavaProxy p: return HandleOf(p.Peer);
                case string _:
                case Array _: return Add(new Entry { Target = value, Local = true });
            }
            lock (gate)
            {
                if (stable.TryGetValue(value, out var h))
                    return h;
                h = (IntPtr)Interlocked.Add(ref next, 8);
                entries[h] = new Entry { Target = value };
                stable[value] = h;
                return h;
            }
        }

        /// <summary>The Java-side value behind a handle: the replacement object, string or array, else the managed peer.</summary>
        public static object Resolve(IntPtr h)
        {
            if (h == IntPtr.Zero)
                return null;
            var e = Get(h) ?? throw new ArgumentException("Unknown JNI handle 0x" + h.ToString("x"));
            if (e.Target != null)
                return e.Target;
            return e.Peer != null && e.Peer.TryGetTarget(out var p) ? p : null;
        }

        /// <summary>The managed peer registered for a handle, if it is still alive.</summary>
        public static object Peer(IntPtr h)
        {
            var e = Get(h);
            return e?.Peer != null && e.Peer.TryGetTarget(out var p) ? p : null;
        }

        public static void DeleteLocal(IntPtr h)
        {
            lock (gate)
                if (entries.TryGetValue(h, out var e) && e.Local)
                    entries.Remove(h);
        }

        public static IntPtr ClassHandle(string className)
        {
            lock (gate)
            {
                if (classes.TryGetValue(className, out var h))
                    return h;
            }
            var nh = Add(new Entry { ClassName = className });
            lock (gate)
                classes[className] = nh;
            return nh;
        }

        public static string ClassName(IntPtr classHandle) => Get(classHandle)?.ClassName;

        // Java names -> C# replacements (types marked [JniTypeSignature]) and managed binding types ([Register]).
        static Dictionary<string, Type> javaSide;
        static Dictionary<string, Type> bindings;
        static int scannedAssemblies;

        static void Scan()
        {
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            if (javaSide != null && asms.Length == scannedAssemblies)
                return;
            var js = new Dictionary<string, Type>();
            var bs = new Dictionary<string, Type>();
            foreach (var a in asms)
            {
                if (a.IsDynamic)
                    continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                {
                    var sig = t.GetCustomAttribute<JniTypeSignatureAttribute>(false);
                    if (sig != null)
                        js.TryAdd(sig.SimpleReference, t);
                    var reg = t.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false);
                    if (reg == null || t.IsInterface)
                        continue;
                    // Where several types carry one Java name, the concrete, non-invoker one wins.
                    if (!bs.TryGetValue(reg.Name, out var had) || Rank(t) > Rank(had))
                        bs[reg.Name] = t;
                }
            }
            lock (gate)
            {
                javaSide = js;
                bindings = bs;
                scannedAssemblies = asms.Length;
            }
        }

        static int Rank(Type t) => (t.IsAbstract ? 0 : 2) + (t.Name.EndsWith("Invoker") ? 0 : 1);

        /// <summary>The C# replacement of a Java class, or null where none is written.</summary>
        public static Type JavaSideType(string javaName)
        {
            Scan();
            return javaSide.TryGetValue(javaName, out var t) ? t : null;
        }

        static Type BindingType(string javaName)
        {
            Scan();
            if (!bindings.TryGetValue(javaName, out var t))
            {
                scannedAssemblies = 0;
                Scan();
                bindings.TryGetValue(javaName, out t);
            }
            return t;
        }

        /// <summary>The Java class names a value is an instance of, most derived first.</summary>
        public static IEnumerable<string> JavaNames(object value)
        {
            if (value == null)
                yield break;
            var t = value is JavaProxy p ? p.Peer.GetType() : value.GetType();
            for (var b = t; b != null; b = b.BaseType)
            {
                var n = b.GetCustomAttribute<JniTypeSignatureAttribute>(false)?.SimpleReference ?? b.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name;
                if (n != null)
                    yield return n;
            }
            foreach (var i in t.GetInterfaces())
            {
                var n = i.GetCustomAttribute<JniTypeSignatureAttribute>(false)?.SimpleReference ?? i.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name;
                if (n != null)
                    yield return n;
            }
            if (value is string)
                yield return "java/lang/String";
            yield return "java/lang/Object";
        }

        /// <summary>The managed peer for a handle, as GetObject gives it: the registered peer where it fits,
        /// else a new wrapper of the binding type of the Java object's class (or the requested type's invoker).</summary>
        public static object GetObject(IntPtr h, Android.Runtime.JniHandleOwnership transfer, Type type)
        {
            if (h == IntPtr.Zero)
                return null;
            type ??= typeof(Java.Lang.Object);
            var peer = Peer(h);
            if (peer != null && type.IsInstanceOfType(peer))
                return peer;
            var value = Resolve(h);
            if (transfer == Android.Runtime.JniHandleOwnership.TransferLocalRef)
                DeleteLocal(h);
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (value is JavaProxy jp && type.IsInstanceOfType(jp.Peer))
                return jp.Peer;
            if (value is string s && type.IsAssignableFrom(typeof(Java.Lang.String)))
                return new Java.Lang.String(s);
            var mt = ManagedType(value, type);
            if (value is string || value is Array)
                h = HandleOf(value);
            return Activator.CreateInstance(mt, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { h, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
        }

        static Type ManagedType(object value, Type requested)
        {
            foreach (var n in JavaNames(value))
            {
                var m = BindingType(n);
                if (m != null && requested.IsAssignableFrom(m))
                    return m.IsAbstract ? Invoker(m) ?? requested : m;
            }
            if (requested.IsInterface || requested.IsAbstract)
                return Invoker(requested) ?? throw new InvalidCastException("No managed type for " + value.GetType().FullName + " as " + requested.FullName);
            return requested;
        }

        static Type Invoker(Type t)
        {
            var reg = t.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false);
            var name = !string.IsNullOrEmpty(reg?.ConnectorInfo) && !reg.ConnectorInfo.Contains(':') ? reg.ConnectorInfo : t.FullName + "Invoker";
            return t.Assembly.GetType(name) ?? t.Assembly.GetType(t.FullName.Replace('+', '.') + "Invoker")
                ?? t.Assembly.GetTypes().FirstOrDefault(x => x.Name == t.Name + "Invoker" && t.IsAssignableFrom(x));
        }
    }
}
