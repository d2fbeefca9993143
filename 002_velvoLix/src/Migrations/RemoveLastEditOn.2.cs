using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations;

[DbContext(typeof(xContext))]
[Migration("20240506122034_RemoveLastEditOn")]
public partial class RemoveLastEditOn : Migration;
