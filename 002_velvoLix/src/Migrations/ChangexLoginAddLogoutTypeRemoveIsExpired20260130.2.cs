using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20260130151917_ChangexLogin-AddLogoutType-RemoveIsExpired-20260130")]
    public partial class ChangexLoginAddLogoutTypeRemoveIsExpired20260130 : Migration
    {
    }
}
