using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.FacadeConverters
{
  /// <summary>
  /// Converter that converts money values to their decimal equivalent
  /// </summary>
  public sealed class MoneyToDecimalFacadeConverter : TwoWayFacadeConverter<Money, decimal>
  {
    public static  TwoWayFacadeConverter<Money, decimal> Default { get; } = new MoneyToDecimalFacadeConverter();

    public override Money FacadeToSource(decimal facadeValue) => Money.FromDecimal(facadeValue);
    public override decimal SourceToFacade(Money sourceValue) => Money.ToDecimal(sourceValue);
  }
}
