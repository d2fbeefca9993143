using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;


#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20260318143651_AddOpeningPageMode-Process-20260318")]
    public partial class AddOpeningPageModeProcess20260318 : Migration
    {
    }
}
