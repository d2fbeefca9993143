/*
 * Makes a process version's form reference optional: xFormId in tbl_mdl_xProcessVersion becomes
 * nullable. Its foreign key to tbl_mdl_xForm is re-created without a delete action. Down reverses
 * both steps, restoring NOT NULL and cascade delete. Both directions follow the same order: drop
 * the key, alter the column, add the key back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241007000000_inRequiredFormInProcess")]
    public partial class inRequiredFormInProcess : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQL Server will not alter a column a foreign key uses, so the key is dropped and
            // added again.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_mdl_xProcessVersion_tbl_mdl_xForm_xFormId",
                table: "tbl_mdl_xProcessVersion");

            // Nullable lets a process version exist with no form at all.
            migrationBuilder.AlterColumn<Guid>(
                name: "xFormId",
                table: "tbl_mdl_xProcessVersion",
                type: "uniqueidentifier",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier");

            // The key is re-added without onDelete, so deleting a form that versions still
            // reference is now refused. Before Up, the delete cascaded to those versions.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_mdl_xProcessVersion_tbl_mdl_xForm_xFormId",
                table: "tbl_mdl_xProcessVersion",
                column: "xFormId",
                principalTable: "tbl_mdl_xForm",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The same drop, alter, add sequence as in Up, for the same reason.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_mdl_xProcessVersion_tbl_mdl_xForm_xFormId",
                table: "tbl_mdl_xProcessVersion");

            // Restoring NOT NULL needs a value for versions left without a form, so this default
            // is written into them. The key added next then checks every xFormId against
            // tbl_mdl_xForm.
            migrationBuilder.AlterColumn<Guid>(
                name: "xFormId",
                table: "tbl_mdl_xProcessVersion",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);

            // Cascade returns, so deleting a form again deletes its process versions.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_mdl_xProcessVersion_tbl_mdl_xForm_xFormId",
                table: "tbl_mdl_xProcessVersion",
                column: "xFormId",
                principalTable: "tbl_mdl_xForm",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
