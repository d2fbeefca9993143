using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Portal;

namespace velvoLix.Model.Module.Form
{
    /// <summary>
    /// Lets a website serve the files of one file field. Its table keeps its own dates and
    /// active flag, not the xModel columns.
    /// </summary>
    [Table("tbl_prtl_xWebsiteFieldFilePermit")]
    public class xWebsiteFieldFilePermit
    {
        [Key]
        public Guid Id { get; set; } = Guid.NewGuid();

        [ForeignKey("xWebsite")]
        public Guid? xWebsiteId { get; set; }

        [ForeignKey("xField")]
        public Guid? xFieldId { get; set; }

        public DateTime AddDate { get; set; }
        public DateTime? EditDate { get; set; }
        public DateTime? DeleteDate { get; set; }
        public bool IsActive { get; set; }

        public virtual xWebsite? xWebsite { get; set; }

        [InverseProperty("xWebsiteFieldFilePermits")]
        public virtual xField? xField { get; set; }
    }
}
