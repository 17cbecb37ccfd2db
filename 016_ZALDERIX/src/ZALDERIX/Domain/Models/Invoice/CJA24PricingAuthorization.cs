/*
 * Groups an apportionment authorization with an optional delivery kind and can copy both from
 * another instance.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class CJA24PricingAuthorization : ReactiveDomainModel
    {
        public CJA24ApportionmentAuthorization ApportionmentAuthorization { get; }

        public IValueObservable<CJA24DeliveryKind?> DeliveryKind { get; }

        /// <summary>
        /// By default a new apportionment authorization is created and the delivery kind starts as
        /// null.
        /// </summary>
        public CJA24PricingAuthorization() :
            this(new CJA24ApportionmentAuthorization(), null)
        {
        }

        public CJA24PricingAuthorization(CJA24ApportionmentAuthorization apportionmentAuthorization,
            CJA24DeliveryKind? deliveryKind)
        {
            ApportionmentAuthorization = apportionmentAuthorization ??
                                         throw new ArgumentNullException(nameof(apportionmentAuthorization));
            DeliveryKind = ObservableProperty(deliveryKind);
        }

        /// <summary>
        /// Delegates to the nested authorization's own CopyFrom and assigns the delivery kind
        /// through its existing observable, so both object references stay the same.
        /// </summary>
        public void CopyFrom(CJA24PricingAuthorization other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            ApportionmentAuthorization.CopyFrom(other.ApportionmentAuthorization);
            DeliveryKind.Value = other.DeliveryKind.Value;
        }
    }
}
