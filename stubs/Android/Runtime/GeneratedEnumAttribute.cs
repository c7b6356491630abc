// Stand-in for Android.Runtime: GeneratedEnumAttribute, the bindings' mark on an int parameter bound as an enum.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}
