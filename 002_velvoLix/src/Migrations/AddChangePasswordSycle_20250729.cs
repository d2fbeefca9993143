using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250729164553_AddChangePasswordSycle_20250729")]
    public partial class AddChangePasswordSycle_20250729 : Migration
    {
    }
}
