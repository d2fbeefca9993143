using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class addNeedRefresh : Migration
    {
    }
}
