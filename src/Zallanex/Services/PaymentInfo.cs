/*
 * Immutable record of one store payment, marked for AMF and .NET serialization, with value
 * equality over its product id, order id, receipt, platform and signature.
 */
using TalriTec.FancyAmf;
using System;

namespace Zallanex.Services
{
    [Serializable]
    [AmfObject]
    public class PaymentInfo
    {
        private PaymentInfo()
        {

        }

        public PaymentInfo(string productId, string orderId, string receipt, string platform, string signature = "")
            : this()
        {
            ProductId = productId;
            OrderId = orderId;
            Receipt = receipt;
            Platform = platform;
            Signature = signature;
        }

        public string ProductId { get; private set; }

        public string OrderId { get; private set; }

        public string Receipt { get; private set; }

        public string Signature { get; private set; }

        public string Platform { get; private set; }

        public override bool Equals(object obj)
        {
            // Requires an exact type match, so an instance of a derived type never equals a
            // PaymentInfo.
            if (obj == null || obj.GetType() != typeof(PaymentInfo))
            {
                return false;
            }
            
            var other = (PaymentInfo)obj;
            return ProductId == other.ProductId && OrderId == other.OrderId
                && Receipt == other.Receipt && Platform == other.Platform
                && Signature == other.Signature;
        }

        public override int GetHashCode()
        {
            // Sums the five field hashes, so two equal instances always hash alike.
            return ProductId.GetHashCode() + OrderId.GetHashCode() + Receipt.GetHashCode()
                + Platform.GetHashCode() + Signature.GetHashCode();
        }

        public static bool operator ==(PaymentInfo lhs, PaymentInfo rhs)
        {
            // Null on the left equals only null; otherwise Equals handles a null right side by
            // returning false.
            if (ReferenceEquals(lhs, null))
            {
                return ReferenceEquals(rhs, null);
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(PaymentInfo lhs, PaymentInfo rhs)
        {
            return !(lhs == rhs);
        }
    }
}
