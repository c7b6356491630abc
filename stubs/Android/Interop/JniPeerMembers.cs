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

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { Invoke(encodedMember, self, parameters); }
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<bool>(Invoke(encodedMember, self, parameters)); }
            public unsafe sbyte InvokeVirtualSByteMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<sbyte>(Invoke(encodedMember, self, parameters)); }
            public unsafe char InvokeVirtualCharMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<char>(Invoke(encodedMember, self, parameters)); }
            public unsafe short InvokeVirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<short>(Invoke(encodedMember, self, parameters)); }
            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<int>(Invoke(encodedMember, self, parameters)); }
            public unsafe long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<long>(Invoke(encodedMember, self, parameters)); }
            public unsafe float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<float>(Invoke(encodedMember, self, parameters)); }
            public unsafe double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<double>(Invoke(encodedMember, self, parameters)); }
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return new JniObjectReference(JniHandles.HandleOf(Invoke(encodedMember, self, parameters)), JniObjectReferenceType.Local); }
            public unsafe void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { Invoke(encodedMember, self, parameters); }
            public unsafe bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<bool>(Invoke(encodedMember, self, parameters)); }
            public unsafe sbyte InvokeNonvirtualSByteMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<sbyte>(Invoke(encodedMember, self, parameters)); }
            public unsafe char InvokeNonvirtualCharMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<char>(Invoke(encodedMember, self, parameters)); }
            public unsafe short InvokeNonvirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<short>(Invoke(encodedMember, self, parameters)); }
            public unsafe int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<int>(Invoke(encodedMember, self, parameters)); }
            public unsafe long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<long>(Invoke(encodedMember, self, parameters)); }
            public unsafe float InvokeNonvirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<float>(Invoke(encodedMember, self, parameters)); }
            public unsafe double InvokeNonvirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<double>(Invoke(encodedMember, self, parameters)); }
            public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return new JniObjectReference(JniHandles.HandleOf(Invoke(encodedMember, self, parameters)), JniObjectReferenceType.Local); }
            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { Invoke(encodedMember, self, parameters); }
            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<bool>(Invoke(encodedMember, self, parameters)); }
            public unsafe sbyte InvokeAbstractSByteMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<sbyte>(Invoke(encodedMember, self, parameters)); }
            public unsafe char InvokeAbstractCharMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<char>(Invoke(encodedMember, self, parameters)); }
            public unsafe short InvokeAbstractInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<short>(Invoke(encodedMember, self, parameters)); }
            public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<int>(Invoke(encodedMember, self, parameters)); }
            public unsafe long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<long>(Invoke(encodedMember, self, parameters)); }
            public unsafe float InvokeAbstractSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<float>(Invoke(encodedMember, self, parameters)); }
            public unsafe double InvokeAbstractDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return JniDispatch.As<double>(Invoke(encodedMember, self, parameters)); }
            public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { return new JniObjectReference(JniHandles.HandleOf(Invoke(encodedMember, self, parameters)), JniObjectReferenceType.Local); }
        }

        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers members;

            internal JniStaticMethods(JniPeerMembers members) { this.members = members; }

            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) { JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters); }
            public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<bool>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe sbyte InvokeSByteMethod(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<sbyte>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe char InvokeCharMethod(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<char>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
            public unsafe short InvokeInt16Method(string encodedMember, JniArgumentValue* parameters) { return JniDispatch.As<short>(JniDispatch.Invoke(members.JniPeerTypeName, encodedMember, null, parameters)); }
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

            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => JniDispatch.As<bool>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) => Set(encodedMember, self, value);
            public sbyte GetSByteValue(string encodedMember, IJavaPeerable self) => JniDispatch.As<sbyte>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, sbyte value) => Set(encodedMember, self, value);
            public char GetCharValue(string encodedMember, IJavaPeerable self) => JniDispatch.As<char>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, char value) => Set(encodedMember, self, value);
            public short GetInt16Value(string encodedMember, IJavaPeerable self) => JniDispatch.As<short>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, short value) => Set(encodedMember, self, value);
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => JniDispatch.As<int>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, int value) => Set(encodedMember, self, value);
            public long GetInt64Value(string encodedMember, IJavaPeerable self) => JniDispatch.As<long>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, long value) => Set(encodedMember, self, value);
            public float GetSingleValue(string encodedMember, IJavaPeerable self) => JniDispatch.As<float>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, float value) => Set(encodedMember, self, value);
            public double GetDoubleValue(string encodedMember, IJavaPeerable self) => JniDispatch.As<double>(Get(encodedMember, self));
            public void SetValue(string encodedMember, IJavaPeerable self, double value) => Set(encodedMember, self, value);
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => new JniObjectReference(JniHandles.HandleOf(Get(encodedMember, self)), JniObjectReferenceType.Local);
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => Set(encodedMember, self, JniHandles.Resolve(value.Handle));
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;

            internal JniStaticFields(JniPeerMembers members) { this.members = members; }

            object Get(string encodedMember, IJavaPeerable self) => members.Get(encodedMember, null);

            void Set(string encodedMember, IJavaPeerable self, object value) => members.Set(encodedMember, null, value);

            public bool GetBooleanValue(string encodedMember) => JniDispatch.As<bool>(Get(encodedMember, null));
            public void SetValue(string encodedMember, bool value) => Set(encodedMember, null, value);
            public sbyte GetSByteValue(string encodedMember) => JniDispatch.As<sbyte>(Get(encodedMember, null));
            public void SetValue(string encodedMember, sbyte value) => Set(encodedMember, null, value);
            public char GetCharValue(string encodedMember) => JniDispatch.As<char>(Get(encodedMember, null));
            public void SetValue(string encodedMember, char value) => Set(encodedMember, null, value);
            public short GetInt16Value(string encodedMember) => JniDispatch.As<short>(Get(encodedMember, null));
            public void SetValue(string encodedMember, short value) => Set(encodedMember, null, value);
            public int GetInt32Value(string encodedMember) => JniDispatch.As<int>(Get(encodedMember, null));
            public void SetValue(string encodedMember, int value) => Set(encodedMember, null, value);
            public long GetInt64Value(string encodedMember) => JniDispatch.As<long>(Get(encodedMember, null));
            public void SetValue(string encodedMember, long value) => Set(encodedMember, null, value);
            public float GetSingleValue(string encodedMember) => JniDispatch.As<float>(Get(encodedMember, null));
            public void SetValue(string encodedMember, float value) => Set(encodedMember, null, value);
            public double GetDoubleValue(string encodedMember) => JniDispatch.As<double>(Get(encodedMember, null));
            public void SetValue(string encodedMember, double value) => Set(encodedMember, null, value);
            public JniObjectReference GetObjectValue(string encodedMember) => new JniObjectReference(JniHandles.HandleOf(Get(encodedMember, null)), JniObjectReferenceType.Local);
            public void SetValue(string encodedMember, JniObjectReference value) => Set(encodedMember, null, JniHandles.Resolve(value.Handle));
        }
    }
}
