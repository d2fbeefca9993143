using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class _00129Start : Migration
    {
        /// <summary>
        /// Reverses the first migration by dropping every table it created, so all rows in them are
        /// lost and nothing is copied elsewhere. Tables drop children first, so each one goes only
        /// after every table with a foreign key to it is gone. SQL Server refuses to drop a table
        /// that a foreign key still references, and the migration stops at that step.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This first run, down to the login table, holds tables that no other table
            // references, so their order among themselves does not matter.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xDataTracking");

            migrationBuilder.DropTable(
                name: "tbl_cmn_xLog");

            migrationBuilder.DropTable(
                name: "tbl_cmn_xVariable");

            migrationBuilder.DropTable(
                name: "tbl_crtbl_xMessageAttachment");

            migrationBuilder.DropTable(
                name: "tbl_crtbl_xMessageReference");

            migrationBuilder.DropTable(
                name: "tbl_crtbl_xNotification");

            migrationBuilder.DropTable(
                name: "tbl_crtble_xMessagePermission");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFaqItem");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFaqPermissions");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xInGroup");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xDashboardPermission");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFieldInFieldTab");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowStepDataHistory");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowStepFile");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowVariableHistory");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFormEntry");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xListItem");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xMenuItem");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xModuleFile");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xModuleInWebsite");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotationParam");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotationTabPermission");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xPagePermission");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xProcessPermission");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xReportAction");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xReportColumn");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xReportPermission");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xPartialView");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewFile");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewList");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewModel");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewPagePermission");

            migrationBuilder.DropTable(
                name: "tbl_scrty_xLogin");

            // From here on, each table was referenced by tables already dropped above. Moving one
            // of these drops higher, or adding a new referencing table below it, breaks the
            // rollback.
            migrationBuilder.DropTable(
                name: "tbl_crtbl_xMessage");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFaq");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xDashboard");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowStep");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowVariable");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xList");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xMenu");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xField");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotationTab");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xPage");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xReport");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xWebsiteFolder");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewPage");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xGroup");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlow");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFieldTab");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotation");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xMasterPage");

            migrationBuilder.DropTable(
                name: "tbl_crtbl_xCover");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xProcessVersion");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xWebsite");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrgPost");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xPeople");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xForm");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xProcess");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrgCategory");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrgUnit");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xModule");

            // This table drops last because, in this order, every table that depends on it has
            // already been removed. A new table that references it must be dropped somewhere above
            // this line.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrg");
        }
    }
}
