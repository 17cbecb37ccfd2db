/*
 * Bundles an invoice, its print options, tax identifiers, federal district information and a data
 * context builder into one read-only object that the preparation view model reads from while
 * rendering.
 */
using System;

using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.UX.Print.Invoices.AO44.ViewModels
{
    public sealed class PrepareAO44InvoiceOptions
    {
        public AO44Invoice Invoice { get; }

        public AO44InvoiceOptions InvoiceOptions { get; }

        public TaxIdentifiers TaxIdentifiers { get; }

        public FederalDistrictInformation FederalDistrictInformation { get; }

        public DataContextBuilder DataContextBuilder { get; }

        public PrepareAO44InvoiceOptions(AO44Invoice invoice, AO44InvoiceOptions invoiceOptions, TaxIdentifiers taxIdentifiers, FederalDistrictInformation federalDistrictInformation, DataContextBuilder dataContextBuilder)
        {
            // Each argument is checked in turn, so construction fails with an
            // ArgumentNullException naming the first null parameter and no instance ever holds a
            // null property.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
            InvoiceOptions = invoiceOptions ?? throw new ArgumentNullException(nameof(invoiceOptions));
            TaxIdentifiers = taxIdentifiers ?? throw new ArgumentNullException(nameof(taxIdentifiers));
            FederalDistrictInformation = federalDistrictInformation ?? throw new ArgumentNullException(nameof(federalDistrictInformation));
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        }
    }
}
