/*
 * Adds two nullable nvarchar(max) columns, ConditionValues and Conditions, to tbl_mdl_xField on Up
 * and removes them on Down, so applying and then reverting this migration for xContext leaves the
 * table schema as it was.
 */
using Microsoft.EntityFrameworkCore;
using Migration = Microsoft.EntityFrameworkCore.Migrations.Migration;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations {
	[DbContext(typeof(xContext))]
	[Migration("20240521000000_AddConditionsToxField")]
	public partial class AddConditionsToxField : Migration
	{
		/// <summary>
		/// EF Core creates migrations through a public parameterless constructor.
		/// </summary>
		public AddConditionsToxField() {
		}

		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// Being nullable, the new column needs no default value, so rows already in the table
			// stay valid and hold null here.
			migrationBuilder.AddColumn<string>(
				name: "ConditionValues",
				table: "tbl_mdl_xField",
				type: "nvarchar(max)",
				nullable: true);

			migrationBuilder.AddColumn<string>(
				name: "Conditions",
				table: "tbl_mdl_xField",
				type: "nvarchar(max)",
				nullable: true);
		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Dropping the columns also discards any values stored in them, so reverting loses
			// that data.
			migrationBuilder.DropColumn(
				name: "ConditionValues",
				table: "tbl_mdl_xField");

			migrationBuilder.DropColumn(
				name: "Conditions",
				table: "tbl_mdl_xField");
		}
	}
}
