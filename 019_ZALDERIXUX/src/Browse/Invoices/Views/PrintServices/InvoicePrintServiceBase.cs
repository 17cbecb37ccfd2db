/*
 * Shared base for the invoice print services. It holds the owner element each service passes to
 * ShowDialog and the ReportServices handed to their view models and reports; a null for either
 * throws at construction.
 */
using System;
using System.Windows;
using ZALDERIX.ReportGen;

namespace ZALDERIX.UX.Browse.Invoices.Views.PrintServices
{
    public abstract class InvoicePrintServiceBase
    {
        protected DependencyObject Owner { get; }

        protected ReportServices ReportServices { get; }

        public InvoicePrintServiceBase(DependencyObject owner, ReportServices services)
        {
            Owner = owner ?? throw new ArgumentNullException(nameof(owner));

            ReportServices = services ?? throw new ArgumentNullException(nameof(services));
        }
    }
}
