/*
 * Maps every entity of the program onto one EF Core model and gives a way to run raw SELECT text
 * against it. OnModelCreating first registers each entity type by convention, then overrides the
 * relations that must not cascade on delete, then declares the indexes used by flow and log
 * lookups. SelectSql hands its work to an MSSqlEngine built over this same context, so raw reads
 * share the context's connection, current transaction and interceptors with tracked queries.
 */
using Microsoft.EntityFrameworkCore;
using Serilog.Events;
using xBasic.Common;
using velvoLix.Model.Cartable;
using velvoLix.Model.Cartable.Message;
using velvoLix.Model.Common;
using velvoLix.Model.Finance;
using velvoLix.Model.Infrastructure.Faq;
using velvoLix.Model.Infrastructure.Ftp;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Menu;
using velvoLix.Model.Module.Process;
using velvoLix.Model.Portal;
using velvoLix.Model.Security;

namespace velvoLix.Basic
{
    /// <summary>
    /// The program's database. The provider (SQL Server, or SQLite as the stand-in) is chosen by
    /// whoever builds the options, so the model itself names no provider.
    /// </summary>
    public class xContext : DbContext
    {
        /// <summary>
        /// Takes its options from the caller, which fixes the provider and the connection; nothing
        /// in this class opens a connection itself.
        /// </summary>
        public xContext(DbContextOptions<xContext> options) : base(options)
        {
        }

