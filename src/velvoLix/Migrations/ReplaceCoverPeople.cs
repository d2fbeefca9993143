/*
 * Repoints the foreign key on tbl_mdl_xImport from tbl_ifstr_xPeople to tbl_crtbl_xCover by
 * renaming the column and its index, so the stored key values carry over. Up drops the old
 * constraint, renames the column and index, then adds the new cascading constraint. Down runs the
 * same steps in reverse to restore the original link.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

/// <inheritdoc/>
[DbContext( typeof( xContext ) )]
[Migration( "20240818122828_ReplaceCoverPeople" )]
public partial class ReplaceCoverPeople: Migration
{
    /// <inheritdoc/>
    protected override void Up( MigrationBuilder migrationBuilder )
    {
        // The old constraint names xPeopleId and tbl_ifstr_xPeople, so it is dropped before the
        // column is renamed.
        _ = migrationBuilder.DropForeignKey(
            name: "FK_tbl_mdl_xImport_tbl_ifstr_xPeople_xPeopleId",
            table: "tbl_mdl_xImport" );

        // A rename, unlike a drop and re-add, keeps each row's existing key value.
        _ = migrationBuilder.RenameColumn(
            name: "xPeopleId",
            table: "tbl_mdl_xImport",
            newName: "xCoverId" );

        // Renaming the index keeps its name in step with the renamed column.
        _ = migrationBuilder.RenameIndex(
            name: "IX_tbl_mdl_xImport_xPeopleId",
            table: "tbl_mdl_xImport",
            newName: "IX_tbl_mdl_xImport_xCoverId" );

        // With Cascade, deleting a tbl_crtbl_xCover row also deletes every tbl_mdl_xImport row
        // that references it.
        _ = migrationBuilder.AddForeignKey(
            name: "FK_tbl_mdl_xImport_tbl_crtbl_xCover_xCoverId",
            table: "tbl_mdl_xImport",
            column: "xCoverId",
            principalTable: "tbl_crtbl_xCover",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade );
    }

    /// <inheritdoc/>
    protected override void Down( MigrationBuilder migrationBuilder )
    {
        // The new constraint is dropped first, for the same reason the old one is dropped first in
        // Up.
        _ = migrationBuilder.DropForeignKey(
            name: "FK_tbl_mdl_xImport_tbl_crtbl_xCover_xCoverId",
            table: "tbl_mdl_xImport" );

        _ = migrationBuilder.RenameColumn(
            name: "xCoverId",
            table: "tbl_mdl_xImport",
            newName: "xPeopleId" );

        _ = migrationBuilder.RenameIndex(
            name: "IX_tbl_mdl_xImport_xCoverId",
            table: "tbl_mdl_xImport",
            newName: "IX_tbl_mdl_xImport_xPeopleId" );

        // Restores the original cascading link to tbl_ifstr_xPeople under its original name.
        _ = migrationBuilder.AddForeignKey(
            name: "FK_tbl_mdl_xImport_tbl_ifstr_xPeople_xPeopleId",
            table: "tbl_mdl_xImport",
            column: "xPeopleId",
            principalTable: "tbl_ifstr_xPeople",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade );
    }
}
#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
