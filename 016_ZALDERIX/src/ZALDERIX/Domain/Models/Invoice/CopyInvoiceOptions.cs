/*
 * Holds five flags that choose which invoice parts CopyFrom copies, with helpers to reset to
 * defaults, select all or clear all.
 */
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class CopyInvoiceOptions : ReactiveDomainModel
    {
        public IValueObservable<bool> OrderDate { get; } = ObservableProperty<bool>();

        public IValueObservable<bool> DeliveryDate { get; } = ObservableProperty<bool>();

        public IValueObservable<bool> CaseInfo { get; } = ObservableProperty<bool>();

        public IValueObservable<bool> TranscriptDescription { get; } = ObservableProperty<bool>();

        public IValueObservable<bool> Client { get; } = ObservableProperty<bool>();

        public CopyInvoiceOptions()
        {
            UseDefaults();
        }

        /// <summary>
        /// Clearing first makes every flag except CaseInfo false, so by default only case
        /// information is copied.
        /// </summary>
        public void UseDefaults()
        {
            ClearAll();

            CaseInfo.Value = true;
        }

        /// <summary>
        /// Sets every flag, so a copy takes the dates, case info, description and client.
        /// </summary>
        public void SetAll()
        {
            OrderDate.Value = true;
            DeliveryDate.Value = true;
            CaseInfo.Value = true;
            TranscriptDescription.Value = true;
            Client.Value = true;
        }

        public void ClearAll()
        {
            OrderDate.Value = false;
            DeliveryDate.Value = false;
            CaseInfo.Value = false;
            TranscriptDescription.Value = false;
            Client.Value = false;
        }
    }
}
