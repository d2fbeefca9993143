#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class addHAUseAPI20250529 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
