/*
 * Adds an optional product category to products, where each category can sit under a parent
 * category and belong to an org. Up adds a nullable category column to the product table, creates
 * the category table with its keys and indexes, and only then links products to it, because that
 * foreign key needs the category table to exist. Down reverses these steps, removing the product
 * link first so the category table can be dropped.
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
    [Migration("20241208145822_AddProductCategory")]
    public partial class AddProductCategory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing product rows get null and need no default value
            // or backfill.
            migrationBuilder.AddColumn<Guid>(
                name: "xProductCategoryId",
                table: "tbl_fince_xProduct",
                type: "uniqueidentifier",
                nullable: true);

            // Only Title and the audit fields CreatedOn and IsRemoved are required; the other
            // columns accept null.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xProductCategory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xOrgId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xProductCategory", x => x.Id);
                    // This self-referencing key lets categories form a tree. A null xParentId
                    // marks a top-level category, and each non-null value must match an Id in this
                    // same table.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xProductCategory_tbl_fince_xProductCategory_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_fince_xProductCategory",
                        principalColumn: "Id");
                    // xOrgId may be null; when it is set, it must match an existing row in
                    // tbl_ifstr_xOrg.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xProductCategory_tbl_ifstr_xOrg_xOrgId",
                        column: x => x.xOrgId,
                        principalTable: "tbl_ifstr_xOrg",
                        principalColumn: "Id");
                });

            // Each foreign key column gets its own index so that joins and lookups on that column
            // can use it.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xProduct_xProductCategoryId",
                table: "tbl_fince_xProduct",
                column: "xProductCategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xProductCategory_xOrgId",
                table: "tbl_fince_xProductCategory",
                column: "xOrgId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xProductCategory_xParentId",
                table: "tbl_fince_xProductCategory",
                column: "xParentId");

            // This key is added last because its principal table is created above, in this same
            // method.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xProduct_tbl_fince_xProductCategory_xProductCategoryId",
                table: "tbl_fince_xProduct",
                column: "xProductCategoryId",
                principalTable: "tbl_fince_xProductCategory",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xProduct_tbl_fince_xProductCategory_xProductCategoryId",
                table: "tbl_fince_xProduct");

            // The category table can be dropped only after the product foreign key that points at
            // it is gone.
            migrationBuilder.DropTable(
                name: "tbl_fince_xProductCategory");

            // SQL Server will not drop a column while an index still uses it, so this index has to
            // be dropped before the column.
            migrationBuilder.DropIndex(
                name: "IX_tbl_fince_xProduct_xProductCategoryId",
                table: "tbl_fince_xProduct");

            migrationBuilder.DropColumn(
                name: "xProductCategoryId",
                table: "tbl_fince_xProduct");
        }
    }
}
