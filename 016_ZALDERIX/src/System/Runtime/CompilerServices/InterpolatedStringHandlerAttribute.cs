/*
 * Declares the attribute the C# compiler looks up by name to treat a marked class or struct as an
 * interpolated string handler, so that feature compiles for .NET Standard 2.0.
 */
using System.Diagnostics.CodeAnalysis;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct,
        AllowMultiple = false,
        Inherited = false)]
    [ExcludeFromCodeCoverage]

    // This class exists purely to allow targeting .NET Standard; consumers should not use this directly but instead use the
    // actual InterpolatedStringHandlerAttribute type that's defined in .NET Core.
    internal sealed class InterpolatedStringHandlerAttribute : Attribute
    {
        public InterpolatedStringHandlerAttribute() { }
    }
}
