/*
 * Outgoing SMS record holding the recipient, text, sender and template, plus send state (IsSend,
 * Status, SentDate, NumberOfTry), delivery state and cost.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Common
{
    [Display(Name = "پیامک")]
    [Table("tbl_cmn_SMS")]
    public class xSMS : xModel
    {
        #region Properties
        public string To { get; set; } = string.Empty;

        public string Text { get; set; } = string.Empty;

        public LookupType LookupType { get; set; } = LookupType.Other;

        public string Sender { get; set; } = string.Empty;

        public SMSType Type { get; set; }

        public string? Template { get; set; }

        public bool IsSend { get; set; }

        public int Status { get; set; }

        public string StatusDescription { get; set; } = string.Empty;

        public DateTime SentDate { get; set; }

        /// <summary>
        /// Defaults to the UTC time at which the object is built.
        /// </summary>
        public DateTime TimeToSend { get; set; } = DateTime.UtcNow;

        public int NumberOfTry { get; set; }

        public bool Delivered { get; set; }

        public string MessageId { get; set; } = string.Empty;

        /// <summary>
        /// Declared nullable but starts as an empty string, so null appears only when it is set to
        /// null or loaded as null.
        /// </summary>
        public string? DeliveryState { get; set; } = string.Empty;

        public string? DeliveryStateDescription { get; set; } = string.Empty;

        public int Cost { get; set; }
        #endregion
    }
}
