using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable
namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20250115104822_AddSEOKeywords")]
    public partial class AddSEOKeywords : Migration
    {
    }
}
