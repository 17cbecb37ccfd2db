/*
 * Holds the fixed inputs for preparing a private invoice: the invoice, both contacts, the default
 * options, the tax identifiers and a data-context builder. Every constructor argument is required,
 * and a null throws ArgumentNullException, so consumers read the properties without null checks.
 * Both contacts are kept so the prepare view model can switch between them without opening a
 * lease.
 */
using System;

using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;

using PrivateInvoiceOptions = ZALDERIX.Domain.Models.Settings.Invoices.PrivateInvoiceOptions;

namespace ZALDERIX.UX.Print.Invoices.Private.ViewModels
{
  public sealed class PreparePrivateInvoiceOptions
  {

    public PrivateInvoice Invoice { get; }

    public IContact<Display> PersonalContact { get; }

    public IContact<Display> BusinessContact { get; }

    /// <summary>
    /// The prepare view model reads this object's AddressKind to set its initial address selection.
    /// </summary>
    public PrivateInvoiceOptions DefaultPrivateInvoiceOptions { get; }

    public TaxIdentifiers TaxIdentifiers { get; }

    public ILocalOnlyDataContextBuilder DataContextBuilder { get; }

    public PreparePrivateInvoiceOptions(PrivateInvoice invoice, IContact<Display> personalContact, IContact<Display> businessContact, PrivateInvoiceOptions options, TaxIdentifiers taxIdentifiers, ILocalOnlyDataContextBuilder dataContextBuilder)
    {
      Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
      PersonalContact = personalContact ?? throw new ArgumentNullException(nameof(personalContact));
      BusinessContact = businessContact ?? throw new ArgumentNullException(nameof(businessContact));
      DefaultPrivateInvoiceOptions = options ?? throw new ArgumentNullException(nameof(options));
      TaxIdentifiers = taxIdentifiers ?? throw new ArgumentNullException(nameof(taxIdentifiers));
      DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
    }
  }
}
