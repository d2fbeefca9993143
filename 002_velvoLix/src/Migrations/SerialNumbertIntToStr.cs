#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using velvoLix.Basic;

/// <inheritdoc />
[DbContext(typeof(xContext))]
[Migration("20241209113650_SerialNumbertIntToStr")]
public partial class SerialNumbertIntToStr : Migration {
}
