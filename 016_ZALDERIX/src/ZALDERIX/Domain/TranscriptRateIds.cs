using System;

namespace ZALDERIX.Domain
{
    /// <summary>Identifies one dated transcript rate schedule.</summary>
    public readonly record struct TranscriptRateId(string Value)
    {
        public static TranscriptRateId Create() => new TranscriptRateId(Guid.NewGuid().ToString());

        public override string ToString() => Value;
    }

    /// <summary>Identifies a group of transcript rate schedules.</summary>
    public readonly record struct TranscriptRateGroupId(string Value)
    {
        public static TranscriptRateGroupId Create() => new TranscriptRateGroupId(Guid.NewGuid().ToString());

        public override string ToString() => Value;
    }
}
