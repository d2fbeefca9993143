/*
 * Plain data shapes for payment replies: PaymentResponse carries an authority, status and payment
 * URL, while PaymentVerificationResponse carries a status and reference id plus ExtraDetail, which
 * nests a Transaction holding a hashed and a masked card number.
 */
using System.Text.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using velvoLix.Basic;
using velvoLix.Model.Portal;
using velvoLix.Service.Portal;
using velvoLix.Model.Security;

namespace ZarinPal
{
    public class PaymentResponse
    {
        public string Authority { get; set; }
        public int Status { get; set; }
        public string PaymentURL { get; set; }
    }

    public class ExtraDetail
    {

        /// <summary>
        /// Public fields rather than properties, unlike the two response classes.
        /// </summary>
        public Transaction Transaction;


    }


    public class Transaction
    {
        public string CardPanHash;
        public string CardPanMask;
    }

    /// <summary>
    /// Reply of PaymentVerificationWithExtra: Status 100 verified now, 101 verified before.
    /// </summary>
    public class PaymentVerificationResponse
    {
        public int Status { get; set; }
        public long RefID { get; set; }
        public ExtraDetail ExtraDetail { get; set; }
    }


}
