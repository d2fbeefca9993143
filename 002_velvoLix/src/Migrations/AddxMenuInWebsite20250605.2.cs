namespace velvoLix.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

/// <inheritdoc />
[DbContext(typeof(xContext))]
[Migration("20250605114701_AddxMenuInWebsite-20250605")]
public partial class AddxMenuInWebsite20250605 : Migration
{
}
