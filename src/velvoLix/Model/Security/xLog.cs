/*
 * Log entry entity for tbl_scrty_xLog, optionally linked to a login, a person and a website, with
 * Serilog level, event type, result, message, exception text and a hash.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Serilog.Events;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Portal;

namespace velvoLix.Model.Security
{
    [Table("tbl_scrty_xLog")]
    public class xLog : xModel
    {
        [ForeignKey("xLogin")]
        public Guid? xLoginId { get; set; }

        [ForeignKey("xPeople")]
        public Guid? xPeopleId { get; set; }

        [ForeignKey("xWebsite")]
        public Guid? xWebsiteId { get; set; }

        /// <summary>
        /// The website name is stored as text beside xWebsiteId, so it can still be read when the
        /// key is null.
        /// </summary>
        public string? xWebsiteName { get; set; }
        public string? AppName { get; set; }
        public string? SourceContext { get; set; }

        /// <summary>
        /// Capped at 450 characters, which keeps the Domain and ClientIP columns a bounded size.
        /// </summary>
        [MaxLength(450)]
        public string? Domain { get; set; }

        [MaxLength(450)]
        public string? ClientIP { get; set; }

        public xLogType EventType { get; set; }
        /// <summary>
        /// Level uses Serilog's LogEventLevel enum directly.
        /// </summary>
        public LogEventLevel Level { get; set; }
        public xResultType Result { get; set; }
        public string? Message { get; set; }
        public string? Exception { get; set; }
        public string? LogHash { get; set; }

        [InverseProperty("xLogs")]
        public virtual xLogin? xLogin { get; set; }

        [InverseProperty("xLogs")]
        public virtual xPeople? xPeople { get; set; }

        /// <summary>
        /// No InverseProperty: the ForeignKey on xWebsiteId binds this navigation, and xWebsite
        /// lists no logs.
        /// </summary>
        public virtual xWebsite? xWebsite { get; set; }
    }
}
