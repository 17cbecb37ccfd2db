/*
 * Declares the attribute the compiler places on ref readonly parameters; it is hidden from editor
 * completion so callers never apply it by hand.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [ExcludeFromCodeCoverage]
    internal sealed class RequiresLocationAttribute : Attribute
    {
        public RequiresLocationAttribute() { }
    }
}
