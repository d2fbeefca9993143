#pragma warning disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241211135430_AddSiteMapPrc")]
    public partial class AddSiteMapPrc : Migration
    {
    }
}
