/*
 * Entity Framework Core migration: Up adds a nullable datetime2 EstimatedTime column to
 * tbl_mdl_xFlowStep and tbl_mdl_xFlow, and Down drops both.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations;

[DbContext(typeof(xContext))]
[Migration("20240530150204_addEstimatedTime")]
public partial class addEstimatedTime : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is nullable, so existing rows get null and need no default value.
        migrationBuilder.AddColumn<DateTime>("EstimatedTime", "tbl_mdl_xFlowStep", type: "datetime2", nullable: true);
        migrationBuilder.AddColumn<DateTime>("EstimatedTime", "tbl_mdl_xFlow", type: "datetime2", nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards any stored EstimatedTime values in both tables.
        migrationBuilder.DropColumn("EstimatedTime", "tbl_mdl_xFlowStep");
        migrationBuilder.DropColumn("EstimatedTime", "tbl_mdl_xFlow");
    }
}
