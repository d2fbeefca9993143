namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(velvoLix.Basic.xContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250513203112_AlterNationalIdRequired_20250513")]
    /// <inheritdoc />
    public partial class AlterNationalIdRequired_20250513 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
