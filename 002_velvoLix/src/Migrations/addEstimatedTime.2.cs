using System;
using System.Reflection.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240530150204_addEstimatedTime")]
    public partial class addEstimatedTime : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
// Required TIME column mapped to TimeSpan, in the dbo schema.
migrationBuilder.AddColumn<TimeSpan>(
                name: "EstimatedHour",
                schema: "dbo",
                table: "ViewWorkPackageDetail",
                type: "TIME",
                nullable: false);

            // Also a required TIME column, but in the Main schema, not dbo.
            migrationBuilder.AddColumn<TimeSpan>(
                name: "TimeType",
                schema: "Main",
                table: "WorkPackageDetail",
                type: "TIME",
                nullable: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
// Undoes Up; the schema and table names must match the ones Up used, or the drop misses the
// column.
migrationBuilder.DropColumn(
                name: "EstimatedHour",
                schema: "dbo",
                table: "ViewWorkPackageDetail");

            migrationBuilder.DropColumn(
                name: "TimeType",
                schema: "Main",
                table: "WorkPackageDetail");
        }
    }
}
