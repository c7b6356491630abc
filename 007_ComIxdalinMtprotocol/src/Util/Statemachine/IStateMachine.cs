/*
 * Declares a managed view of a Java state machine whose states are plain strings. The machine
 * exposes its IDescriptor, which declares by name the states, events and transitions and a lookup
 * of a target state from two strings. ProcessEvent takes an event name as a string. CurrentState
 * can be read and also set directly. Each member maps through its Register attribute to a Java
 * method name and JNI signature, with IStateMachineInvoker handling calls made on Java objects.
 */
using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Util.Statemachine
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='StateMachine']"
	[Register ("com/ixdalin/mtprotocol/util/statemachine/StateMachine", "", "Com.Ixdalin.Mtprotocol.Util.Statemachine.IStateMachineInvoker")]
	public interface IStateMachine : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The getter and setter map to two separate Java methods, getCurrentState and
		/// setCurrentState, and both pass java.lang.String values.
		/// </summary>
		string CurrentState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='StateMachine']/method[@name='getCurrentState' and count(parameter)=0]"
			[Register ("getCurrentState", "()Ljava/lang/String;", "GetGetCurrentStateHandler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IStateMachineInvoker, MtProtocolLib")]
			get;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='StateMachine']/method[@name='setCurrentState' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCurrentState", "(Ljava/lang/String;)V", "GetSetCurrentState_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IStateMachineInvoker, MtProtocolLib")]
			set;
		}

		/// <summary>
		/// Read-only here, because only getDescriptor is bound and no setter is declared.
		/// </summary>
		global::Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptor Descriptor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='StateMachine']/method[@name='getDescriptor' and count(parameter)=0]"
			[Register ("getDescriptor", "()Lcom/ixdalin/mtprotocol/util/statemachine/Descriptor;", "GetGetDescriptorHandler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IStateMachineInvoker, MtProtocolLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='StateMachine']/method[@name='processEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("processEvent", "(Ljava/lang/String;)V", "GetProcessEvent_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IStateMachineInvoker, MtProtocolLib")]
		void ProcessEvent (string p0);

	}
}
