// Stand-in for the delegates that bindings give for Java's calls into managed code (P: the JNIEnv and this
// pointers, then the parameters; after the underscore the result). Letters are JNI kinds: Z B C S I J F D, L a reference, V void.
using System;

public delegate void _JniMarshal_PP_V(IntPtr jnienv, IntPtr klass);
public delegate bool _JniMarshal_PP_Z(IntPtr jnienv, IntPtr klass);
public delegate sbyte _JniMarshal_PP_B(IntPtr jnienv, IntPtr klass);
public delegate short _JniMarshal_PP_S(IntPtr jnienv, IntPtr klass);
public delegate int _JniMarshal_PP_I(IntPtr jnienv, IntPtr klass);
public delegate long _JniMarshal_PP_J(IntPtr jnienv, IntPtr klass);
public delegate float _JniMarshal_PP_F(IntPtr jnienv, IntPtr klass);
public delegate double _JniMarshal_PP_D(IntPtr jnienv, IntPtr klass);
public delegate IntPtr _JniMarshal_PP_L(IntPtr jnienv, IntPtr klass);
public delegate void _JniMarshal_PPZ_V(IntPtr jnienv, IntPtr klass, bool p0);
public delegate void _JniMarshal_PPB_V(IntPtr jnienv, IntPtr klass, sbyte p0);
public delegate void _JniMarshal_PPS_V(IntPtr jnienv, IntPtr klass, short p0);
public delegate void _JniMarshal_PPI_V(IntPtr jnienv, IntPtr klass, int p0);
public delegate void _JniMarshal_PPJ_V(IntPtr jnienv, IntPtr klass, long p0);
public delegate void _JniMarshal_PPF_V(IntPtr jnienv, IntPtr klass, float p0);
public delegate void _JniMarshal_PPD_V(IntPtr jnienv, IntPtr klass, double p0);
public delegate void _JniMarshal_PPL_V(IntPtr jnienv, IntPtr klass, IntPtr p0);
public delegate int _JniMarshal_PPL_I(IntPtr jnienv, IntPtr klass, IntPtr p0);
public delegate IntPtr _JniMarshal_PPL_L(IntPtr jnienv, IntPtr klass, IntPtr p0);
public delegate void _JniMarshal_PPLI_V(IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
public delegate void _JniMarshal_PPLJ_V(IntPtr jnienv, IntPtr klass, IntPtr p0, long p1);
