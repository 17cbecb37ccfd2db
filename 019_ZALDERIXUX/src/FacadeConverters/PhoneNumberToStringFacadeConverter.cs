/*
 * Adapts the domain PhoneNumber type to a string for two-way binding, parsing text with
 * PhoneNumber.ToPhoneNumber and formatting through the number's ToString.
 */
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.FacadeConverters
{
  /// <summary>
  /// Converts between phone numbers and string values
  /// </summary>
  public sealed class PhoneNumberToStringFacadeConverter : TwoWayFacadeConverter<PhoneNumber, string>
  {
    /// <summary>
    /// One shared instance serves callers that need this conversion.
    /// </summary>
    public static  TwoWayFacadeConverter<PhoneNumber, string> Default { get; } = new PhoneNumberToStringFacadeConverter();

    public override PhoneNumber FacadeToSource(string facadeValue) => PhoneNumber.ToPhoneNumber(facadeValue);
    public override string SourceToFacade(PhoneNumber sourceValue) => sourceValue.ToString();
  }
}
