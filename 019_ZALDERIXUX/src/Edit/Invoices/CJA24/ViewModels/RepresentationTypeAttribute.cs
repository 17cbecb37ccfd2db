/*
 * Defines an attribute that attaches a single description string to a field, allowing one per
 * field.
 */
using System;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
   [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
   public sealed class RepresentationTypeAttribute : Attribute
   {
      public string Description { get; }

      public RepresentationTypeAttribute(string description)
      {
         // The description is stored exactly as passed, so a null or empty argument is kept as is.
         Description = description;
      }
   }
}
