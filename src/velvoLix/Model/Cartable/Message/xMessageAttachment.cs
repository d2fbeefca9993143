/*
 * File attachment of a message: it takes the file fields from xFile and adds a required message
 * key, matched with xMessage.xMessageAttachments.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Cartable.Message
{
    [Table("tbl_crtbl_xMessageAttachment")]
    public class xMessageAttachment : xFile
    {
        #region Properties

        [ForeignKey(nameof(xMessage))]
        public Guid xMessageId { get; set; }
        #endregion
        #region Relational Properties

        [InverseProperty(nameof(Message.xMessage.xMessageAttachments))]
        public virtual xMessage? xMessage { get; set; }

        #endregion
    }
}
