using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class AddFinanceBaseModel : Migration
    {
    }
}
