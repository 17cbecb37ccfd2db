/*
 * Payment update commands carry an invoice key plus the client payment's date and amount, and the
 * AO44 and private commands add a check number. WriteToInvoice copies a command's values onto an
 * in-memory invoice. It inspects the invoice's payment object and, by pattern matching, picks the
 * check or basic branch that fits both that object and the command type. It then returns the same
 * command so calls can chain. The order of the switch cases matters, because the last case accepts
 * any command derived from the base type.
 */
using System;

using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Base type for commands that apply a payment to a matching invoice.
    /// </summary>
    public abstract class UpdateInvoicePaymentCommandBase
        : IUpdateInvoicePaymentCommand
    {
        /// <summary>
        /// The invoice identifier passed to the constructor.
        /// </summary>
        public int InvoiceId { get; }

        /// <summary>
        /// The date passed to the constructor.
        /// </summary>
        public DateTime? Date { get; }

        /// <summary>
        /// The amount passed to the constructor.
        /// </summary>
        public Money Amount { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateInvoicePaymentCommandBase"/>.
        /// </summary>
        /// <param name="invoiceId">
        /// The identifier for the <see cref="IInvoice"/> this command will update;
        /// must be valid.
        /// </param>
        /// <param name="amount">The client payment for the invoice.</param>
        /// <param name="date">The date from the client payment.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="amount"/> is not valid.
        /// </exception>
        public UpdateInvoicePaymentCommandBase(int invoiceId, DateTime? date, Money amount)
        {
            if ((decimal)amount != decimal.Zero)
            {
                if (!date.HasValue)
                    throw new ArgumentException("Date must not be null when a non-zero amount is given.", nameof(date));
            }

            // InvoiceId is stored unchecked, so any integer is accepted.
            InvoiceId = invoiceId;
            Date = date;
            // The Money value is stored exactly as passed.
            Amount = amount;
        }
    }

    /// <summary>
    /// Upon execution, update a <see cref="AO44Invoice"/>.
    /// </summary>
    public sealed class UpdateAO44InvoicePaymentCommand
        : UpdateInvoicePaymentCommandBase
    {
        /// <summary>
        /// The check number passed to the constructor.
        /// </summary>
        public string CheckNumber { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateAO44InvoicePaymentCommand"/> class.
        /// </summary>
        /// <param name="invoiceId">
        /// The identifier for the <see cref="IInvoice"/> this command will update;
        /// must be valid.
        /// </param>
        /// <param name="checkNumber">The check number for the invoice payment.</param>
        /// <param name="date">The date from the client payment.</param>
        /// <param name="amount">The client payment for the invoice.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="amount"/> is not valid.
        /// </exception>
        public UpdateAO44InvoicePaymentCommand(int invoiceId, string checkNumber, DateTime? date, Money amount)
            : base(invoiceId, date, amount)
        {
            // The check number may be null or empty; it is stored without validation and is later
            // copied onto a CheckPayment by WriteToInvoice.
            CheckNumber = checkNumber;
        }
    }

    /// <summary>
    /// Upon execution, update a <see cref="CJA24Voucher"/>.
    /// </summary>
    public sealed class UpdateCJA24VoucherPaymentCommand
        : UpdateInvoicePaymentCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCJA24VoucherPaymentCommand"/> class.
        /// </summary>
        /// <param name="invoiceId">
        /// The identifier for the <see cref="IInvoice"/> this command will update;
        /// must be valid.
        /// </param>
        /// <param name="date">The date from the client payment.</param>
        /// <param name="amount">The client payment for the invoice.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="amount"/> is not valid.
        /// </exception>
        public UpdateCJA24VoucherPaymentCommand(int invoiceId, DateTime? date, Money amount)
            : base(invoiceId, date, amount)
        {
        }
    }

    /// <summary>
    /// Upon execution, update a <see cref="SF1034Voucher"/>.
    /// </summary>
    public sealed class UpdateSF1034VoucherPaymentCommand
        : UpdateInvoicePaymentCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateSF1034VoucherPaymentCommand"/> class.
        /// </summary>
        /// <param name="invoiceId">
        /// The identifier for the <see cref="IInvoice"/> this command will update;
        /// must be valid.
        /// </param>
        /// <param name="date">The date from the client payment.</param>
        /// <param name="amount">The client payment for the invoice.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="amount"/> is not valid.
        /// </exception>
        public UpdateSF1034VoucherPaymentCommand(int invoiceId, DateTime? date, Money amount)
            : base(invoiceId, date, amount)
        {
        }
    }

    /// <summary>
    /// Upon execution, update a <see cref="PrivateInvoice"/>.
    /// </summary>
    public sealed class UpdatePrivateInvoicePaymentCommand
        : UpdateInvoicePaymentCommandBase
    {
        /// <summary>
        /// The check number passed to the constructor.
        /// </summary>
        public string CheckNumber { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatePrivateInvoicePaymentCommand"/> class.
        /// </summary>
        /// <param name="invoiceId">
        /// The identifier for the <see cref="IInvoice"/> this command will update;
        /// must be valid.
        /// </param>
        /// <param name="checkNumber">The check number for the invoice payment.</param>
        /// <param name="date">The date from the client payment.</param>
        /// <param name="amount">The client payment for the invoice.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="amount"/> is not valid.
        /// </exception>
        public UpdatePrivateInvoicePaymentCommand(int invoiceId, string checkNumber, DateTime? date, Money amount)
            : base(invoiceId, date, amount)
        {
            // Stored without validation, like the AO44 check number; WriteToInvoice copies it onto
            // a CheckPayment when the invoice uses one.
            CheckNumber = checkNumber;
        }
    }

    /// <summary>
    /// Holds WriteToInvoice, which copies payment fields from a payment command onto an invoice's
    /// payment object.
    /// </summary>
    public static class UpdateInvoicePaymentCommandExtensions
    {
        /// <summary>
        /// Returning TCommand rather than the interface lets a call chain keep the concrete command
        /// type without a cast.
        /// </summary>
        public static TCommand WriteToInvoice<TCommand>(this TCommand command, IInvoice invoice)
            where TCommand : class, IUpdateInvoicePaymentCommand
        {
            // Both arguments are checked before the payment object is read, so a null gives
            // ArgumentNullException rather than NullReferenceException.
            if (command is null) throw new ArgumentNullException(nameof(command));
            if (invoice is null) throw new ArgumentNullException(nameof(invoice));

            // The switch tests the runtime type of the payment object, and each case also tests
            // the command type in its when clause; the first case whose two tests both pass is the
            // one that runs.
            switch (invoice.PricingPayment.PaymentScheme.Payment)
            {
                // An AO44 command against a check payment writes all three fields, including the
                // check number.
                case CheckPayment checkPayment
                when command is UpdateAO44InvoicePaymentCommand ao44InvoiceCmd:
                {
                    checkPayment.CheckNumber.Value = ao44InvoiceCmd.CheckNumber;
                    checkPayment.Date.Value = ao44InvoiceCmd.Date;
                    checkPayment.Amount.Value = ao44InvoiceCmd.Amount;
                } break;

                // Example: a CJA24 or SF1034 command against a CheckPayment matches neither check
                // case, because these when clauses test only the AO44 and private command types.
                case CheckPayment checkPayment
                when command is UpdatePrivateInvoicePaymentCommand privateInvoiceCmd:
                {
                    checkPayment.CheckNumber.Value = privateInvoiceCmd.CheckNumber;
                    checkPayment.Date.Value = privateInvoiceCmd.Date;
                    checkPayment.Amount.Value = privateInvoiceCmd.Amount;
                } break;

                // Every command defined here derives from UpdateInvoicePaymentCommandBase, so for
                // them this when clause always holds; only the date and amount are written, with
                // no check number.
                case BasicPayment basicPayment
                when command is UpdateInvoicePaymentCommandBase basicInvoiceCmd:
                {
                    basicPayment.Date.Value = basicInvoiceCmd.Date;
                    basicPayment.Amount.Value = basicInvoiceCmd.Amount;
                } break;

                // Any other pairing, such as a payment object of another type or a command not
                // derived from the base class, throws NotImplementedException before any field has
                // been written.
                default:
                    throw new NotImplementedException();
            }

            // The same command instance is returned unchanged; only the invoice's payment values
            // were modified.
            return command;
        }
    }
}
