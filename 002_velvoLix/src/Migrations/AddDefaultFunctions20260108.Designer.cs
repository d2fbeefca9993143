using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class AddDefaultFunctions20260108 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
