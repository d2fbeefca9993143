#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations;

using Basic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[DbContext(typeof(xContext))]
[Migration("20240818122828_ReplaceCoverPeople")]
public partial class ReplaceCoverPeople : Migration
{
}
