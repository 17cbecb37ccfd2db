namespace ZALDERIX.Domain.Models.TranscriptRate
{
    /// <summary>The page rates of one delivery category: original, first copy and each further copy.</summary>
    public sealed class CategoryRate
    {
        public Money OriginalPrice { get; }

        public Money FirstCopyPrice { get; }

        public Money AdditionalCopyPrice { get; }

        public CategoryRate(Money originalPrice, Money firstCopyPrice, Money additionalCopyPrice)
        {
            OriginalPrice = originalPrice;
            FirstCopyPrice = firstCopyPrice;
            AdditionalCopyPrice = additionalCopyPrice;
        }
    }
}
