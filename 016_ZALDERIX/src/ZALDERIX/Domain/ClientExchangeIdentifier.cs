using System;

namespace ZALDERIX.Domain
{
    /// <summary>Identifies one client exchange file written by the client share.</summary>
    public readonly record struct ClientExchangeIdentifier(string Value)
    {
        public static ClientExchangeIdentifier Create() => new ClientExchangeIdentifier(Guid.NewGuid().ToString("N"));

        public override string ToString() => Value;
    }
}
