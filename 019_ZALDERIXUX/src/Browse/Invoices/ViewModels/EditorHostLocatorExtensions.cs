/*
 * Chooses the IEditorHostBuilder factory method that matches an invoice kind and returns the host
 * it creates as an ILoadNewFromExisting. A caller can then load a new invoice based on an existing
 * one without knowing the concrete host type.
 */
using System;
using ZALDERIX.Domain;
using ZALDERIX.UX.Root.Invoices.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public static class EditorHostLocatorExtensions
    {
        public static ILoadNewFromExisting CreateHost(
            this IEditorHostBuilder locator,
            InvoiceKind kind)
        {
            if (locator == null)
            {
                throw new ArgumentNullException(nameof(locator));
            }

            switch (kind)
            {
                case InvoiceKind.AO44:
                    return locator.CreateAO44InvoiceHost();

                case InvoiceKind.CJA24:
                    return locator.CreateCJA24VoucherHost();

                case InvoiceKind.SF1034:
                    return locator.CreateSF1034VoucherHost();

                case InvoiceKind.Private:
                    return locator.CreatePrivateInvoiceHost();

                // Unknown, and any other kind not listed above, throws instead of returning null.
                // Callers therefore never receive a null host and must avoid passing such kinds.
                default:
                    throw new EnumCaseNotImplementedException(
                        "No builder was defined for the given invoice kind.",
                        kind);
            }
        }
    }
}
