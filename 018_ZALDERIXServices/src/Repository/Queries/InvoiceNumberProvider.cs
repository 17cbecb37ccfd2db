/*
 * Supplies the settings an invoice-number provider needs, with each setting fetched on demand
 * through an asynchronous delegate supplied at construction. The new-year delegate receives an
 * int, and the seed delegate takes no input. Both return Optional, so either can report that it
 * has no value.
 */
using System;
using System.Threading.Tasks;
using DynamicData.Kernel;
using ZALDERIX.Data;
using ZALDERIX.Domain.Invoices;

namespace ZALDERIX.Services.Repository.Queries
{
    public sealed class InvoiceNumberProviderOptions
    {
        /// <summary>
        /// Both delegates are required; passing null for either throws immediately.
        /// </summary>
        public InvoiceNumberProviderOptions(
            Func<int, Task<Optional<InvoiceNumberProviderNewYearOptions>>> getNewYearOptions,
            Func<Task<Optional<InvoiceNumberProviderSeedOptions>>> getSeedOptions)
        {
            _getNewYearOptions = getNewYearOptions
                ?? throw new ArgumentNullException(nameof(getNewYearOptions));
            _getSeedOptions = getSeedOptions
                ?? throw new ArgumentNullException(nameof(getSeedOptions));
        }

        readonly Func<int,Task<Optional<InvoiceNumberProviderNewYearOptions>>> _getNewYearOptions;
        readonly Func<Task<Optional<InvoiceNumberProviderSeedOptions>>> _getSeedOptions;

        /// <summary>
        /// The argument is passed to the supplied delegate unchanged, and nothing is cached, so
        /// every call runs the delegate again.
        /// </summary>
        public Task<Optional<InvoiceNumberProviderNewYearOptions>> GetNewYearOptions(int previous)
            => _getNewYearOptions(previous);
        public Task<Optional<InvoiceNumberProviderSeedOptions>> GetSeedOptions()
            => _getSeedOptions();
    }

    public sealed class InvoiceNumberProviderNewYearOptions
    {
        /// <summary>
        /// The three members give a caller a closed set of choices for what to do when the year
        /// rolls over.
        /// </summary>
        public enum IncrementOptions
        {
            DoNothing,
            PlusOne,
            ResetToOne,
        }

        public InvoiceNumberProviderNewYearOptions(IncrementOptions incrementOption)
        {
            IncrementOption = incrementOption;
        }

        public IncrementOptions IncrementOption { get; }
    }

    public sealed class InvoiceNumberProviderSeedOptions
    {
        /// <summary>
        /// Initial number to use in the event no preferred seed could be found.
        /// This is usually 1, but could be set to any value >= 1.
        /// Values below 1 will throw an exception when creating this type.
        /// </summary>
        public int Initial { get; }

        public InvoiceNumberProviderSeedOptions(int initial)
        {
            // The check runs before assignment, so no instance ever has Initial below 1. For
            // example, new InvoiceNumberProviderSeedOptions(0) throws, while 1 or 42 is accepted.
            if (initial < 1)
                throw new ArgumentOutOfRangeException(nameof(initial), $"Initial number cannot be less than 1.");

            Initial = initial;
        }
    }
}
