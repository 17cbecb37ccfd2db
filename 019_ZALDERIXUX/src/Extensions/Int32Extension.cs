using System;
using System.Windows.Markup;

namespace ZALDERIX.UX.Extensions
{
  /// <summary>
  /// A markup extension that provides an integer value
  /// </summary>
  public sealed class Int32Extension : MarkupExtension
  {
    public Int32 Value { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public Int32Extension(Int32 value) { Value = value; }

    public override Object ProvideValue(IServiceProvider serviceProvider) { return Value; }
  }
}
