/*
 * Message entity of the cartable, built from one sender cover, a subject and a text, and an
 * optional parent message that lets messages form a reply tree. Attachments and recipient
 * references point back to it by xMessageId. Recipients are not stored on the message itself;
 * ToCovers derives them from the references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Cartable.Message
{
    [Table("tbl_crtbl_xMessage")]
    public class xMessage : xModel
    {
        #region Properties

        [Display(Name = "موضوع")]
        public string Subject { get; set; } = string.Empty;

        [Display(Name = "متن پیام")]
        public string Text { get; set; } = string.Empty;


        /// <summary>
        /// Null for a message that starts a thread. Otherwise it points to the message this one
        /// follows, and that message lists this one in xChildren.
        /// </summary>
        [Display(Name = "پیام قبلی")]
        [ForeignKey(nameof(xParent))]
        public Guid? xParentId { get; set; }


        [Display(Name = "ارسال کننده")]
        [ForeignKey(nameof(FromxCover))]
        [Column(Order = 101)]
        public Guid FromxCoverId { get; set; }



        #endregion
        #region Relational Properties

        [Display(Name = "پیام قبلی")]
        [InverseProperty(nameof(xChildren))]
        public virtual xMessage? xParent { get; set; }

        [Display(Name = "ارسال کننده")]
        [InverseProperty(nameof(xCover.SendedxMessageBox))]
        public virtual xCover? FromxCover { get; set; }

        [ForeignKey(nameof(xParentId))]
        public virtual IEnumerable<xMessage>? xChildren { get; set; }

        [ForeignKey("xMessageId")]
        public virtual IEnumerable<xMessageAttachment>? xMessageAttachments { get; set; }

        [ForeignKey("xMessageId")]
        public virtual IEnumerable<xMessageReference>? xMessageReferences { get; set; }

        /// <summary>
        /// Not a column. Each read projects every loaded reference to its cover, so a reference
        /// whose xCover is not loaded gives a null entry, and null references give an empty list.
        /// The Select is lazy and runs again on each enumeration.
        /// </summary>
        [NotMapped]
        public IEnumerable<xCover?> ToCovers
        {
            get
            {
                if (xMessageReferences != null)
                    return xMessageReferences.Select(reference => reference.xCover
                                   );

                return new List<xCover?>();
            }
        }

        #endregion
    }
}
