#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using velvoLix.Basic;
#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class updateRequiedFields : Migration
    {
    }
}
