/*
 * Immutable record holding one init-only flag: whether a duty district must be entered.
 */
using System.Diagnostics.CodeAnalysis;




namespace ZALDERIX.UX.SetUpFederalProfile
{
   /// <summary>
   /// Defines the field validation to apply
   /// </summary>
   public sealed record ValidationOptions
   {
      public bool RequireDutyDistrict { get; init; }
   }
}
