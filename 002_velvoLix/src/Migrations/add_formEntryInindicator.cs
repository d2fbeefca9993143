#pragma warning disable CA1814

namespace velvoLix.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[DbContext(typeof(Basic.xContext))]
[Migration("20241111154651_add_formEntryInindicator")]
public partial class add_formEntryInindicator : Migration {}
