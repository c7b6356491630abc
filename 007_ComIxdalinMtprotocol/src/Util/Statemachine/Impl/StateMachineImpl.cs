/*
 * Exposes a Java state machine, its transitions and a family of its exception types to managed
 * code through JNI peer wrappers. A managed call turns its arguments into JNI local references and
 * calls the Java method of the same name through its class's shared static JniPeerMembers. It then
 * turns the returned reference back into a managed string or object. In the other direction, every
 * registered getter, setter and method has a static n_ callback, created once and cached in a cb_
 * field, which Java invokes so that a managed subclass override can run. Constructors run
 * StartCreateInstance, SetHandle and FinishCreateInstance in that order, and the exceptions form a
 * chain that ends at Java.Lang.Exception.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Util.Statemachine.Impl
{
    /// <summary>
    /// The Register attribute ties this managed type to the named Java class; DoNotGenerateAcw
    /// stops a separate Java callable wrapper being built for this type itself, because the Java
    /// class already exists.
    /// </summary>
    [Register("com/ixdalin/mtprotocol/util/statemachine/impl/StateMachineImpl", DoNotGenerateAcw = true)]
    public class StateMachineImpl : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.Util.Statemachine.IStateMachine
    {
        /// <summary>
        /// One static table per class holds the Java class reference and caches method IDs looked
        /// up by the "name.signature" strings used below, so every instance shares these lookups
        /// instead of repeating them per call.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/util/statemachine/impl/StateMachineImpl", typeof(StateMachineImpl));

        /// <summary>
        /// Delegate caches for the JNI callbacks; each stays null until the runtime first asks its
        /// Get...Handler method, then holds the same delegate for the life of the process.
        /// </summary>
        private static Delegate cb_getCurrentState;
        private static Delegate cb_setCurrentState_Ljava_lang_String_;
        private static Delegate cb_getDescriptor;
        private static Delegate cb_processEvent_Ljava_lang_String_;

        /// <summary>
        /// Handle to the Java class object, read from the shared peer table; other binding code can
        /// use it for class-level JNI calls.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// The runtime compares ThresholdClass and ThresholdType with an instance's real type to
        /// tell a plain wrapper from a managed subclass, which decides whether a call dispatches
        /// virtually or straight to this class's Java implementation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists; transfer says whether the
        /// wrapper takes over the given reference or must leave it to the caller.
        /// </summary>
        protected StateMachineImpl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java state machine bound to the given descriptor, whose JNI handle is
        /// passed as a null reference when p0 is null.
        /// </summary>
        [Register(".ctor", "(Lcom/ixdalin/mtprotocol/util/statemachine/Descriptor;)V", "")]
        public unsafe StateMachineImpl(global::Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptor p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Lcom/ixdalin/mtprotocol/util/statemachine/Descriptor;)V";
            // A nonzero handle here means the object is already bound to a Java instance, so
            // creating a second Java object must be skipped.
            if (Handle != IntPtr.Zero)
                return;
            try
            {
                // One argument slot on the stack is enough for the single descriptor parameter and
                // needs no heap allocation or freeing.
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                // The cast needs the descriptor implementation to derive from Java.Lang.Object;
                // any other IDescriptor implementation fails here with a cast exception before any
                // Java object is created.
                args[0] = new global::Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // For this exact class this calls the Java constructor directly; for a managed
                // subclass it allocates the subclass's Java type instead, which is why GetType()
                // rather than a fixed type is passed.
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                // The returned local reference is handed over so the wrapper can keep its own
                // lasting reference; the handle must be set before FinishCreateInstance, which
                // invokes the constructor on it.
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes construction for a managed subclass by running the Java constructor on
                // the object allocated above; for this exact class the work was already done in
                // the start step.
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // Keeps p0's managed wrapper reachable until the JNI call has finished, so its
                // Java reference cannot be released while Java is still reading it.
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Returns the cached callback that Java uses for getCurrentState, building it on first
        /// use; two threads racing here can at worst build two equal delegates, and the last one
        /// stored wins.
        /// </summary>
        private static Delegate GetGetCurrentStateHandler()
        {
            // JNINativeWrapper wraps the static method so that a managed exception thrown inside
            // it is reported back to Java instead of crossing the JNI boundary unhandled.
            if (cb_getCurrentState == null)
                cb_getCurrentState = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCurrentState));
            return cb_getCurrentState;
        }

        /// <summary>
        /// Runs when Java calls getCurrentState on an object whose managed type overrides
        /// CurrentState; it returns the managed result to Java as a new Java string.
        /// </summary>
        private static IntPtr n_GetCurrentState(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because the this-reference belongs to the JNI caller; the lookup finds
            // the existing managed peer, or makes a wrapper, without taking ownership of it.
            var self = global::Java.Lang.Object.GetObject<StateMachineImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The new string is returned as a local reference, which the JNI caller then owns and
            // frees when the native frame returns.
            return JNIEnv.NewString(self.CurrentState);
        }

        private static Delegate GetSetCurrentState_Ljava_lang_String_Handler()
        {
            if (cb_setCurrentState_Ljava_lang_String_ == null)
                cb_setCurrentState_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetCurrentState_Ljava_lang_String_));
            return cb_setCurrentState_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed path for setCurrentState: converts the Java string and routes it through
        /// the virtual CurrentState setter so that a managed override receives it.
        /// </summary>
        private static void n_SetCurrentState_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var self = global::Java.Lang.Object.GetObject<StateMachineImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java string argument is borrowed from the caller, so it is read without being
            // deleted.
            self.CurrentState = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
        }

        /// <summary>
        /// Reads and writes the current state name through the Java getCurrentState and
        /// setCurrentState methods, so the state lives in the Java object and not in a managed
        /// field.
        /// </summary>
        public virtual unsafe string CurrentState
        {
            [Register("getCurrentState", "()Ljava/lang/String;", "GetGetCurrentStateHandler")]
            get
            {
                // Passing no argument pointer matches the empty parameter list of the getter's
                // signature.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getCurrentState.()Ljava/lang/String;", this, null);
                // The managed string takes over and frees the returned local reference, so no
                // separate DeleteLocalRef is needed on this path.
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setCurrentState", "(Ljava/lang/String;)V", "GetSetCurrentState_Ljava_lang_String_Handler")]
            set
            {
                // The value is copied into a new Java string, a local reference that this setter
                // owns and must free.
                IntPtr nativeValue = JNIEnv.NewString(value);
                try
                {
                    global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                    args[0] = new global::Java.Interop.JniArgumentValue(nativeValue);
                    // If Java throws, the exception surfaces in managed code after the finally
                    // block has released the string.
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setCurrentState.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    // Local references are limited per native frame, so each one is freed as soon
                    // as the call is done, whether or not the call threw.
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        private static Delegate GetGetDescriptorHandler()
        {
            if (cb_getDescriptor == null)
                cb_getDescriptor = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetDescriptor));
            return cb_getDescriptor;
        }

        /// <summary>
        /// Gives Java the descriptor from a managed override of Descriptor as a new local
        /// reference, which the JNI caller then owns.
        /// </summary>
        private static IntPtr n_GetDescriptor(IntPtr jnienv, IntPtr native__this)
        {
            var self = global::Java.Lang.Object.GetObject<StateMachineImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A null Descriptor from the override becomes a zero handle, which Java sees as null.
            return JNIEnv.ToLocalJniHandle(self.Descriptor);
        }

        /// <summary>
        /// Read-only: the descriptor has only a Java getter and no setter is bound, so it can only
        /// be supplied through the constructor.
        /// </summary>
        public virtual unsafe global::Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptor Descriptor
        {
            [Register("getDescriptor", "()Lcom/ixdalin/mtprotocol/util/statemachine/Descriptor;", "GetGetDescriptorHandler")]
            get
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getDescriptor.()Lcom/ixdalin/mtprotocol/util/statemachine/Descriptor;", this, null);
                // GetObject returns the managed peer already known for this Java object or builds
                // a new wrapper, and takes over the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptor>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetProcessEvent_Ljava_lang_String_Handler()
        {
            if (cb_processEvent_Ljava_lang_String_ == null)
                cb_processEvent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_ProcessEvent_Ljava_lang_String_));
            return cb_processEvent_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed path for processEvent: it runs when Java dispatches the event to an
        /// object whose managed type overrides ProcessEvent.
        /// </summary>
        private static void n_ProcessEvent_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var self = global::Java.Lang.Object.GetObject<StateMachineImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The event name is converted from the borrowed Java string and passed through the
            // virtual call so that an override receives it.
            self.ProcessEvent(JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer));
        }

        /// <summary>
        /// Sends an event name to the Java state machine; any state change is made on the Java side
        /// and can be seen afterwards through CurrentState.
        /// </summary>
        [Register("processEvent", "(Ljava/lang/String;)V", "GetProcessEvent_Ljava_lang_String_Handler")]
        public virtual unsafe void ProcessEvent(string p0)
        {
            // The event name becomes a Java string local reference owned by this method until the
            // finally block.
            IntPtr nativeEvent = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeEvent);
                _members.InstanceMethods.InvokeVirtualVoidMethod("processEvent.(Ljava/lang/String;)V", this, args);
            }
            finally
            {
                // Freeing in finally releases the string even when Java throws, for example one of
                // the exception types declared later on this page.
                JNIEnv.DeleteLocalRef(nativeEvent);
            }
        }
    }

    /// <summary>
    /// Wraps a Java transition object described by three strings, which the constructor below
    /// receives in order as event, source and target.
    /// </summary>
    [Register("com/ixdalin/mtprotocol/util/statemachine/impl/Transition", DoNotGenerateAcw = true)]
    public class Transition : global::Java.Lang.Object
    {
        /// <summary>
        /// A separate peer table from StateMachineImpl's, so method IDs are looked up against the
        /// Java Transition class.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/util/statemachine/impl/Transition", typeof(Transition));

        /// <summary>
        /// The three callback caches follow the same build-once pattern as the state machine's, one
        /// for each getter.
        /// </summary>
        private static Delegate cb_getEvent;
        private static Delegate cb_getSource;
        private static Delegate cb_getTarget;

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected Transition(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Takes the three strings in the same order as the Java constructor's signature; swapping
        /// the arguments would give a transition with its event, source and target mixed up.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        public unsafe Transition(string p0, string p1, string p2) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
            // Skips creating a Java object when one is already bound, as in the state machine
            // constructor.
            if (Handle != IntPtr.Zero)
                return;
            // All three strings are converted before the try block; if a later conversion threw,
            // the earlier references would not be reached by the finally block.
            IntPtr nativeEvent = JNIEnv.NewString(p0);
            IntPtr nativeSource = JNIEnv.NewString(p1);
            IntPtr nativeTarget = JNIEnv.NewString(p2);
            try
            {
                // Three stack slots, one for each string argument, matching the three-parameter
                // constructor signature.
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[3];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeEvent);
                args[1] = new global::Java.Interop.JniArgumentValue(nativeSource);
                args[2] = new global::Java.Interop.JniArgumentValue(nativeTarget);
                // The same start, set-handle and finish order as the state machine constructor
                // applies here; changing it would run the constructor on an object without a
                // handle.
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // All three local references are freed together once the Java constructor has
                // returned, whether or not it threw.
                JNIEnv.DeleteLocalRef(nativeEvent);
                JNIEnv.DeleteLocalRef(nativeSource);
                JNIEnv.DeleteLocalRef(nativeTarget);
            }
        }

        private static Delegate GetGetEventHandler()
        {
            if (cb_getEvent == null)
                cb_getEvent = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetEvent));
            return cb_getEvent;
        }

        /// <summary>
        /// Gives Java the event name from a managed override of Event, as a new local reference the
        /// caller then owns.
        /// </summary>
        private static IntPtr n_GetEvent(IntPtr jnienv, IntPtr native__this)
        {
            var self = global::Java.Lang.Object.GetObject<Transition>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Event);
        }

        /// <summary>
        /// Reads the event name from the Java object on every access; nothing is cached on the
        /// managed side.
        /// </summary>
        public virtual unsafe string Event
        {
            [Register("getEvent", "()Ljava/lang/String;", "GetGetEventHandler")]
            get
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getEvent.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Builds and caches the Java-to-managed callback for getSource, with the same lazy rule as
        /// the other handlers.
        /// </summary>
        private static Delegate GetGetSourceHandler()
        {
            if (cb_getSource == null)
                cb_getSource = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetSource));
            return cb_getSource;
        }

        private static IntPtr n_GetSource(IntPtr jnienv, IntPtr native__this)
        {
            var self = global::Java.Lang.Object.GetObject<Transition>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Source);
        }

        /// <summary>
        /// Reads the source state name from Java on every access; only a getter is bound, so a
        /// transition's states cannot be changed from managed code.
        /// </summary>
        public virtual unsafe string Source
        {
            [Register("getSource", "()Ljava/lang/String;", "GetGetSourceHandler")]
            get
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getSource.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetGetTargetHandler()
        {
            if (cb_getTarget == null)
                cb_getTarget = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetTarget));
            return cb_getTarget;
        }

        private static IntPtr n_GetTarget(IntPtr jnienv, IntPtr native__this)
        {
            var self = global::Java.Lang.Object.GetObject<Transition>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Target);
        }

        /// <summary>
        /// Reads the target state name from Java; like Event and Source it has no setter.
        /// </summary>
        public virtual unsafe string Target
        {
            [Register("getTarget", "()Ljava/lang/String;", "GetGetTargetHandler")]
            get
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getTarget.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}

namespace Com.Ixdalin.Mtprotocol.Util.Statemachine.Exc
{
    /// <summary>
    /// The most specific of the three exceptions; because it derives from
    /// StateMachineDescriptorException, a catch of either base type also catches it.
    /// </summary>
    [Register("com/ixdalin/mtprotocol/util/statemachine/exc/EventNotDefinedException", DoNotGenerateAcw = true)]
    public class EventNotDefinedException : global::Com.Ixdalin.Mtprotocol.Util.Statemachine.Exc.StateMachineDescriptorException
    {
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/util/statemachine/exc/EventNotDefinedException", typeof(EventNotDefinedException));

        /// <summary>
        /// "new" hides the base exception's class_ref so that this class reports its own Java class
        /// and not its parent's.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Lets the runtime wrap a Java exception of this class when it crosses into managed code,
        /// so it can be caught by this managed type.
        /// </summary>
        protected EventNotDefinedException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Builds the Java exception with only a message; the message becomes a Java string that is
        /// freed after construction.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe EventNotDefinedException(string p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr nativeMessage = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeMessage);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMessage);
            }
        }

        /// <summary>
        /// Message and cause together; a null cause is passed to Java as a null reference.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
        public unsafe EventNotDefinedException(string p0, global::Java.Lang.Throwable p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;Ljava/lang/Throwable;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr nativeMessage = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[2];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeMessage);
                // The cause is passed as a borrowed handle, not a new reference, so only the
                // message needs DeleteLocalRef in the finally block.
                args[1] = new global::Java.Interop.JniArgumentValue(p1 == null ? IntPtr.Zero : p1.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMessage);
                // Keeps the cause's wrapper reachable until construction is finished, so its Java
                // handle stays valid during the call.
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Wraps only a cause; no string is made, so the finally block only has to keep p0 alive.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/Throwable;)V", "")]
        public unsafe EventNotDefinedException(global::Java.Lang.Throwable p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/Throwable;)V";
            if (Handle != IntPtr.Zero)
                return;
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                args[0] = new global::Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }
    }

    /// <summary>
    /// Middle level of the chain: a base for EventNotDefinedException and itself a kind of
    /// StateMachineException.
    /// </summary>
    [Register("com/ixdalin/mtprotocol/util/statemachine/exc/StateMachineDescriptorException", DoNotGenerateAcw = true)]
    public class StateMachineDescriptorException : global::Com.Ixdalin.Mtprotocol.Util.Statemachine.Exc.StateMachineException
    {
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/util/statemachine/exc/StateMachineDescriptorException", typeof(StateMachineDescriptorException));

        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Runtime constructor for wrapping an existing Java exception of this class, passed on
        /// through to the base class.
        /// </summary>
        protected StateMachineDescriptorException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Message-only form; like every constructor here it frees the message string once the Java
        /// object exists.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe StateMachineDescriptorException(string p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr nativeMessage = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeMessage);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMessage);
            }
        }

        /// <summary>
        /// Message-and-cause form, with the same ownership rules as in EventNotDefinedException:
        /// the message is freed and the cause is only kept alive.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
        public unsafe StateMachineDescriptorException(string p0, global::Java.Lang.Throwable p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;Ljava/lang/Throwable;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr nativeMessage = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[2];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeMessage);
                args[1] = new global::Java.Interop.JniArgumentValue(p1 == null ? IntPtr.Zero : p1.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMessage);
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Cause-only form, which builds no message string.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/Throwable;)V", "")]
        public unsafe StateMachineDescriptorException(global::Java.Lang.Throwable p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/Throwable;)V";
            if (Handle != IntPtr.Zero)
                return;
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                args[0] = new global::Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }
    }

    /// <summary>
    /// Root of this exception family; it derives from Java.Lang.Exception, so it is thrown and
    /// caught as a Java throwable as well as a managed exception.
    /// </summary>
    [Register("com/ixdalin/mtprotocol/util/statemachine/exc/StateMachineException", DoNotGenerateAcw = true)]
    public class StateMachineException : global::Java.Lang.Exception
    {
        /// <summary>
        /// The peer table for the root class, used by its own constructors; subclasses pass their
        /// own tables through the JniPeerMembers override.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/ixdalin/mtprotocol/util/statemachine/exc/StateMachineException", typeof(StateMachineException));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Runtime constructor; the two derived exceptions reach Java.Lang.Exception through this
        /// one.
        /// </summary>
        protected StateMachineException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Message-only form of the root exception.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe StateMachineException(string p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr nativeMessage = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeMessage);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMessage);
            }
        }

        /// <summary>
        /// Message-and-cause form of the root exception, with the message freed and the cause kept
        /// alive for the call.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
        public unsafe StateMachineException(string p0, global::Java.Lang.Throwable p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;Ljava/lang/Throwable;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr nativeMessage = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[2];
                args[0] = new global::Java.Interop.JniArgumentValue(nativeMessage);
                args[1] = new global::Java.Interop.JniArgumentValue(p1 == null ? IntPtr.Zero : p1.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMessage);
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Cause-only form of the root exception.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/Throwable;)V", "")]
        public unsafe StateMachineException(global::Java.Lang.Throwable p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/Throwable;)V";
            if (Handle != IntPtr.Zero)
                return;
            try
            {
                global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue[1];
                args[0] = new global::Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // Holds the cause wrapper until the Java constructor has taken its reference.
                GC.KeepAlive(p0);
            }
        }
    }
}
