using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class AddHomePageInWebsite20250922 : Migration
    {
    }
}
