/*
 * Moves the SQL Server schema behind xContext forward one step and back. Up adds new columns,
 * changes which columns accept NULL, widens the xPeople name and contact columns, creates four
 * tables with their keys and indexes, and finally links xLogin to the new xSSOConfig table. Down
 * undoes the same changes, dropping the link before the table it points at and the index before
 * its column. EF Core runs Up when the database is updated past the id in the Migration attribute
 * and records that id in its history table; Down runs when updating back to an earlier migration.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20261214175935_MatchModel-20261214")]
    public partial class MatchModel20261214 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing logins simply get NULL and no default is needed; the foreign
            // key to xSSOConfig is added only at the end, once that table exists.
            migrationBuilder.AddColumn<Guid>(
                name: "xSSOConfigId",
                table: "tbl_scrty_xLogin",
                type: "uniqueidentifier",
                nullable: true);

            // A nullable text column; log rows written before it keep NULL for Message.
            migrationBuilder.AddColumn<string>(
                name: "Message",
                table: "tbl_scrty_xLog",
                type: "nvarchar(max)",
                nullable: true);

            // Required with a default, so every existing website auth row is set to false when the
            // column is added.
            migrationBuilder.AddColumn<bool>(
                name: "IsEnable",
                table: "tbl_prtl_xWebsiteAuth",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Only nullability changes: Icon, formerly required, now accepts NULL. Loosening a
            // constraint keeps every stored value as it is.
            migrationBuilder.AlterColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xReportAction",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Module file Data may now be NULL; the stored bytes are not touched.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "tbl_mdl_xModuleFile",
                type: "varbinary(max)",
                nullable: true,
                oldClrType: typeof(byte[]),
                oldType: "varbinary(max)");

            // The same loosening for menu item icons: rows may now leave Icon NULL.
            migrationBuilder.AlterColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xMenuItem",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // A nullable column made required with a default: EF's SQL Server migrations first set
            // existing NULLs to the default, here empty text, and then alter the column, so the
            // ALTER does not fail on old rows. Every later change of this shape works the same
            // way.
            migrationBuilder.AlterColumn<string>(
                name: "Value",
                table: "tbl_mdl_xListItem",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Lists saved with no configuration end up holding empty text instead of NULL.
            migrationBuilder.AlterColumn<string>(
                name: "Configuration",
                table: "tbl_mdl_xList",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // The next five changes make text columns of xForm required; a form with any of them
            // NULL holds empty text there afterwards.
            migrationBuilder.AlterColumn<string>(
                name: "UniqueFormula",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Reads of JSCode never return NULL after this step.
            migrationBuilder.AlterColumn<string>(
                name: "JSCode",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Icon on xForm moves the opposite way to xMenuItem and xReportAction above: from
            // optional to required.
            migrationBuilder.AlterColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // CustomJSCode follows JSCode: required, with NULLs turned into empty text.
            migrationBuilder.AlterColumn<string>(
                name: "CustomJSCode",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // A new required column; giving it a default lets it be added to a table that already
            // has rows, each of which gets empty text.
            migrationBuilder.AddColumn<string>(
                name: "ReturnLink",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // Existing forms get 0 for ReturnLinkType.
            migrationBuilder.AddColumn<int>(
                name: "ReturnLinkType",
                table: "tbl_mdl_xForm",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Step file Data may now be NULL, like the module file data above.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "tbl_mdl_xFlowStepFile",
                type: "varbinary(max)",
                nullable: true,
                oldClrType: typeof(byte[]),
                oldType: "varbinary(max)");

            // History rows that already exist get an empty Header.
            migrationBuilder.AddColumn<string>(
                name: "Header",
                table: "tbl_mdl_xFlowStepDataHistory",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // The three paraph columns of xFlowStep become required; steps with NULL there get
            // empty text.
            migrationBuilder.AlterColumn<string>(
                name: "ParaphTitle",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "ParaphIcon",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "ParaphColor",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // StateCode is new on xFlow; flows that already exist get empty text.
            migrationBuilder.AddColumn<string>(
                name: "StateCode",
                table: "tbl_mdl_xFlow",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // StateTitle is added beside StateCode with the same default.
            migrationBuilder.AddColumn<string>(
                name: "StateTitle",
                table: "tbl_mdl_xFlow",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // The six xField text columns from here to Configuration become required in the same
            // way; a field whose Relation was NULL holds empty text afterwards.
            migrationBuilder.AlterColumn<string>(
                name: "ValidFeedback",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Relation",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "InValidFeedback",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "DefaultValue",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Configuration of xField, like that of xList above, now always holds text.
            migrationBuilder.AlterColumn<string>(
                name: "Configuration",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Username widens from 20 characters to nvarchar(max) and stays nullable; widening
            // keeps every value. Down narrows it back to 20, which SQL Server refuses if any
            // stored name has grown longer.
            migrationBuilder.AlterColumn<string>(
                name: "Username",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Password, formerly required, now accepts NULL, so a person row can exist without
            // one.
            migrationBuilder.AlterColumn<string>(
                name: "Password",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Mobile widens from 11 characters but stays required; no default is needed because no
            // row can hold NULL.
            migrationBuilder.AlterColumn<string>(
                name: "Mobile",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(11)",
                oldMaxLength: 11);

            // LastName widens from 50 characters; FirstName below gets the same change.
            migrationBuilder.AlterColumn<string>(
                name: "LastName",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            migrationBuilder.AlterColumn<string>(
                name: "FirstName",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // Email becomes required; people with no email get empty text.
            migrationBuilder.AlterColumn<string>(
                name: "Email",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Nullable, so existing people get NULL for ADUsername.
            migrationBuilder.AddColumn<string>(
                name: "ADUsername",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: true);

            // ColorTheme and DarkLightMode below are nullable, so people keep NULL until a value
            // is stored.
            migrationBuilder.AddColumn<string>(
                name: "ColorTheme",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DarkLightMode",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: true);

            // Every existing person gets false for IsAdmin.
            migrationBuilder.AddColumn<bool>(
                name: "IsAdmin",
                table: "tbl_ifstr_xPeople",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // PasswordSalt is nullable; people stored before it have none.
            migrationBuilder.AddColumn<string>(
                name: "PasswordSalt",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: true);

            // Code becomes required in xOrgUnit and, below, in xOrgPost, xOrgCategory and xOrg,
            // with empty text replacing NULL.
            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrgUnit",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrgPost",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrgCategory",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // NationalId of xOrg becomes required in the same way.
            migrationBuilder.AlterColumn<string>(
                name: "NationalId",
                table: "tbl_ifstr_xOrg",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrg",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // TaxCode, formerly required, now accepts NULL.
            migrationBuilder.AlterColumn<string>(
                name: "TaxCode",
                table: "tbl_fince_xProduct",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Notification Text may now be NULL.
            migrationBuilder.AlterColumn<string>(
                name: "Text",
                table: "tbl_crtbl_xNotification",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Link is nullable, so existing notifications keep NULL there.
            migrationBuilder.AddColumn<string>(
                name: "Link",
                table: "tbl_crtbl_xNotification",
                type: "nvarchar(max)",
                nullable: true);

            // Priority is required; existing notifications are given 0.
            migrationBuilder.AddColumn<int>(
                name: "Priority",
                table: "tbl_crtbl_xNotification",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Attachment Data may now be NULL.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "tbl_crtbl_xMessageAttachment",
                type: "varbinary(max)",
                nullable: true,
                oldClrType: typeof(byte[]),
                oldType: "varbinary(max)");

            // A new table, so its required columns need no defaults; only UpdatedOn, RemovedOn,
            // xModelId and the Model columns may hold NULL.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xPrintFormatHtml",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    pageSize = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    pageMargin = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Data = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Header = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Footer = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    xModelId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ModelColumns = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ModelCondition = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ModelConditionValue = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // No default is declared for Id, so each insert must supply it.
                    table.PrimaryKey("PK_tbl_cmn_xPrintFormatHtml", x => x.Id);
                    // Cascade: deleting a module deletes its HTML print formats with it.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xPrintFormatHtml_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the database takes no action: a report still
                    // referenced through xModelId cannot be deleted. xModelId is nullable, so a
                    // format need not point at a report.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xPrintFormatHtml_tbl_mdl_xReport_xModelId",
                        column: x => x.xModelId,
                        principalTable: "tbl_mdl_xReport",
                        principalColumn: "Id");
                });

            // The table xLogin rows will refer to; FromDate and ToDate are required, while the
            // time window and the website are optional.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xSSOConfig",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ReturnUrl = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IP = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Domain = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AppType = table.Column<int>(type: "int", nullable: false),
                    FromTime = table.Column<TimeSpan>(type: "time", nullable: true),
                    ToTime = table.Column<TimeSpan>(type: "time", nullable: true),
                    FromDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ToDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on Id, which inserts must supply.
                    table.PrimaryKey("PK_tbl_cmn_xSSOConfig", x => x.Id);
                    // An optional link to a website without cascade; a website still referenced
                    // here cannot be deleted.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xSSOConfig_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id");
                });

            // Per-person settings on a wallet; both links are required.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xWalletPermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWalletId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Amount = table.Column<double>(type: "float", nullable: false),
                    Cycle = table.Column<int>(type: "int", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    FromDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ToDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on Id, again with no default.
                    table.PrimaryKey("PK_tbl_fince_xWalletPermission", x => x.Id);
                    // Cascade: deleting a wallet removes its permission rows.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xWalletPermission_tbl_fince_xWallet_xWalletId",
                        column: x => x.xWalletId,
                        principalTable: "tbl_fince_xWallet",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade: deleting a person also removes that person's wallet permissions.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xWalletPermission_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The four Guid columns carry no foreign keys, so the database does not check that the
            // forms and fields they hold exist.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xRelations",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FromxForm = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FromxField = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ToxForm = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ToxField = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Only the primary key constrains this table.
                    table.PrimaryKey("PK_tbl_mdl_xRelations", x => x.Id);
                });

            // Each foreign-key column gets an index, so lookups by the principal and the checks
            // made when a principal row is deleted do not scan the whole dependent table.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLogin_xSSOConfigId",
                table: "tbl_scrty_xLogin",
                column: "xSSOConfigId");

            // The print format table gets one index per link, to reports here and to modules next.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xPrintFormatHtml_xModelId",
                table: "tbl_cmn_xPrintFormatHtml",
                column: "xModelId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xPrintFormatHtml_xModuleId",
                table: "tbl_cmn_xPrintFormatHtml",
                column: "xModuleId");

            // Index for the website link of xSSOConfig.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xSSOConfig_xWebsiteId",
                table: "tbl_cmn_xSSOConfig",
                column: "xWebsiteId");

            // Two indexes, one for each required link of wallet permissions.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xWalletPermission_xPeopleId",
                table: "tbl_fince_xWalletPermission",
                column: "xPeopleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xWalletPermission_xWalletId",
                table: "tbl_fince_xWalletPermission",
                column: "xWalletId");

            // Comes last because the constraint needs tbl_cmn_xSSOConfig to exist. No action on
            // delete: an SSO config that logins still refer to cannot be deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_scrty_xLogin_tbl_cmn_xSSOConfig_xSSOConfigId",
                table: "tbl_scrty_xLogin",
                column: "xSSOConfigId",
                principalTable: "tbl_cmn_xSSOConfig",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first: SQL Server refuses to drop tbl_cmn_xSSOConfig while a foreign key
            // from xLogin still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_scrty_xLogin_tbl_cmn_xSSOConfig_xSSOConfigId",
                table: "tbl_scrty_xLogin");

            // Dropping a table removes its rows together with its own keys and indexes.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xPrintFormatHtml");

            // Can be dropped only now that the xLogin foreign key is gone.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xSSOConfig");

            // Dropping the wallet permission table removes its two cascading links along with it.
            migrationBuilder.DropTable(
                name: "tbl_fince_xWalletPermission");

            // Nothing references xRelations, so its place among these drops does not matter.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xRelations");

            // The index must go before its column, since SQL Server cannot drop a column an index
            // still uses.
            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLogin_xSSOConfigId",
                table: "tbl_scrty_xLogin");

            // Logins lose their link to SSO config here.
            migrationBuilder.DropColumn(
                name: "xSSOConfigId",
                table: "tbl_scrty_xLogin");

            // Dropping a column discards every value written to it since Up; the same holds for
            // each column dropped below.
            migrationBuilder.DropColumn(
                name: "Message",
                table: "tbl_scrty_xLog");

            // Re-running Up afterwards would start every row at false again.
            migrationBuilder.DropColumn(
                name: "IsEnable",
                table: "tbl_prtl_xWebsiteAuth");

            migrationBuilder.DropColumn(
                name: "ReturnLink",
                table: "tbl_mdl_xForm");

            // ReturnLinkType values are lost with the column.
            migrationBuilder.DropColumn(
                name: "ReturnLinkType",
                table: "tbl_mdl_xForm");

            migrationBuilder.DropColumn(
                name: "Header",
                table: "tbl_mdl_xFlowStepDataHistory");

            migrationBuilder.DropColumn(
                name: "StateCode",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropColumn(
                name: "StateTitle",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropColumn(
                name: "ADUsername",
                table: "tbl_ifstr_xPeople");

            migrationBuilder.DropColumn(
                name: "ColorTheme",
                table: "tbl_ifstr_xPeople");

            migrationBuilder.DropColumn(
                name: "DarkLightMode",
                table: "tbl_ifstr_xPeople");

            // IsAdmin values set since Up are lost with the column.
            migrationBuilder.DropColumn(
                name: "IsAdmin",
                table: "tbl_ifstr_xPeople");

            migrationBuilder.DropColumn(
                name: "PasswordSalt",
                table: "tbl_ifstr_xPeople");

            migrationBuilder.DropColumn(
                name: "Link",
                table: "tbl_crtbl_xNotification");

            migrationBuilder.DropColumn(
                name: "Priority",
                table: "tbl_crtbl_xNotification");

            // Icon becomes required again; EF first fills NULLs with empty text so the change does
            // not fail on rows saved while it was optional.
            migrationBuilder.AlterColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xReportAction",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Byte data becomes required again; NULLs are first replaced by an empty byte array.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "tbl_mdl_xModuleFile",
                type: "varbinary(max)",
                nullable: false,
                defaultValue: new byte[0],
                oldClrType: typeof(byte[]),
                oldType: "varbinary(max)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xMenuItem",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Value becomes nullable again, but the empty text Up wrote stays, since allowing NULL
            // does not turn it back into NULL.
            migrationBuilder.AlterColumn<string>(
                name: "Value",
                table: "tbl_mdl_xListItem",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // List Configuration goes back to nullable, keeping its text.
            migrationBuilder.AlterColumn<string>(
                name: "Configuration",
                table: "tbl_mdl_xList",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // The xForm columns go back to nullable; forms keep whatever text they hold.
            migrationBuilder.AlterColumn<string>(
                name: "UniqueFormula",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "JSCode",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "CustomJSCode",
                table: "tbl_mdl_xForm",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Step file Data becomes required again, with NULLs replaced by an empty byte array.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "tbl_mdl_xFlowStepFile",
                type: "varbinary(max)",
                nullable: false,
                defaultValue: new byte[0],
                oldClrType: typeof(byte[]),
                oldType: "varbinary(max)",
                oldNullable: true);

            // The paraph columns go back to nullable; empty text from Up stays.
            migrationBuilder.AlterColumn<string>(
                name: "ParaphTitle",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "ParaphIcon",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "ParaphColor",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // The xField text columns return to nullable; their empty text stays.
            migrationBuilder.AlterColumn<string>(
                name: "ValidFeedback",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Relation",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "InValidFeedback",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "DefaultValue",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Configuration",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Narrows Username back to 20 characters; SQL Server refuses the change if any stored
            // name is longer.
            migrationBuilder.AlterColumn<string>(
                name: "Username",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Password is required again; people with no password get empty text.
            migrationBuilder.AlterColumn<string>(
                name: "Password",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Mobile goes back to 11 characters and stays required; a number stored longer than
            // that makes the change fail.
            migrationBuilder.AlterColumn<string>(
                name: "Mobile",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(11)",
                maxLength: 11,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // LastName and, below, FirstName return to 50 characters under the same rule.
            migrationBuilder.AlterColumn<string>(
                name: "LastName",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "FirstName",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Email goes back to nullable; the empty text Up wrote stays.
            migrationBuilder.AlterColumn<string>(
                name: "Email",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // The Code columns go back to nullable; empty text filled in by Up is kept.
            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrgUnit",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrgPost",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrgCategory",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "NationalId",
                table: "tbl_ifstr_xOrg",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "tbl_ifstr_xOrg",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // TaxCode is required again; products with none get empty text.
            migrationBuilder.AlterColumn<string>(
                name: "TaxCode",
                table: "tbl_fince_xProduct",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Notification Text is required again, with NULLs filled with empty text.
            migrationBuilder.AlterColumn<string>(
                name: "Text",
                table: "tbl_crtbl_xNotification",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Attachment Data is required again, with NULLs filled with an empty byte array; this
            // is the last step of Down.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "tbl_crtbl_xMessageAttachment",
                type: "varbinary(max)",
                nullable: false,
                defaultValue: new byte[0],
                oldClrType: typeof(byte[]),
                oldType: "varbinary(max)",
                oldNullable: true);
        }
    }
}
