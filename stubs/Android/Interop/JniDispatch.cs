// Stand-in for the JVM's method calls: hands a call on a Java member ("name.(signature)") on to the C# replacement
// of its Java class (stubs/Java/...), and a call that a replacement makes on a managed object on to the C# member
// that carries the Java name in its [Register].
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Java.Interop
{
    public static class JniDispatch
    {
        /// <summary>Splits "(I[BLjava/lang/String;)V" into its parameter descriptors and its return descriptor.</summary>
        public static (List<string> Parameters, string Return) ParseSignature(string signature)
        {
            var ps = new List<string>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                int start = i;
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                i++;
                ps.Add(signature.Substring(start, i - start));
            }
            return (ps, signature.Substring(i + 1));
        }

        static (string Name, string Signature) Split(string encodedMember)
        {
            int dot = encodedMember.IndexOf('.');
            return dot < 0 ? (encodedMember, "") : (encodedMember.Substring(0, dot), encodedMember.Substring(dot + 1));
        }

        static readonly ConcurrentDictionary<(Type, string, bool), MethodBase> methods = new ConcurrentDictionary<(Type, string, bool), MethodBase>();

        static bool Fits(string descriptor, Type t)
        {
            switch (descriptor)
            {
                case "Z": return t == typeof(bool);
                case "B": return t == typeof(sbyte) || t == typeof(byte);
                case "C": return t == typeof(char);
                case "S": return t == typeof(short);
                case "I": return t == typeof(int);
                case "J": return t == typeof(long);
                case "F": return t == typeof(float);
                case "D": return t == typeof(double);
                case "Ljava/lang/String;": return t == typeof(string) || t == typeof(object);
            }
            // An array of arrays or of objects fits any array, and an object descriptor other than
            // String fits any non-primitive type; the JVM would check the class the descriptor
            // names.
            if (descriptor.StartsWith("["))
                return t.IsArray && (descriptor.Length > 2 || Fits(descriptor.Substring(1), t.GetElementType()));
            return !t.IsPrimitive;
        }

        /// <summary>Whether a replacement's member answers to a Java name: a method by its own name, a property X
        /// to getX (or isX) and setX, a property IsX to isX.</summary>
        static bool Answers(MethodInfo m, string javaName)
        {
            // Names compare without regard to case, unlike the JVM's method lookup, which is
            // case-sensitive.
            bool Is(string n) => string.Equals(n, javaName, StringComparison.OrdinalIgnoreCase);
            if (!m.IsSpecialName)
                return Is(m.Name);
            if (m.Name.StartsWith("set_"))
                return Is("set" + m.Name.Substring(4));
            var p = m.Name.Substring(4);
            return m.Name.StartsWith("get_") && (Is("get" + p) || Is("is" + p) || (p.StartsWith("Is") && Is(p)));
        }

        static MethodBase Find(Type type, string name, List<string> ps, bool isStatic, bool ctor)
        {
            IEnumerable<MethodBase> all = ctor
                ? type.GetConstructors()
                : type.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.FlattenHierarchy)
                    .Where(m => Answers(m, name));
            var fit = all.Where(m => m.GetParameters().Length == ps.Count).ToList();
            // With no overload whose parameters all fit, the first one of the right count is
            // called, where the JVM's lookup of an exact signature would fail with
            // NoSuchMethodError.
            return fit.FirstOrDefault(m => m.GetParameters().Select((p, i) => Fits(ps[i], p.ParameterType)).All(x => x)) ?? fit.FirstOrDefault();
        }

        static unsafe object[] Arguments(MethodBase m, List<string> ps, JniArgumentValue* args)
        {
            var pars = m.GetParameters();
            var values = new object[ps.Count];
            for (int i = 0; i < ps.Count; i++)
                values[i] = ToJava(args[i].Read(ps[i][0]), pars[i].ParameterType);
            return values;
        }

        static object Call(MethodBase m, object target, object[] values)
        {
            try
            {
                return m is ConstructorInfo c ? c.Invoke(values) : m.Invoke(target, values);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                // The replacement's own exception reaches the caller with its stack kept, not as a
                // Java throwable left pending on the JNI environment.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Creates the Java object of a class through its replacement's constructor.</summary>
        public static unsafe IntPtr Create(string javaClass, string signature, JniArgumentValue* args)
        {
            var type = JniHandles.JavaSideType(javaClass) ?? throw new NotSupportedException("No stand-in for Java class " + javaClass);
            var (ps, _) = ParseSignature(signature);
            var m = methods.GetOrAdd((type, signature, true), k => Find(type, "<init>", ps, false, true))
                ?? throw new MissingMethodException(javaClass, "<init>" + signature);
            return JniHandles.HandleOf(Call(m, null, Arguments(m, ps, args)));
        }

        /// <summary>Calls a Java method: on the object behind self, or static on the class when self is null.</summary>
        public static unsafe object Invoke(string javaClass, string encodedMember, object self, JniArgumentValue* args)
        {
            var (name, sig) = Split(encodedMember);
            var target = self;
            var type = self?.GetType() ?? JniHandles.JavaSideType(javaClass) ?? throw new NotSupportedException("No stand-in for Java class " + javaClass + " (" + encodedMember + ")");
            var (ps, ret) = ParseSignature(sig);
            MethodBase m;
            if (self is Android.Runtime.IJavaObject peer)
            {
                // A managed object is its own Java object: the member with the Java name in [Register] answers.
                m = ManagedMember(peer.GetType(), name, ps.Count) ?? throw new NotSupportedException(javaClass + "." + encodedMember + " has no stand-in on " + peer.GetType().FullName);
                var pars = m.GetParameters();
                var vals = new object[ps.Count];
                for (int i = 0; i < ps.Count; i++)
                    vals[i] = ToManaged(args[i].Read(ps[i][0]), pars[i].ParameterType);
                return ToJava(Call(m, target, vals), typeof(object));
            }
            m = methods.GetOrAdd((type, encodedMember, self == null), k => Find(type, name, ps, self == null, false))
                ?? throw new NotSupportedException("Java member " + javaClass + "." + encodedMember + " has no stand-in on " + type.FullName);
            return Call(m, target, Arguments(m, ps, args));
        }

        static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> managed = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

        /// <summary>The member of a managed type (or of its interfaces) registered under a Java method name.</summary>
        static MethodInfo ManagedMember(Type type, string javaName, int count) => managed.GetOrAdd((type, javaName, count), k =>
        {
            var candidates = type.GetInterfaces().SelectMany(i => i.GetMethods())
                .Concat(type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                .Where(m => m.GetParameters().Length == count);
            return candidates.FirstOrDefault(m => string.Equals(m.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name, javaName, StringComparison.OrdinalIgnoreCase))
                ?? candidates.FirstOrDefault(m => string.Equals(m.Name, javaName, StringComparison.OrdinalIgnoreCase));
        });

        /// <summary>A replacement's call on a managed object: the member registered under the Java name runs,
        /// with Java-side arguments wrapped as managed peers and its result unwrapped.</summary>
        public static object CallManaged(object peer, string javaName, object[] args, Type returnType)
        {
            args ??= Array.Empty<object>();
            var m = ManagedMember(peer.GetType(), javaName, args.Length)
                ?? throw new MissingMethodException(peer.GetType().FullName, javaName);
            var pars = m.GetParameters();
            var vals = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                vals[i] = ToManaged(args[i], pars[i].ParameterType);
            return ToJava(Call(m, peer, vals), returnType);
        }

        /// <summary>A Java-side value as a managed parameter of the given type.</summary>
        public static object ToManaged(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (value is JavaProxy p)
                value = p.Peer;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsPrimitive)
                return Primitive(value, type);
            if (type == typeof(string))
                return value.ToString();
            if (type.IsArray && value is Array a)
            {
                var r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    r.SetValue(ToManaged(a.GetValue(i), type.GetElementType()), i);
                return r;
            }
            return JniHandles.GetObject(JniHandles.HandleOf(value), Android.Runtime.JniHandleOwnership.DoNotTransfer, type);
        }

        static readonly ConditionalWeakTable<object, Dictionary<Type, object>> proxies = new ConditionalWeakTable<object, Dictionary<Type, object>>();

        /// <summary>A managed value as a Java-side value of the given type: a binding peer gives its replacement
        /// object, a managed object that a replacement sees through one of its interfaces gets a proxy.</summary>
        public static object ToJava(object value, Type type)
        {
            if (value == null)
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            if (value is JavaProxy jp)
                value = jp.Peer;
            if (value is Android.Runtime.IJavaObject o && o.Handle != IntPtr.Zero)
            {
                var target = JniHandles.Resolve(o.Handle);
                if (target != null)
                    value = target;
            }
            if (type.IsInstanceOfType(value) || type == typeof(void))
                return value;
            if (type.IsPrimitive)
                return Primitive(value, type);
            if (type == typeof(string))
                return value.ToString();
            if (type.IsInterface)
            {
                var cache = proxies.GetOrCreateValue(value);
                lock (cache)
                {
                    if (!cache.TryGetValue(type, out var proxy))
                    {
                        proxy = DispatchProxy.Create(type, typeof(JavaProxy));
                        ((JavaProxy)proxy).Peer = value;
                        cache[type] = proxy;
                    }
                    return proxy;
                }
            }
            return value;
        }

        static object Primitive(object value, Type type)
        {
            if (type == typeof(bool))
                return value is bool b ? b : Convert.ToInt64(value) != 0;
            if (type == typeof(float))
                return Convert.ToSingle(value);
            if (type == typeof(double))
                return Convert.ToDouble(value);
            if (type == typeof(char))
                return (char)Convert.ToInt64(value is char c ? (long)c : value);
            long v = value is bool z ? (z ? 1 : 0) : value is char ch ? ch : value is float || value is double ? (long)Convert.ToDouble(value) : Convert.ToInt64(value);
            if (type == typeof(sbyte)) return unchecked((sbyte)v);
            if (type == typeof(byte)) return unchecked((byte)v);
            if (type == typeof(short)) return unchecked((short)v);
            if (type == typeof(ushort)) return unchecked((ushort)v);
            if (type == typeof(int)) return unchecked((int)v);
            if (type == typeof(uint)) return unchecked((uint)v);
            if (type == typeof(ulong)) return unchecked((ulong)v);
            return v;
        }

        /// <summary>Converts a Java-side result to the primitive a binding expects.</summary>
        public static T As<T>(object value) => value == null ? default : (T)Primitive(value, typeof(T));
    }

    /// <summary>A managed object seen by a replacement through one of the replacement's own interfaces.</summary>
    public class JavaProxy : DispatchProxy
    {
        public object Peer { get; internal set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            if (targetMethod.DeclaringType == typeof(object))
                return targetMethod.Invoke(Peer, args);
            return JniDispatch.CallManaged(Peer, targetMethod.Name, args, targetMethod.ReturnType);
        }

        public override bool Equals(object obj) => obj is JavaProxy p ? ReferenceEquals(Peer, p.Peer) : ReferenceEquals(Peer, obj);

        public override int GetHashCode() => Peer.GetHashCode();
    }
}
