/*
 * Declares the nullable flow-analysis attributes that the C# compiler recognizes by full name, so
 * annotated code builds on .NET Standard 2.0 and still gets null-state warnings. Being internal,
 * these copies stay invisible to other assemblies. Each type carries only its usage targets, plus
 * a bool where the annotation depends on a value.
 */
namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>Specifies that null is allowed as an input even if the corresponding type disallows it.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, Inherited = false)]
    [ExcludeFromCodeCoverage]
    // This class exists purely to allow targeting .NET Standard; consumers should not use this directly but instead use the
    // actual types defined in .NET Core.
    internal sealed class AllowNullAttribute : Attribute
    {
        /// <summary>
        /// Lets a non-nullable property or field accept null on assignment without a warning, as
        /// with a setter that replaces null by a default.
        /// </summary>
        public AllowNullAttribute() { }
    }

    /// <summary>Specifies that null is disallowed as an input even if the corresponding type allows it.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, Inherited = false)]
    [ExcludeFromCodeCoverage]
    // This class exists purely to allow targeting .NET Standard; consumers should not use this directly but instead use the
    // actual types defined in .NET Core.
    internal sealed class DisallowNullAttribute : Attribute
    {
        public DisallowNullAttribute() { }
    }

    /// <summary>Specifies that an output should be considered to never be null, even if the corresponding type allows it.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, Inherited = false)]
    [ExcludeFromCodeCoverage]
    // This class exists purely to allow targeting .NET Standard; consumers should not use this directly but instead use the
    // actual types defined in .NET Core.
    internal sealed class MaybeNullAttribute : Attribute
    {
        public MaybeNullAttribute() { }
    }

    /// <summary>Specifies that an output may be null even if the corresponding type disallows it.</summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    [ExcludeFromCodeCoverage]
    // This class exists purely to allow targeting .NET Standard; consumers should not use this directly but instead use the
    // actual types defined in .NET Core.
    internal sealed class MaybeNullWhenAttribute : Attribute
    {
        /// <summary>
        /// The compiler compares ReturnValue with the method's bool result: with
        /// MaybeNullWhen(false) on an out parameter, a call returning false leaves that parameter
        /// possibly null, while a true result implies it is set.
        /// </summary>
        public MaybeNullWhenAttribute(bool returnValue) => ReturnValue = returnValue;
        public bool ReturnValue { get; }
    }

    /// <summary>
    /// Applied to a method that will never return under any circumstance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    [ExcludeFromCodeCoverage]
    // This class exists purely to allow targeting .NET Standard; consumers should not use this directly but instead use the
    // actual type defined in .NET Core.
    internal sealed class DoesNotReturnAttribute : Attribute
    {
        /// <summary>
        /// The compiler treats code after a call to a method bearing this attribute as unreachable,
        /// which affects null-state and definite-assignment analysis.
        /// </summary>
        public DoesNotReturnAttribute() { }
    }

    /// <summary>
    /// Conditionally indicates that a method will never return.
    /// </summary>
    /// <remarks>
    /// The method will never return if the <see cref="ParameterValue"/> equals the input
    /// value for the annotated parameter.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    [ExcludeFromCodeCoverage]
    // This class exists purely to allow targeting .NET Standard; consumers should not use this directly but instead use the
    // actual type defined in .NET Core.
    internal sealed class DoesNotReturnIfAttribute : Attribute
    {
        /// <summary>
        /// Example: a bool parameter marked DoesNotReturnIf(false) means a call given false never
        /// returns, so after the call the compiler assumes the argument was true and narrows
        /// null-state accordingly.
        /// </summary>
        public DoesNotReturnIfAttribute(bool parameterValue) => ParameterValue = parameterValue;
        public bool ParameterValue { get; }
    }
}
