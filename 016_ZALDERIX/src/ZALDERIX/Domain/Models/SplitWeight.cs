namespace ZALDERIX.Domain.Models
{
    /// <summary>The relative share of one part in <see cref="Money.Split"/>.</summary>
    public readonly struct SplitWeight
    {
        public ulong Weight { get; }

        public SplitWeight(ulong weight)
        {
            Weight = weight;
        }
    }
}
