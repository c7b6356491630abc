/*
 * Empty internal marker attribute, with the uninstantiated-class analyzer warning silenced.
 */
using System;

#pragma warning disable CA1812

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}

#pragma warning restore CA1812
