using System;

namespace ZALDERIX.Domain
{
    /// <summary>Thrown where a switch meets an enum value that it has no case for.</summary>
    public sealed class EnumCaseNotImplementedException : NotImplementedException
    {
        public object Value { get; }

        public EnumCaseNotImplementedException(object value)
            : this($"The case '{value}' of {value?.GetType().Name ?? "an enum"} is not implemented.", value) { }

        public EnumCaseNotImplementedException(string message, object value)
            : base(message)
        {
            Value = value;
        }
    }
}
