/*
 * Notification addressed to a single cover, with optional text and link, a priority, a type, and
 * send and expiry times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Cartable.Message
{
    [Table("tbl_crtbl_xNotification")]
    public class xNotification : xModel
    {
        #region Properties
        [ForeignKey(nameof(xCover))]
        public Guid xCoverId { get; set; }

        public string? Text { get; set; }
        public string? Link { get; set; }

        public xNotificationPriority Priority { get; set; }
        public xNotificationType Type { get; set; }

        /// <summary>
        /// Both times are non-nullable, so an instance whose times are never set holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime ExpireOn { get; set; }
        public DateTime SendOn { get; set; }
        #endregion

        #region Relational Properties

        [InverseProperty(nameof(Cartable.xCover.xNotifications))]
        public virtual xCover? xCover { get; set; }
        #endregion
    }
}
