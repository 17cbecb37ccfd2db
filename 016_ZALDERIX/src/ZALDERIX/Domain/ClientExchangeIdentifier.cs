using System;

namespace ZALDERIX.Domain
{
    /// <summary>Identifies one client exchange file written by the client share; the file holds it as a plain string.</summary>
    public sealed record ClientExchangeIdentifier(string Value)
    {
        public static ClientExchangeIdentifier Create() => new ClientExchangeIdentifier(Guid.NewGuid().ToString("N"));

        public override string ToString() => Value;
    }
}
