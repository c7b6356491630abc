// Stand-in for Java.Interop: the members of one Java class as its binding calls them. Each call goes through
// JniDispatch to the C# replacement of that Java class (stubs/Java/...), found by its [JniTypeSignature] name.
using System;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields(this);
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }

        public JniInstanceFields InstanceFields { get; }

        public JniStaticFields StaticFields { get; }

        /// <summary>The Java-side object behind a peer: its replacement object, or the peer itself.</summary>
        static object Target(IJavaPeerable self)
        {
            var h = self.PeerReference.Handle;
            if (h == IntPtr.Zero)
                throw new ObjectDisposedException(self.GetType().FullName, "The Java object has no handle.");
            return JniHandles.Resolve(h);
        }

        static readonly System.Collections.Concurrent.ConcurrentDictionary<(Type, string), System.Reflection.MemberInfo> fields = new System.Collections.Concurrent.ConcurrentDictionary<(Type, string), System.Reflection.MemberInfo>();

        static System.Reflection.MemberInfo Field(Type type, string encodedMember)
        {
            return fields.GetOrAdd((type, encodedMember), k =>
            {
                // Only the name before the '.' of "name.signature" is used, matched
                // case-insensitively to a field or property of the replacement; JNI's GetFieldID
                // needs the exact name and type signature.
                var name = encodedMember.Split('.')[0];
                var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.FlattenHierarchy;
                return (System.Reflection.MemberInfo)type.GetField(name, flags) ?? type.GetProperty(name, flags)
                    ?? throw new NotSupportedException("Java field " + encodedMember + " has no stand-in on " + type.FullName);
            });
        }

        object Get(string encodedMember, IJavaPeerable self)
        {
            var target = self == null ? null : Target(self);
            var m = Field(target?.GetType() ?? JniHandles.JavaSideType(JniPeerTypeName) ?? throw new NotSupportedException("No stand-in for Java class " + JniPeerTypeName), encodedMember);
            return m is System.Reflection.FieldInfo f ? f.GetValue(target) : ((System.Reflection.PropertyInfo)m).GetValue(target);
        }

        void Set(string encodedMember, IJavaPeerable self, object value)
        {
            var target = self == null ? null : Target(self);
            var m = Field(target?.GetType() ?? JniHandles.JavaSideType(JniPeerTypeName) ?? throw new NotSupportedException("No stand-in for Java class " + JniPeerTypeName), encodedMember);
            if (m is System.Reflection.FieldInfo f)
                f.SetValue(target, JniDispatch.ToJava(value, f.FieldType));
            else
                ((System.Reflection.PropertyInfo)m).SetValue(target, JniDispatch.ToJava(value, ((System.Reflection.PropertyInfo)m).PropertyType));
        }

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers members;

            internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

            unsafe object Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, Target(self), parameters);

            /// <summary>Makes the Java object of this class through its replacement's constructor.</summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
                new JniObjectReference(JniDispatch.Create(members.JniPeerTypeName, constructorSignature, parameters), JniObjectReferenceType.Local);

            /// <summary>The replacement's constructor already ran in StartCreateInstance.</summary>
            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            /// <summary>
            /// Only these return types are offered: no char calls, no sbyte, short or double
            /// abstract calls, and nonvirtual calls only for void and object, whereas Java.Interop
            /// has each kind for every Java type.
            /// </summary>
            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { Invoke(encodedMember, self, parameters); }
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<bool>(Invoke(encodedMember, self, parameters)); }
            public unsafe sbyte InvokeVirtualSByteMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<sbyte>(Invoke(encodedMember, self, parameters)); }
            public unsafe short InvokeVirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<short>(Invoke(encodedMember, self, parameters)); }
            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<int>(Invoke(encodedMember, self, parameters)); }
            public unsafe long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<long>(Invoke(encodedMember, self, parameters)); }
            public unsafe float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<float>(Invoke(encodedMember, self, parameters)); }
            public unsafe double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<double>(Invoke(encodedMember, self, parameters)); }
            /// <summary>
            /// Here and in the other object calls, the reference is marked Local, but only a string
            /// or array gets a new table entry. A replacement object always comes back under its
            /// one lasting handle, which DeleteLocal leaves in place; in JNI each returned object
            /// is a new local reference.
            /// </summary>
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return new JniObjectReference(JniHandles.HandleOf(Invoke(encodedMember, self, parameters)), JniObjectReferenceType.Local); }
            public unsafe void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { Invoke(encodedMember, self, parameters); }
            public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return new JniObjectReference(JniHandles.HandleOf(Invoke(encodedMember, self, parameters)), JniObjectReferenceType.Local); }
            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { Invoke(encodedMember, self, parameters); }
            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<bool>(Invoke(encodedMember, self, parameters)); }
            public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<int>(Invoke(encodedMember, self, parameters)); }
            public unsafe long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<long>(Invoke(encodedMember, self, parameters)); }
            public unsafe float InvokeAbstractSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<float>(Invoke(encodedMember, self, parameters)); }
            public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return new JniObjectReference(JniHandles.HandleOf(Invoke(encodedMember, self, parameters)), JniObjectReferenceType.Local); }
        }

        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers members;

            internal JniStaticMethods(JniPeerMembers members) { this.members = members; }

            /// <summary>
            /// Static calls lack sbyte, short and char results, which Java.Interop offers.
            /// </summary>
            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) { JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters); }
            public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<bool>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<int>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe long InvokeInt64Method(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<long>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe float InvokeSingleMethod(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<float>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe double InvokeDoubleMethod(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<double>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) { return new JniObjectReference(JniHandles.HandleOf(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)), JniObjectReferenceType.Local); }
        }

        public sealed class JniInstanceFields
        {
            readonly JniPeerMembers members;

            internal JniInstanceFields(JniPeerMembers members) { this.members = members; }

            object Get(string encodedMember, IJavaPeerable self) => members.Get(encodedMember, self);

            void Set(string encodedMember, IJavaPeerable self, object value) => members.Set(encodedMember, self, value);
            /// <summary>
            /// Only int and object fields have accessors here; Java.Interop's instance fields also
            /// have them for boolean, byte, char, short, long, float and double.
            /// </summary>
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => JniDispatch.As<int>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, int value) => Set(encodedMember, self, value);
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => new JniObjectReference(JniHandles.HandleOf(Get(encodedMember, self)), JniObjectReferenceType.Local);
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => Set(encodedMember, self, JniHandles.Resolve(value.Handle));
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;

            internal JniStaticFields(JniPeerMembers members) { this.members = members; }

            object Get(string encodedMember, IJavaPeerable self) => members.Get(encodedMember, null);

            void Set(string encodedMember, IJavaPeerable self, object value) => members.Set(encodedMember, null, value);
            public int GetInt32Value(string encodedMember) => JniDispatch.As<int>(Get(encodedMember, null));
            public void SetValue(string encodedMember, int value) => Set(encodedMember, null, value);
            /// <summary>
            /// Static object fields can be read but not set here; Java.Interop also has a SetValue
            /// taking a JniObjectReference.
            /// </summary>
            public JniObjectReference GetObjectValue(string encodedMember) => new JniObjectReference(JniHandles.HandleOf(Get(encodedMember, null)), JniObjectReferenceType.Local);
        }
    }
}
