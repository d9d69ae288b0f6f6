/*
 * Exposes a Java interface to .NET through JNI, so that Java objects implementing it can be used
 * as ICallable and .NET implementations can be called from Java.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

/// <summary>
/// Each delegate takes the JNI environment and class pointers first, then zero to three further
/// pointer arguments.
/// </summary>
internal delegate void _JniMarshal_PPLLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
internal delegate void _JniMarshal_PPLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
internal delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);

namespace Com.Torvovex.Yoursign {
	/// <summary>
	/// Maps the interface to its Java type name and names the invoker class that wraps Java-side
	/// implementations.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/torvovex/yoursign/Callable", "", "Com.Torvovex.Yoursign.ICallableInvoker")]
	[global::Java.Interop.JavaTypeParametersAttribute (new string [] { "T" })]
	public interface ICallable : global::Java.IO.ISerializable, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
		// The connector points to the handler on the invoker that binds the Java "call" method,
		// which takes an exception and an object and returns void.
		[global::Android.Runtime.RegisterAttribute (
				name: "call",
				signature: "(Ljava/lang/Exception;Ljava/lang/Object;)V",
				connector: "GetCall_Ljava_lang_Exception_Ljava_lang_Object_Handler:Com.Torvovex.Yoursign.ICallableInvoker, Com.Torvovex.Yoursign.Android"
			)]
		void Call (global::Java.Lang.Exception p0, global::Java.Lang.Object p1);
	}
}
