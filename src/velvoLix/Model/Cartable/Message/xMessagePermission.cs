/*
 * Messaging rule between two groups, made of a source and a target group, a permission type, an
 * allow or deny flag, an active flag and an Order number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Group;

namespace velvoLix.Model.Cartable.Message
{
    [Table("tbl_crtble_xMessagePermission")]
    public class xMessagePermission : xModel
    {
        #region Properties

        [ForeignKey(nameof(FromxGroup))]
        public Guid FromxGroupId { get; set; }

        [ForeignKey(nameof(ToxGroup))]
        public Guid ToxGroupId { get; set; }


        public int Order { get; set; }

        public xMessagePermissionType Type { get; set; }

        /// <summary>
        /// IsAllowed and IsEnable are separate flags, so an active rule can deny and an allowing
        /// rule can be switched off.
        /// </summary>
        public bool IsAllowed { get; set; }

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }


        #endregion

        #region Relational Properties
        [InverseProperty(nameof(xGroup.ToxMessagePermissions))]
        public virtual xGroup? FromxGroup { get; set; }

        [InverseProperty(nameof(xGroup.FromxMessagePermissions))]
        public virtual xGroup? ToxGroup { get; set; }
        #endregion
    }
}
