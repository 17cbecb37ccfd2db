/*
 * Holds a number-format string that CreateWorksheet applies to the marked property's column.
 */
using System;

namespace ZALDERIX.ReportGen
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class XlsxFormatAttribute : Attribute
    {
        public string Format { get; set; }

        public XlsxFormatAttribute(string format)
        {
            Format = format;
        }
    }
}
