using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20260130161506_ChangexLogin-RemoveTryPassword-AddIsSuccess")]
    public partial class ChangexLoginRemoveTryPasswordAddIsSuccess : Migration
    {
    }
}
