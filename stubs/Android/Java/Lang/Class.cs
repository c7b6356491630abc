// Stand-in for the Android host: Java.Lang.Class over a .NET type, and the reflection the app does
// through it (a field read, a method called).
using System;
using System.Reflection;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        private Class(Type type) { Type = type; }

        public Type Type { get; }

        public static Class FromType(Type type) => new Class(type);

        public string Name => Type.FullName;

        public Reflect.Field GetDeclaredField(string name)
        {
            // Java's getDeclaredField finds only the exact name, but this also tries "_name",
            // "mName", then a property name or Name; an empty name throws
            // IndexOutOfRangeException, not NoSuchFieldException.
            var f = Type.GetField(name, Declared) ?? Type.GetField("_" + name, Declared) ?? Type.GetField("m" + char.ToUpperInvariant(name[0]) + name.Substring(1), Declared);
            if (f != null) return new Reflect.Field(f, null);
            var p = Type.GetProperty(name, Declared) ?? Type.GetProperty(char.ToUpperInvariant(name[0]) + name.Substring(1), Declared)
                ?? throw new NoSuchFieldException(name);
            return new Reflect.Field(null, p);
        }

        public Reflect.Method GetDeclaredMethod(string name, params Class[] parameterTypes)
        {
            var types = Array.ConvertAll(parameterTypes ?? new Class[0], c => c.Type);
            var m = Type.GetMethod(name, Declared, null, types, null) ?? Type.GetMethod(char.ToUpperInvariant(name[0]) + name.Substring(1), Declared, null, types, null)
                ?? throw new NoSuchMethodException(name);
            return new Reflect.Method(m);
        }

        public override bool Equals(object obj) => obj is Class c && c.Type == Type;

        public override int GetHashCode() => Type.GetHashCode();

        public override string ToString() => (Type.IsInterface ? "interface " : "class ") + Type.FullName;
    }

    public class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException(string message) : base(message) { }
    }

    public class NoSuchFieldException : ReflectiveOperationException
    {
        public NoSuchFieldException(string message) : base(message) { }
    }

    public class NoSuchMethodException : ReflectiveOperationException
    {
        public NoSuchMethodException(string message) : base(message) { }
    }

    public class ClassNotFoundException : ReflectiveOperationException
    {
        public ClassNotFoundException(string message) : base(message) { }
    }
}

namespace Java.Lang.Reflect
{
    public abstract class AccessibleObject : Java.Lang.Object
    {
        public bool Accessible { get; set; }
    }

    public sealed class Field : AccessibleObject
    {
        private readonly FieldInfo info;
        private readonly PropertyInfo property;

        internal Field(FieldInfo info, PropertyInfo property) { this.info = info; this.property = property; }

        /// <summary>
        /// Reads private members without looking at Accessible, where Java throws
        /// IllegalAccessException until setAccessible(true).
        /// </summary>
        public Java.Lang.Object Get(Java.Lang.Object obj) => Wrap(info != null ? info.GetValue(obj) : property.GetValue(obj));

        internal static Java.Lang.Object Wrap(object value) => value switch
        {
            null => null,
            Java.Lang.Object o => o,
            string s => new Java.Lang.String(s),
            int i => new Java.Lang.Integer(i),
            bool b => new Java.Lang.Boolean(b),
            float f => new Java.Lang.Float(f),
            double d => new Java.Lang.Double(d),
            long l => new Java.Lang.Long(l),
            _ => new Java.Lang.String(value.ToString()),
        };
    }

    public sealed class Method : AccessibleObject
    {
        private readonly MethodInfo method;

        internal Method(MethodInfo method) { this.method = method; }

        public Java.Lang.Object Invoke(Java.Lang.Object obj, params Java.Lang.Object[] args)
        {
            var ps = method.GetParameters();
            var values = new object[ps.Length];
            // Missing arguments stay null and extra ones are dropped, where Java throws
            // IllegalArgumentException on a wrong count; a failure inside the target arrives as
            // .NET's TargetInvocationException.
            for (int i = 0; i < ps.Length && args != null && i < args.Length; i++)
                values[i] = Unwrap(args[i], ps[i].ParameterType);
            return Field.Wrap(method.Invoke(obj, values));
        }

        private static object Unwrap(Java.Lang.Object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            return arg switch
            {
                Java.Lang.Integer i => i.Value,
                Java.Lang.Boolean b => b.Value,
                Java.Lang.Float f => f.Value,
                Java.Lang.Double d => d.Value,
                Java.Lang.Long l => l.Value,
                Java.Lang.String s => s.ToString(),
                _ => arg,
            };
        }
    }
}