        /// <summary>
        /// Only xInGroup is exposed as a property. Every other entity is only registered by type in
        /// OnModelCreating, so reaching it needs Set&lt;T&gt;() rather than a named set.
        /// </summary>
        public DbSet<xInGroup> xInGroups { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Entity(type) adds each type to the model with convention mapping. A type left out of
            // this list gets no table unless another registered entity navigates to it, and the
            // order within the list does not matter.
            foreach (var type in new[]
            {
                typeof(xCover), typeof(xMessage), typeof(xMessageAttachment), typeof(xMessagePermission), typeof(xMessageReference), typeof(xNotification),
                typeof(xIndicator), typeof(xIndicatorDetail), typeof(xPivotTable), typeof(xPivotTableShare), typeof(xPrintFormat), typeof(xPrintFormat_html), typeof(xSMS), typeof(xSSOConfig), typeof(xValues),
                typeof(xAccount), typeof(xFinanceSetting), typeof(xGateway), typeof(xInvoice), typeof(xInvoiceGateway), typeof(xInvoiceItem), typeof(xProduct), typeof(xProductCategory), typeof(xWallet), typeof(xWalletPermission), typeof(xWalletTransaction),
                typeof(xFaq), typeof(xFaqItem), typeof(xFaqPermission), typeof(xFtpFile), typeof(xFtpFolder), typeof(xFtpPermissions),
                typeof(xGroup), typeof(xInGroup), typeof(xOrg), typeof(xOrgCategory), typeof(xOrgUnit), typeof(xOrgPost), typeof(xPeople),
                typeof(xModule), typeof(xModuleFile), typeof(xModuleInWebsite), typeof(xModuleVariable), typeof(xPage), typeof(xPagePermission), typeof(xVariable), typeof(xFlowStepFile),
                typeof(xReport), typeof(xReportAction), typeof(xReportColumn), typeof(xReportPermission), typeof(xDashboard), typeof(xDashboardPermission), typeof(xModulePrintFormat),
                typeof(xFlow), typeof(xFlowStep), typeof(xFlowStepDataHistory), typeof(xFlowVariable), typeof(xFlowVariableHistory), typeof(xFormEntry),
                typeof(xField), typeof(xFieldInFieldTab), typeof(xFieldTab), typeof(xForm), typeof(xImport), typeof(xList), typeof(xListItem), typeof(xRelations), typeof(xWebsiteFieldFilePermit),
                typeof(xMenu), typeof(xMenuItem), typeof(xMenuInWebsite),
                typeof(xProcess), typeof(xProcessVersion), typeof(xProcessPermission), typeof(xNotation), typeof(xNotationParam), typeof(xNotationTab), typeof(xNotationTabPermission),
                typeof(xWebsite), typeof(xWebsiteAuth), typeof(xMasterPage), typeof(xViewPage), typeof(xViewPagePermission), typeof(xViewModel), typeof(xViewList),
                typeof(xLogin), typeof(xLog), typeof(xBlockUser),
            })
                modelBuilder.Entity(type);

            // SQL Server refuses a second cascade path to the same table, so these relations do
            // not cascade.
            modelBuilder.Entity<xMessage>().HasOne(a => a.FromxCover).WithMany(a => a.SendedxMessageBox).OnDelete(DeleteBehavior.NoAction);
            // With NoAction, the database refuses to delete a message that still has children; the
            // children must be removed or re-parented first, since the server will not remove
            // them.
            modelBuilder.Entity<xMessage>().HasOne(a => a.xParent).WithMany(a => a.xChildren).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xMessagePermission>().HasOne(a => a.FromxGroup).WithMany(a => a.ToxMessagePermissions).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xMessagePermission>().HasOne(a => a.ToxGroup).WithMany(a => a.FromxMessagePermissions).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xOrgPost>().HasOne(a => a.xOrgCategory).WithMany(a => a.xOrgPosts).OnDelete(DeleteBehavior.NoAction);
            // The same rule holds for the unit tree: a unit with child units cannot be deleted
            // until its children are gone.
            modelBuilder.Entity<xOrgUnit>().HasOne(a => a.xParent).WithMany(a => a.xChildren).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xVariable>().HasOne(a => a.xOrgUnit).WithMany(a => a.xVariables).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xReport>().HasOne(a => a.xForm).WithMany(a => a.xReports).OnDelete(DeleteBehavior.NoAction);
            // A process version that still has flows cannot be deleted; its flows must be dealt
            // with first.
            modelBuilder.Entity<xFlow>().HasOne(a => a.xProcessVersion).WithMany(a => a.xFlows).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xFlowStep>().HasOne(a => a.xCover).WithMany(a => a.xFlowSteps).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xFlowVariableHistory>().HasOne(a => a.xFlowVariable).WithMany(a => a.xFlowVariableHistories).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xProcess>().HasOne(a => a.xModule).WithMany(a => a.xProcesses).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xProcess>().HasOne(a => a.xPage).WithMany(a => a.xProcesses).OnDelete(DeleteBehavior.NoAction);
            modelBuilder.Entity<xPivotTableShare>().HasOne(a => a.xCover).WithMany(a => a.xPivotTableShares).OnDelete(DeleteBehavior.NoAction);

            // The indexes the migrations made (AddIndexOnFlowStepAndFlow, AddIndexForLog). An index
            // key cannot be nvarchar(max), so the tracking code is capped at 450 characters.
            modelBuilder.Entity<xFlow>().Property(a => a.TrackingCode).HasMaxLength(450);
            // Unique, so a second flow with a tracking code that already exists fails on insert or
            // update with a key violation.
            modelBuilder.Entity<xFlow>().HasIndex(a => a.TrackingCode).IsUnique();
            modelBuilder.Entity<xFlow>().HasIndex(a => a.EntryId);
            modelBuilder.Entity<xFlow>().HasIndex(a => a.IsDone);
            modelBuilder.Entity<xFlow>().HasIndex(a => a.State);
            modelBuilder.Entity<xFlowStep>().HasIndex(a => a.ParaphType);
            modelBuilder.Entity<xFlowStep>().HasIndex(a => a.State);
            // A composite index serves queries that filter on its leading column: (ClientIP,
            // CreatedOn) fits a time range for one IP, while the CreatedOn index alone fits a time
            // range across all clients.
            modelBuilder.Entity<xLog>().HasIndex(a => new { a.ClientIP, a.CreatedOn });
            modelBuilder.Entity<xLog>().HasIndex(a => a.CreatedOn);
            // With CreatedOn leading, this index and the next help a date range further narrowed
            // by event type, or by level and result.
            modelBuilder.Entity<xLog>().HasIndex(a => new { a.CreatedOn, a.EventType });
            modelBuilder.Entity<xLog>().HasIndex(a => new { a.CreatedOn, a.Level, a.Result });
            // Domain and xPeopleId lead here, so these two fit one domain's or one person's log
            // within a time range.
            modelBuilder.Entity<xLog>().HasIndex(a => new { a.Domain, a.CreatedOn });
            modelBuilder.Entity<xLog>().HasIndex(a => new { a.xPeopleId, a.CreatedOn });
        }

        /// <summary>
        /// Runs a query written by the program and returns its rows as a DataTable in Data. Each
        /// parameter is passed as @Key. The command joins the current transaction and goes through
        /// the context's interceptors.
        /// </summary>
        public xResult SelectSql(string sql, Dictionary<string, string> parameters, LogEventLevel eventLevel = LogEventLevel.Verbose) =>
            new velvoLix.Database.MSSqlEngine(this).SelectSql(sql, parameters, eventLevel);
    }
}
