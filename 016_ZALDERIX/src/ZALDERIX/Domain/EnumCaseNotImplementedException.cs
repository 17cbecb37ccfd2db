using System;

namespace ZALDERIX.Domain
{
    /// <summary>Thrown by a switch over an enum that meets a value it has no case for.</summary>
    public sealed class EnumCaseNotImplementedException : NotImplementedException
    {
        public object Value { get; }

        public EnumCaseNotImplementedException(object value)
            : this($"No case is implemented for '{value}' ({value?.GetType().Name ?? "null"}).", value)
        {
        }

        public EnumCaseNotImplementedException(string message, object value)
            : base(message)
        {
            Value = value;
        }
    }
}
