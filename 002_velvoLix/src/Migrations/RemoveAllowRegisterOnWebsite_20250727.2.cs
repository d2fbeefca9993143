#pragma warning disable SqlResolveWarning.FunctionExistsRule

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations;

[DbContext(typeof(xContext))]
[Migration("20250727083729_RemoveAllowRegisterOnWebsite_20250727")]
public partial class RemoveAllowRegisterOnWebsite_20250727 : Migration
{
}
