namespace ZALDERIX.ReportGen
{
    using System;

    /// <summary>
    /// An attribute that can be applied to properties intended to be money-type and for string output.
    /// </summary>
    /// <seealso cref="ZALDERIX.ReportGen.XlsxFormatAttribute" />
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XlsxMoneyAttribute : XlsxFormatAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XlsxMoneyAttribute"/> class.
        /// </summary>
        public XlsxMoneyAttribute() :
            base(@"0.00")
        {
        }
    }
}
