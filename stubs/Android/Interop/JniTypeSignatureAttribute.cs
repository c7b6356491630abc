// Stand-in for Java.Interop: names the Java class that a type is. Here it marks the C# replacements of Java
// library classes (stubs/Java/...) that JniPeerMembers hands calls on to.
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class JniTypeSignatureAttribute : Attribute
    {
        public JniTypeSignatureAttribute(string simpleReference)
        {
            SimpleReference = simpleReference;
        }

        public string SimpleReference { get; }
    }
}
