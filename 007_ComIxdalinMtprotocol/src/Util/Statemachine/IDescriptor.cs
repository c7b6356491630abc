using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Util.Statemachine
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']"
	[Register ("com/ixdalin/mtprotocol/util/statemachine/Descriptor", "", "Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker")]
	public interface IDescriptor : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The no-argument Java getEvents() is bound as this property, while getEvents(String)
		/// stays the separate method GetEvents. This lets both Java overloads exist as different C#
		/// members. The java.util.List comes back as a managed IList&lt;string&gt; of event names,
		/// and new events are added through DefineEvent.
		/// </summary>
		global::System.Collections.Generic.IList<string> Events {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='getEvents' and count(parameter)=0]"
			[Register ("getEvents", "()Ljava/util/List;", "GetGetEventsHandler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
			get;
		}

		/// <summary>
		/// A plain string from getStartState(). States in this descriptor are identified only by
		/// string name, the same names passed to DefineState, IsState and GetTargetState. The
		/// two-argument DefineState(string, bool) binds defineState(String, boolean) as its own
		/// overload, and the Java side sets what the flag means.
		/// </summary>
		string StartState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='getStartState' and count(parameter)=0]"
			[Register ("getStartState", "()Ljava/lang/String;", "GetGetStartStateHandler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
			get;
		}

		/// <summary>
		/// The getStates() list of state names, returned as IList&lt;string&gt;. IsState checks a
		/// single name without pulling the whole list across JNI. A null result can only come from
		/// the Java side, so callers iterating this list should check for null first.
		/// </summary>
		global::System.Collections.Generic.IList<string> States {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='getStates' and count(parameter)=0]"
			[Register ("getStates", "()Ljava/util/List;", "GetGetStatesHandler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='defineEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("defineEvent", "(Ljava/lang/String;)V", "GetDefineEvent_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		void DefineEvent (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='defineState' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("defineState", "(Ljava/lang/String;)V", "GetDefineState_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		void DefineState (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='defineState' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("defineState", "(Ljava/lang/String;Z)V", "GetDefineState_Ljava_lang_String_ZHandler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		void DefineState (string p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='defineTransition' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("defineTransition", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetDefineTransition_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		void DefineTransition (string p0, string p1, string p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='getEvents' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getEvents", "(Ljava/lang/String;)Ljava/util/List;", "GetGetEvents_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		global::System.Collections.Generic.IList<string> GetEvents (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='getTargetState' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("getTargetState", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetTargetState_Ljava_lang_String_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		string GetTargetState (string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='isEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isEvent", "(Ljava/lang/String;)Z", "GetIsEvent_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		bool IsEvent (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.util.statemachine']/interface[@name='Descriptor']/method[@name='isState' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isState", "(Ljava/lang/String;)Z", "GetIsState_Ljava_lang_String_Handler:Com.Ixdalin.Mtprotocol.Util.Statemachine.IDescriptorInvoker, MtProtocolLib")]
		bool IsState (string p0);

	}
}
