namespace ZALDERIX.ReportGen
{
    using System;

    /// <summary>
    /// An attribute that can be applied to properties intended to be time of day.
    /// </summary>
    /// <seealso cref="ZALDERIX.ReportGen.XlsxFormatAttribute" />
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XlsxTimeAttribute : XlsxFormatAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XlsxTimeAttribute"/> class.
        /// </summary>
        public XlsxTimeAttribute() :
            base(@"h:mm AM/PM;@")
        {
        }
    }
}
