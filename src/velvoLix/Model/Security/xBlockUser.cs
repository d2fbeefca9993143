/*
 * Entity for tbl_scrty_xBlockUser recording a person's block: who blocked and who unblocked them,
 * the block window, and the unblock state.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Model.Security
{
    [Table("tbl_scrty_xBlockUser")]
    public class xBlockUser : xModel
    {
        [ForeignKey("xPeople")]
        public Guid xPeopleId { get; set; }

        /// <summary>
        /// Three keys point at xPeople, so each navigation names its own inverse collection to keep
        /// the relations apart.
        /// </summary>
        [ForeignKey("BlockedBy")]
        public Guid? BlockedById { get; set; }

        [ForeignKey("UnblockedBy")]
        public Guid? UnblockedById { get; set; }

        /// <summary>
        /// BlockOn and BlockUntil bound the block; IsUnBlocked and UnblockedOn record an early end.
        /// </summary>
        public DateTime BlockOn { get; set; }
        public DateTime BlockUntil { get; set; }
        public bool IsUnBlocked { get; set; }
        public DateTime? UnblockedOn { get; set; }
        public string blockType { get; set; } = string.Empty;

        [InverseProperty("xBlockUsers")]
        public virtual xPeople xPeople { get; set; }

        [InverseProperty("xBlockedUsers")]
        public virtual xPeople? BlockedBy { get; set; }

        [InverseProperty("xUnBlockedUsers")]
        public virtual xPeople? UnblockedBy { get; set; }
    }
}
