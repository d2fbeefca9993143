/*
 * Recipient row of a message that links one message to one receiving cover, with a reference type,
 * read state and a paraph text. Messages list these rows as xMessageReferences and covers list
 * them as ReceivedxMessageBox.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Cartable.Message
{
    [Table("tbl_crtbl_xMessageReference")]
    public class xMessageReference : xModel
    {
        #region Properties

        [ForeignKey(nameof(xMessage))]
        public Guid xMessageId { get; set; }

        /// <summary>
        /// Named ToxCoverId but bound to the xCover navigation by the attribute;
        /// xCover.ReceivedxMessageBox uses the same key name.
        /// </summary>
        [ForeignKey(nameof(xCover))]
        public Guid ToxCoverId { get; set; }

        public xMessageReferenceType Type { get; set; }

        public DateTime? ReadOn { get; set; }

        public bool IsRead { get; set; }
        public string Paraph { get; set; } = string.Empty;
        #endregion
        #region Relational Properties

        [InverseProperty(nameof(Message.xMessage.xMessageReferences))]
        public virtual xMessage? xMessage { get; set; }

        [InverseProperty(nameof(Cartable.xCover.ReceivedxMessageBox))]
        public virtual xCover? xCover { get; set; }

        #endregion
    }
}
