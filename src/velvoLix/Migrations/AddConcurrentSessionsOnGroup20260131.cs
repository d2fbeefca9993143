/*
 * Adds a non-null integer ConcurrentSessions column to tbl_ifstr_xGroup as an Entity Framework
 * Core migration, and drops it on rollback.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Newtonsoft.Json;
using System.Text.Json;
using xBasic;
using velvoLix.Basic;



namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20260131124636_AddConcurrentSessionsOnGroup-20260131")]
    public partial class AddConcurrentSessionsOnGroup20260131 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is not nullable, so existing rows receive the default 0 when it is added.
            migrationBuilder.AddColumn<int>(
                name: "ConcurrentSessions",
                table: "tbl_ifstr_xGroup",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so rolling back and reapplying
            // leaves every group at 0.
            migrationBuilder.DropColumn(
                name: "ConcurrentSessions",
                table: "tbl_ifstr_xGroup");
        }
    }
}
