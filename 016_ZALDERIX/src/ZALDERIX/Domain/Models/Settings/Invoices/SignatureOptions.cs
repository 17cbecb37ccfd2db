/*
 * Holds the signature text and which date to print beside it, both as observable values; the
 * signature passes through Coercers.TrimString.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>The signature printed on an invoice and the date beside it.</summary>
    public sealed class SignatureOptions : ReactiveDomainModel
    {
        public IValueObservable<SignatureDateKind> SignatureDateKind { get; }

        public IValueObservable<string> Signature { get; }

        /// <summary>
        /// By default no date is chosen (SignatureDateKind.None) and the signature is empty.
        /// </summary>
        public SignatureOptions()
            : this(Invoices.SignatureDateKind.None, string.Empty) { }

        public SignatureOptions(SignatureDateKind signatureDateKind, string signature)
        {
            SignatureDateKind = ObservableProperty(signatureDateKind);
            Signature = ObservableProperty(signature, Coercers.TrimString);
        }
    }
}
