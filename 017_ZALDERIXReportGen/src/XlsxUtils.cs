using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace ZALDERIX.ReportGen
{
    public static class XlsxUtils
    {
        /// <summary>
        /// Sets the column format.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="column">The column.</param>
        /// <param name="format">The format.</param>
        /// <returns>The <see cref="ExcelWorksheet"/>.</returns>
        /// <exception cref="ArgumentNullException">
        /// Throws when 'worksheet' is null.
        /// </exception>
        public static ExcelWorksheet SetColumnFormat(this ExcelWorksheet worksheet, int column, string format)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException(nameof(worksheet));
            }

            worksheet.Column(column).Style.Numberformat.Format = format;
            return worksheet;
        }

        /// <summary>
        /// Creates the worksheet.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="package">The package.</param>
        /// <param name="worksheetName">Name of the worksheet.</param>
        /// <param name="items">The items.</param>
        /// <returns>The <see cref="ValueTuple{ExcelWorksheet, ExcelRangeBase}"/>.</returns>
        /// <exception cref="System.ArgumentException">
        /// Thrown when 'worksheetName' is null or whitespace.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Throws when 'package' is null.
        /// or
        /// Throws when 'items' is null.
        /// </exception>
        public static (ExcelWorksheet worksheet, ExcelRangeBase range) CreateWorksheet<T>(
            this ExcelPackage package,
            string worksheetName,
            IEnumerable<T> items)
        {
            if (package == null)
            {
                throw new ArgumentNullException(nameof(package));
            }
            if (string.IsNullOrWhiteSpace(worksheetName))
            {
                throw new ArgumentException($"'{nameof(worksheetName)}' cannot be null or whitespace.", nameof(worksheetName));
            }
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            var worksheet = package.Workbook.Worksheets.Add(worksheetName);

            // 1-based column/row indexing.
            var range = worksheet.Cells[1, 1].LoadFromCollection(items, true);
            var properties = typeof(T).GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                var property = properties[i];
                var propertyType = property.PropertyType;
                var customAttributes = property.GetCustomAttributes(inherit: true);

                void WorksheetColumnFormat(string format)
                {
                    XlsxUtils.SetColumnFormat(worksheet, /*column:*/ (i + 1), format);
                }

                if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
                {
                    WorksheetColumnFormat(
                        // Use current format to prevent mixing of formats.
                        DateTimeFormatInfo.CurrentInfo.ShortDatePattern
                    );
                }

                foreach (var customAttribute in customAttributes)
                {
                    switch (customAttribute)
                    {
                        case XlsxFormatAttribute formatAttribute:
                            {
                                WorksheetColumnFormat(formatAttribute.Format);
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

            worksheet.Cells[worksheet.Dimension.Address].AutoFitColumns();

            return (worksheet, range);
        }
    }
}
