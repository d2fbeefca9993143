#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20260217191027_remove-xForm-xWebsiteFieldFilePermitService-20260217")]
    public partial class removexFormxWebsiteFieldFilePermitService20260217 : Migration
    {
    }
}
