using velvoLix.Basic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241122124800_changeWebsiteAndPage")]
    public partial class changeWebsiteAndPage : Migration
    {       
    }
}
