#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240819100116_AddStateToImport")]
    public partial class AddStateToImport : Migration
    {
    }
}
