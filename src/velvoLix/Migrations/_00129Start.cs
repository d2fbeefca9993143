/*
 * Creates the starting schema: sixty-two tables for people, groups and the xOrg hierarchy,
 * websites with their pages and files, modules with forms, fields, lists, reports, dashboards and
 * menus, processes with their flows and steps, and covers with messages and notifications. Up
 * creates each table after every table its foreign keys target, then indexes each foreign key
 * column. Down drops tables children first. Every table shares a Guid Id key and CreatedOn,
 * UpdatedOn, IsRemoved and RemovedOn columns. A reference that does not cascade makes deleting its
 * target fail while rows still point at it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class _00129Start : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // xFaq references nothing, so it can be created before any other table. xFaqItem and
            // xFaqPermissions both cascade from it, so deleting an xFaq row also deletes its items
            // and permission rows. Its Order column is nvarchar(max), unlike the int Order in most
            // other tables, so a database sort on it compares text and puts '10' before '9'.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xFaq",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Category = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // Every table keys on a Guid Id with no database default, so the code that
                    // inserts a row must supply its Id, and SQL Server makes the primary key
                    // clustered. IsRemoved only flags a row: cascades act on real DELETE
                    // statements, so flagging a parent leaves its children untouched.
                    table.PrimaryKey("PK_tbl_ifstr_xFaq", x => x.Id);
                });

            // xGroup is the target of most permission tables. xFaqPermissions, xInGroup,
            // xDashboardPermission, xPagePermission, xProcessPermission, xReportPermission,
            // xViewPagePermission and xNotationTabPermission all cascade from it, so deleting a
            // group removes its grants. xMessagePermission and xFlowStep point at it without
            // cascade, so the delete fails while any of their rows remain.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ConfidentialityLevel = table.Column<int>(type: "int", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    HAEdit = table.Column<bool>(type: "bit", nullable: false),
                    HAInfrastructure = table.Column<bool>(type: "bit", nullable: false),
                    HALoginTicket = table.Column<bool>(type: "bit", nullable: false),
                    HAModule = table.Column<bool>(type: "bit", nullable: false),
                    HAWebsite = table.Column<bool>(type: "bit", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xGroup", x => x.Id);
                });

            // xOrg is the top of the xOrg hierarchy. xOrgCategory and xOrgUnit cascade from it,
            // and xOrgPost cascades from xOrgUnit, so deleting an xOrg row removes its categories,
            // units and their posts. xVariable references it without cascade, so the delete fails
            // while a variable still names the xOrg. IsMaster is a plain bit, and no constraint
            // limits how many rows may set it.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xOrg",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsMaster = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    NationalId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xOrg", x => x.Id);
                });

            // SQL Server enforces the length limits: FirstName and LastName take at most 50
            // characters, Mobile 11, NationalId 10 and Username 20, and a longer value makes the
            // write fail with a truncation error instead of being cut. NationalId starts as NOT
            // NULL here, and NonRequieredxPeopleNationalId later allows NULL. No unique constraint
            // covers Username, Mobile or NationalId, so the database accepts duplicates.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xPeople",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Email = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FirstName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Gender = table.Column<int>(type: "int", nullable: true),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    LastName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Mobile = table.Column<string>(type: "nvarchar(11)", maxLength: 11, nullable: false),
                    NationalId = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                    NeedChangePass = table.Column<bool>(type: "bit", nullable: false),
                    Password = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ProfileImage = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Username = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    // xLogin, xVariable and xCover reference this key, and only xCover's reference
                    // cascades. Deleting a person deletes their covers and, through them,
                    // notifications, message references and form entries. The delete fails while a
                    // login or variable names the person, or while a message, flow or flow step
                    // uses one of their covers.
                    table.PrimaryKey("PK_tbl_ifstr_xPeople", x => x.Id);
                });

            // xFieldTab belongs to no form or module. It is linked to fields only through
            // xFieldInFieldTab and to notations through xNotationTab, so the schema lets one tab
            // serve many fields. Deleting a tab cascades to its xFieldInFieldTab rows but fails
            // while an xNotationTab row still refers to it.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFieldTab",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFieldTab", x => x.Id);
                });

            // xModule is the parent of most design tables: xDashboard, xForm, xList, xPage,
            // xReport and xModuleInWebsite cascade from it. A module delete therefore spreads
            // through forms to their fields, process versions, notations, entries and views. It is
            // refused while xVariable names the module, or while any xFlow row uses a process
            // version of one of its forms, since neither reference cascades.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xModule",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    IsShowInMenu = table.Column<bool>(type: "bit", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xModule", x => x.Id);
                });

            // xProcessPermission and xProcessVersion cascade from xProcess, and notations cascade
            // from versions, so deleting a process removes its versions and their notation trees.
            // The delete fails while any xFlow row still references one of those versions, because
            // that reference does not cascade.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xProcess",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xProcess", x => x.Id);
                });

            // The five icon columns, BigMenuIcon, Favicon, LoginIcon, PWAIcon and SmallMenuIcon,
            // are NOT NULL varbinary(max), so a website row cannot be saved without a byte array
            // for each. Domain and Title are the only required text columns. xWebsiteLoginType is
            // an int with no check constraint, so the database accepts any integer there.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xWebsite",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Address = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BigMenuIcon = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Copyright = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Domain = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Email = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Favicon = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Fax = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    HasLogin = table.Column<bool>(type: "bit", nullable: false),
                    IP = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsAllowJupyter = table.Column<bool>(type: "bit", nullable: false),
                    IsAllowxPeopleRegister = table.Column<bool>(type: "bit", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsHttpsForce = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    LoginIcon = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PWAIcon = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Phone = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SeoDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SeoTitle = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SmallMenuIcon = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Url = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    xWebsiteLoginType = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // xMasterPage, xPartialView, xWebsiteFolder, xModuleInWebsite, xLogin,
                    // xViewList and xViewModel cascade from this key, so deleting a website
                    // removes them and the rows below them. xMenu's optional reference does not
                    // cascade, so it blocks the delete while any menu names the site.
                    table.PrimaryKey("PK_tbl_prtl_xWebsite", x => x.Id);
                });

            // Created only after xFaq, which its foreign key targets. The CreateTable calls run in
            // the order given, and SQL Server cannot create a foreign key to a table that does not
            // yet exist.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xFaqItem",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFaqId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Answer = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Question = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xFaqItem", x => x.Id);
                    // The reference is required, so an item cannot exist without its xFaq and goes
                    // when that row is deleted.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xFaqItem_tbl_ifstr_xFaq_xFaqId",
                        column: x => x.xFaqId,
                        principalTable: "tbl_ifstr_xFaq",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row holds an ordered pair of groups, FromxGroupId and ToxGroupId, with an
            // IsAllowed flag, a Type and an Order. No unique constraint stops the same pair from
            // appearing twice, and the database does not check Type values.
            migrationBuilder.CreateTable(
                name: "tbl_crtble_xMessagePermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FromxGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ToxGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsAllowed = table.Column<bool>(type: "bit", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_crtble_xMessagePermission", x => x.Id);
                    // Neither group reference cascades, because SQL Server rejects two cascading
                    // foreign keys from one table to the same parent. Deleting a group fails while
                    // it appears on either side of a permission row.
                    table.ForeignKey(
                        name: "FK_tbl_crtble_xMessagePermission_tbl_ifstr_xGroup_FromxGroupId",
                        column: x => x.FromxGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_crtble_xMessagePermission_tbl_ifstr_xGroup_ToxGroupId",
                        column: x => x.ToxGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id");
                });

            // Join table between xFaq and xGroup. Both references are required and cascade, so a
            // row disappears when either side is deleted, and nothing stops the same pair from
            // being stored twice.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xFaqPermissions",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFaqId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xFaqPermissions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xFaqPermissions_tbl_ifstr_xFaq_xFaqId",
                        column: x => x.xFaqId,
                        principalTable: "tbl_ifstr_xFaq",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xFaqPermissions_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // xInGroup ties an xId to a group, with a Type. Only xGroupId has a foreign key, so
            // the database checks xId against no table and leaves it as it is when the row it
            // names is deleted.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xInGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    xId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // Deleting a group removes every xInGroup row for it, whatever xId those rows
                    // carry.
                    table.PrimaryKey("PK_tbl_ifstr_xInGroup", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xInGroup_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Categories hang off one xOrg and cascade with it. xOrgPost may point at a category
            // without cascade, so deleting a category on its own fails while a post still uses it.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xOrgCategory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xOrgId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ConfidentialityLevel = table.Column<int>(type: "int", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xOrgCategory", x => x.Id);
                    // Categories cascade with their xOrg.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xOrgCategory_tbl_ifstr_xOrg_xOrgId",
                        column: x => x.xOrgId,
                        principalTable: "tbl_ifstr_xOrg",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Units form a tree through the nullable xParentId self-reference. The database does
            // not stop a cycle, or a parent unit that belongs to a different xOrg.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xOrgUnit",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xOrgId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xOrgUnit", x => x.Id);
                    // The self-reference does not cascade: deleting a unit on its own fails while
                    // child units still name it as parent.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xOrgUnit_tbl_ifstr_xOrgUnit_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_ifstr_xOrgUnit",
                        principalColumn: "Id");
                    // Units cascade from their xOrg, and posts from their unit. An xOrg delete
                    // therefore reaches posts, but fails while an xVariable or xCover row points
                    // at one of those units or posts.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xOrgUnit_tbl_ifstr_xOrg_xOrgId",
                        column: x => x.xOrgId,
                        principalTable: "tbl_ifstr_xOrg",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Url and Title are required text. AddSiteMapPrc later adds Category, Icon and
            // ShowInSiteMap to this table.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xDashboard",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Url = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xDashboard", x => x.Id);
                    // Dashboards cascade from xModule, and xDashboardPermission cascades from
                    // dashboards, so a module delete also removes its dashboards' permission rows.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xDashboard_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // xForm is at the centre of the form tables: xField, xProcessVersion, xViewList,
            // xViewModel and xFormEntry cascade from it. xReport refers to it without cascade, so
            // deleting a form fails while a report is still built on it. Category, Name, Prefix
            // and Title are required, and the database stores UniqueFormula and JSCode as
            // unchecked text.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xForm",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Category = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FormType = table.Column<int>(type: "int", nullable: false),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsCreate = table.Column<bool>(type: "bit", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    IsShowInMenu = table.Column<bool>(type: "bit", nullable: false),
                    JSCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Prefix = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UniqueFormula = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xForm", x => x.Id);
                    // xModuleId is required and cascades, so every form belongs to exactly one
                    // module and goes with it.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xForm_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lists belong to one module and may nest through xParentId, and xListItem rows
            // cascade from their list. Configuration is optional free text.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Configuration = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xList", x => x.Id);
                    // The self-reference does not cascade, so a list with child lists cannot be
                    // deleted until those children are moved or deleted first.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xList_tbl_mdl_xList_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_mdl_xList",
                        principalColumn: "Id");
                    // Lists cascade with their module, and items with their list.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xList_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // CssScript, HtmlScript and JavaScript are NOT NULL, so a page row needs a value in
            // each. IsHomePage is a plain bit, and no constraint limits how many pages set it, per
            // module or overall.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xPage",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CssScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    HtmlScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsHomePage = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    JavaScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Url = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xPage", x => x.Id);
                    // Pages cascade from xModule, and xPagePermission cascades from pages, so a
                    // module delete also clears page permissions.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xPage_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // PermissionType is an int with no check constraint. Both references cascade, so a row
            // goes when either its group or its process is deleted.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xProcessPermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xProcessId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    PermissionType = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xProcessPermission", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xProcessPermission_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xProcessPermission_tbl_mdl_xProcess_xProcessId",
                        column: x => x.xProcessId,
                        principalTable: "tbl_mdl_xProcess",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // xWebsiteId is optional, so a menu may exist without a website, and xMenuItem rows
            // cascade from their menu. showType and Order are ints the database does not restrict,
            // and HasTore is a plain bit.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xMenu",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    HasTore = table.Column<bool>(type: "bit", nullable: false),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    showType = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xMenu", x => x.Id);
                    // This reference does not cascade: deleting a website fails while any menu
                    // still names it, even though the column allows NULL. The menu must be cleared
                    // or deleted first.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xMenu_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id");
                });

            // Join table linking modules to websites. Both keys are required and cascade, so
            // deleting either end removes the link, and nothing stops the same pair from being
            // inserted twice.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xModuleInWebsite",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xModuleInWebsite", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xModuleInWebsite_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xModuleInWebsite_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Title is capped at 500 characters. xViewPage rows refer to a master page through
            // their xViewTemplateId column and cascade from it.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xMasterPage",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CssScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    HtmlScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    JavaScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xMasterPage", x => x.Id);
                    // Master pages cascade with their website, and view pages with their master
                    // page, so a website delete takes the whole chain of pages and their
                    // permissions.
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xMasterPage_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Html is required text, and the row goes with its website through the cascading key.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xPartialView",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Html = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xPartialView", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xPartialView_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Folders nest through xParentId inside one website, and the database does not check
            // that a parent folder belongs to the same website. xViewFile rows cascade from their
            // folder.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xWebsiteFolder",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xWebsiteFolder", x => x.Id);
                    // The self-reference does not cascade, so a folder with subfolders cannot be
                    // deleted on its own.
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xWebsiteFolder_tbl_prtl_xWebsiteFolder_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_prtl_xWebsiteFolder",
                        principalColumn: "Id");
                    // Folders cascade with their website, and stored view files with their folder.
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xWebsiteFolder_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row records a login against one website, with an optional person and an
            // optional parent login. APIKey, APIName, Broswer, IP, OS, UserAgent and LoginCode are
            // all required text, and ExpireDate and LastViewOn are required, so an insert must
            // fill every one. tryPasswordCount and loginType are ints the database does not bound.
            migrationBuilder.CreateTable(
                name: "tbl_scrty_xLogin",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    APIKey = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    APIName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Broswer = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ExpireDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IP = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsExpired = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    LastViewOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LoginCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    OS = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UseCookie = table.Column<bool>(type: "bit", nullable: false),
                    UserAgent = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    loginType = table.Column<int>(type: "int", nullable: false),
                    tryPasswordCount = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_scrty_xLogin", x => x.Id);
                    // xPeopleId is nullable and does not cascade, so a login can exist without a
                    // person, and deleting a person fails while a login still names them.
                    table.ForeignKey(
                        name: "FK_tbl_scrty_xLogin_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id");
                    // Only the website reference cascades. Deleting a website removes its logins,
                    // which fails while xDataTracking or xLog rows point at those logins, since
                    // those references do not cascade.
                    table.ForeignKey(
                        name: "FK_tbl_scrty_xLogin_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The self-reference does not cascade: a login that other logins name as
                    // parent cannot be deleted first.
                    table.ForeignKey(
                        name: "FK_tbl_scrty_xLogin_tbl_scrty_xLogin_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_scrty_xLogin",
                        principalColumn: "Id");
                });

            // A post belongs to one xOrgUnit and may name an xOrgCategory, with required
            // OrganizationalTitle and RespectfulTitle. xCover and xVariable refer to posts without
            // cascade, so a post that has covers or variables cannot be deleted.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xOrgPost",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xOrgCategoryId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xOrgUnitId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsManager = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    OrganizationalTitle = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RespectfulTitle = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xOrgPost", x => x.Id);
                    // The category reference cannot cascade. xOrgCategory and xOrgUnit both
                    // cascade from xOrg, so a second cascading path from xOrg to xOrgPost would be
                    // refused by SQL Server.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xOrgPost_tbl_ifstr_xOrgCategory_xOrgCategoryId",
                        column: x => x.xOrgCategoryId,
                        principalTable: "tbl_ifstr_xOrgCategory",
                        principalColumn: "Id");
                    // Posts cascade with their unit, which in turn cascades with its xOrg.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xOrgPost_tbl_ifstr_xOrgUnit_xOrgUnitId",
                        column: x => x.xOrgUnitId,
                        principalTable: "tbl_ifstr_xOrgUnit",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Join of dashboard and group. Both keys cascade, so no permission row outlives either
            // end, and duplicate pairs are not prevented.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xDashboardPermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xDashboardId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xDashboardPermission", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xDashboardPermission_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xDashboardPermission_tbl_mdl_xDashboard_xDashboardId",
                        column: x => x.xDashboardId,
                        principalTable: "tbl_mdl_xDashboard",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Name and Title are required, Order is a nullable int, _maxFileSize a nullable bigint
            // and xFieldColumnWidth a required int. Configuration, Relation, Validation,
            // ShowCondition, DefaultValue and TitleField are free nvarchar(max) text the database
            // never checks. DataType and ConfidentialityLevel are unchecked ints.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xField",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ConfidentialityLevel = table.Column<int>(type: "int", nullable: false),
                    Configuration = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    DataType = table.Column<int>(type: "int", nullable: false),
                    DefaultValue = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InValidFeedback = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsFilterable = table.Column<bool>(type: "bit", nullable: false),
                    IsMultipleSelect = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    IsRequired = table.Column<bool>(type: "bit", nullable: false),
                    IsSearchable = table.Column<bool>(type: "bit", nullable: false),
                    IsShowInGrid = table.Column<bool>(type: "bit", nullable: false),
                    IsSortable = table.Column<bool>(type: "bit", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: true),
                    Relation = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ShowCondition = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TitleField = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ValidFeedback = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Validation = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    _maxFileSize = table.Column<long>(type: "bigint", nullable: true),
                    xFieldColumnWidth = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xField", x => x.Id);
                    // Fields cascade from xForm, and xFieldInFieldTab and xModuleFile cascade from
                    // fields, so deleting a form removes its fields, their tab links and their
                    // stored files.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xField_tbl_mdl_xForm_xFormId",
                        column: x => x.xFormId,
                        principalTable: "tbl_mdl_xForm",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each version ties one process to one form, and both references cascade. Notations
            // cascade from the version. xFlow refers to versions without cascade, so a version
            // that has flows cannot be deleted.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xProcessVersion",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xProcessId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    ProcessDefinition = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Version = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xProcessVersion", x => x.Id);
                    // The cascade from xForm means a form delete reaches its process versions and
                    // their notations directly.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xProcessVersion_tbl_mdl_xForm_xFormId",
                        column: x => x.xFormId,
                        principalTable: "tbl_mdl_xForm",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Versions also cascade from xProcess, so a version goes when either its form
                    // or its process is deleted.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xProcessVersion_tbl_mdl_xProcess_xProcessId",
                        column: x => x.xProcessId,
                        principalTable: "tbl_mdl_xProcess",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SqlScript and Title are required. Conditions, ConditionValues, DropDownConditions,
            // DropDownConditionValue and Orders are optional free text the database does not
            // parse. IsDefault is a plain bit with no limit on how many reports set it.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xReport",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ConditionValues = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Conditions = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    DropDownConditionValue = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DropDownConditions = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Orders = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SqlScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xReport", x => x.Id);
                    // This reference cannot cascade. xForm already cascades from xModule and
                    // xReport cascades from xModule below, so a second cascading path from xModule
                    // to xReport would be refused by SQL Server. Deleting a form therefore fails
                    // while a report still uses it.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xReport_tbl_mdl_xForm_xFormId",
                        column: x => x.xFormId,
                        principalTable: "tbl_mdl_xForm",
                        principalColumn: "Id");
                    // Reports cascade with their module, and xReportAction, xReportColumn and
                    // xReportPermission cascade from the report.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xReport_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Description and Title are capped at 500 characters here, while xViewModel leaves the
            // same columns as nvarchar(max).
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xViewList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    Html = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xViewList", x => x.Id);
                    // Form and website both cascade. Because they have no shared cascading
                    // ancestor, no two cascade paths meet at this table, and SQL Server accepts
                    // both keys.
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewList_tbl_mdl_xForm_xFormId",
                        column: x => x.xFormId,
                        principalTable: "tbl_mdl_xForm",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewList_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as xViewList but with unbounded text columns. A row goes when either its
            // form or its website is deleted.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xViewModel",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Html = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xViewModel", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewModel_tbl_mdl_xForm_xFormId",
                        column: x => x.xFormId,
                        principalTable: "tbl_mdl_xForm",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewModel_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Items belong to one list and may nest through xParentId. Title and Order are
            // required and Value is optional, and no constraint keeps Order or Value unique within
            // a list.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xListItem",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xListId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xListItem", x => x.Id);
                    // The item self-reference does not cascade, so deleting an item on its own
                    // fails while child items name it.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xListItem_tbl_mdl_xListItem_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_mdl_xListItem",
                        principalColumn: "Id");
                    // Items cascade with their list, which cascades with its module.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xListItem_tbl_mdl_xList_xListId",
                        column: x => x.xListId,
                        principalTable: "tbl_mdl_xList",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Join of xPage and xGroup with an IsEnable flag. Both keys cascade, so a row never
            // outlives its page or its group.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xPagePermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPageId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xPagePermission", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xPagePermission_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xPagePermission_tbl_mdl_xPage_xPageId",
                        column: x => x.xPageId,
                        principalTable: "tbl_mdl_xPage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // RelatedId has no foreign key, so the database does not check which table or row it
            // names. It starts nullable here, and SetRelatedIdInxMenuItemAsRequired20250623 makes
            // it NOT NULL. ItemType, Order and Icon are required, while Url, QueryString and
            // SubTitle are optional.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xMenuItem",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xMenuId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    ItemType = table.Column<int>(type: "int", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    QueryString = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RelatedId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SubTitle = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Url = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xMenuItem", x => x.Id);
                    // Items cascade with their menu, so deleting a menu deletes its items.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xMenuItem_tbl_mdl_xMenu_xMenuId",
                        column: x => x.xMenuId,
                        principalTable: "tbl_mdl_xMenu",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // xViewTemplateId points at tbl_prtl_xMasterPage, so each view page sits under one
            // master page and cascades with it. CssScript, HtmlScript, JavaScript and From are
            // required text, and Title is capped at 500 characters.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xViewPage",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xViewTemplateId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CssScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    From = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    HtmlScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    JavaScript = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xViewPage", x => x.Id);
                    // The cascade runs website to master page to view page to view page
                    // permission, so one website delete removes all of them.
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewPage_tbl_prtl_xMasterPage_xViewTemplateId",
                        column: x => x.xViewTemplateId,
                        principalTable: "tbl_prtl_xMasterPage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Data is a required varbinary(max), so file contents are stored in the row alongside
            // SavePath and SystemFileName, and the database does not check that these agree. The
            // same file layout repeats in xModuleFile, xMessageAttachment and xFlowStepFile.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xViewFile",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteFolderId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Data = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Extenstion = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FileSize = table.Column<long>(type: "bigint", nullable: false),
                    Group = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsAutoEmbeded = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    OrginalFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SavePath = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SystemFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xViewFile", x => x.Id);
                    // Deleting a folder deletes every file row in it, contents included, since
                    // Data is stored in the row.
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewFile_tbl_prtl_xWebsiteFolder_xWebsiteFolderId",
                        column: x => x.xWebsiteFolderId,
                        principalTable: "tbl_prtl_xWebsiteFolder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Before and After are required text, and ModelId has no foreign key, so the database
            // does not check which row a tracking entry describes.
            // RemovexLogAndxDataTracking20251115 drops this table.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xDataTracking",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xLoginId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ActionType = table.Column<int>(type: "int", nullable: false),
                    After = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Before = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    ModelId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ModelTitle = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_cmn_xDataTracking", x => x.Id);
                    // The login reference is optional and does not cascade, so deleting a login
                    // fails while tracking rows name it.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xDataTracking_tbl_scrty_xLogin_xLoginId",
                        column: x => x.xLoginId,
                        principalTable: "tbl_scrty_xLogin",
                        principalColumn: "Id");
                });

            // Title and Url are required. Type is a required int and ErrorType a nullable int, and
            // the database restricts neither. RemovexLogAndxDataTracking20251115 drops this table
            // too.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xLog",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xLoginId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ErrorType = table.Column<int>(type: "int", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Url = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_cmn_xLog", x => x.Id);
                    // Same rule as the tracking table: deleting a login that log rows name is
                    // refused.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xLog_tbl_scrty_xLogin_xLoginId",
                        column: x => x.xLoginId,
                        principalTable: "tbl_scrty_xLogin",
                        principalColumn: "Id");
                });

            // Each row is a Key and Value pair that may point at a module, an xOrg, a post, a unit
            // or a person, each optional. The database neither requires one of them to be set nor
            // forbids several at once.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xVariable",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xOrgId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xOrgPostId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xOrgUnitId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_cmn_xVariable", x => x.Id);
                    // None of the five references cascade. Posts cascade from units, which cascade
                    // from xOrg, so cascading keys to xOrg, xOrgUnit and xOrgPost together would
                    // give SQL Server several paths to the same row. Deleting any module, xOrg,
                    // unit, post or person fails while a variable still names it.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xVariable_tbl_ifstr_xOrgPost_xOrgPostId",
                        column: x => x.xOrgPostId,
                        principalTable: "tbl_ifstr_xOrgPost",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xVariable_tbl_ifstr_xOrgUnit_xOrgUnitId",
                        column: x => x.xOrgUnitId,
                        principalTable: "tbl_ifstr_xOrgUnit",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xVariable_tbl_ifstr_xOrg_xOrgId",
                        column: x => x.xOrgId,
                        principalTable: "tbl_ifstr_xOrg",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xVariable_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xVariable_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id");
                });

            // A cover links one person to an optional post between StartOn and EndOn, with IsEnd
            // and isEnable flags. EndOn may be NULL, and the database does not check that it falls
            // after StartOn. Messages, notifications, message references, flows, flow steps and
            // form entries all refer to covers.
            migrationBuilder.CreateTable(
                name: "tbl_crtbl_xCover",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xOrgPostId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsEnd = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    StartOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    isEnable = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_crtbl_xCover", x => x.Id);
                    // The post reference does not cascade, so a post that has covers cannot be
                    // deleted.
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xCover_tbl_ifstr_xOrgPost_xOrgPostId",
                        column: x => x.xOrgPostId,
                        principalTable: "tbl_ifstr_xOrgPost",
                        principalColumn: "Id");
                    // Covers cascade with their person. xNotification, xMessageReference and
                    // xFormEntry cascade on from covers, while the references from xMessage, xFlow
                    // and xFlowStep do not, and those block the delete.
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xCover_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Join between xField and xFieldTab with an Order. Both keys cascade, and nothing
            // stops duplicate pairs.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFieldInFieldTab",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFieldId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFieldTabId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFieldInFieldTab", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFieldInFieldTab_tbl_mdl_xFieldTab_xFieldTabId",
                        column: x => x.xFieldTabId,
                        principalTable: "tbl_mdl_xFieldTab",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFieldInFieldTab_tbl_mdl_xField_xFieldId",
                        column: x => x.xFieldId,
                        principalTable: "tbl_mdl_xField",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each stored file belongs to one field and goes with it. FileSize is a required
            // bigint that the database does not compare with the length of Data.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xModuleFile",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFieldId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Data = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Extenstion = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FileSize = table.Column<long>(type: "bigint", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    OrginalFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SavePath = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SystemFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xModuleFile", x => x.Id);
                    // Deleting a field deletes its stored files along with their contents.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xModuleFile_tbl_mdl_xField_xFieldId",
                        column: x => x.xFieldId,
                        principalTable: "tbl_mdl_xField",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Notations form a tree inside one process version through xParentId. NotationType is
            // required, and the other Notation* columns and InnerXML are optional text.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xNotation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xProcessVersionId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    InnerXML = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    NotationId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NotationName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NotationPrefix = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NotationType = table.Column<int>(type: "int", nullable: false),
                    NotationValue = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xNotation", x => x.Id);
                    // The self-reference does not cascade, so deleting a notation that has
                    // children fails on its own.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xNotation_tbl_mdl_xNotation_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_mdl_xNotation",
                        principalColumn: "Id");
                    // Notations cascade from their process version, and xNotationParam,
                    // xNotationTab and xFlowStep cascade from the notation in turn.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xNotation_tbl_mdl_xProcessVersion_xProcessVersionId",
                        column: x => x.xProcessVersionId,
                        principalTable: "tbl_mdl_xProcessVersion",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Actions of one report, with required Icon, Title, Type and Order. ActionLink is
            // optional text.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xReportAction",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xReportId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ActionLink = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xReportAction", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xReportAction_tbl_mdl_xReport_xReportId",
                        column: x => x.xReportId,
                        principalTable: "tbl_mdl_xReport",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Column definitions of one report. Name, Title, Type, Order and ConfidentialityLevel
            // are required, while ForeColor, BackColor and Configuration are optional free text.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xReportColumn",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xReportId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BackColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ConfidentialityLevel = table.Column<int>(type: "int", nullable: false),
                    Configuration = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ForeColor = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsFilterable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    IsSearchable = table.Column<bool>(type: "bit", nullable: false),
                    IsShowInGrid = table.Column<bool>(type: "bit", nullable: false),
                    IsSortable = table.Column<bool>(type: "bit", nullable: false),
                    IsSystem = table.Column<bool>(type: "bit", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xReportColumn", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xReportColumn_tbl_mdl_xReport_xReportId",
                        column: x => x.xReportId,
                        principalTable: "tbl_mdl_xReport",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Per-group grant on one report, with four IsAllow flags plus optional Conditions,
            // ConditionValues and ActionLink text. Both keys cascade.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xReportPermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xReportId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ActionLink = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ConditionValues = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Conditions = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsAllowExport = table.Column<bool>(type: "bit", nullable: false),
                    IsAllowUseAPI = table.Column<bool>(type: "bit", nullable: false),
                    IsAllowUseParser = table.Column<bool>(type: "bit", nullable: false),
                    IsAllowViewPage = table.Column<bool>(type: "bit", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xReportPermission", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xReportPermission_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xReportPermission_tbl_mdl_xReport_xReportId",
                        column: x => x.xReportId,
                        principalTable: "tbl_mdl_xReport",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Grant of a view page to a group. Both keys cascade, so the row goes with either end.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xViewPagePermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xViewPageId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_prtl_xViewPagePermission", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewPagePermission_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xViewPagePermission_tbl_prtl_xViewPage_xViewPageId",
                        column: x => x.xViewPageId,
                        principalTable: "tbl_prtl_xViewPage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // FromxCoverId is listed before Id here, which only sets the column order in the
            // table; the primary key is still Id. Replies link through the optional xParentId
            // self-reference.
            migrationBuilder.CreateTable(
                name: "tbl_crtbl_xMessage",
                columns: table => new
                {
                    FromxCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Subject = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Text = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_crtbl_xMessage", x => x.Id);
                    // The sender reference does not cascade. xMessageReference cascades from both
                    // xCover and xMessage, so a cascading FromxCoverId would give a cover delete
                    // two paths to the same reference rows, which SQL Server refuses. Deleting a
                    // cover fails while it is the sender of any message.
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xMessage_tbl_crtbl_xCover_FromxCoverId",
                        column: x => x.FromxCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id");
                    // The self-reference does not cascade, so a message that has replies cannot be
                    // deleted until the replies are gone.
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xMessage_tbl_crtbl_xMessage_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_crtbl_xMessage",
                        principalColumn: "Id");
                });

            // Each notification targets one cover. SendOn and ExpireOn are both required, and the
            // database does not check their order.
            migrationBuilder.CreateTable(
                name: "tbl_crtbl_xNotification",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ExpireOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SendOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Text = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_crtbl_xNotification", x => x.Id);
                    // Notifications cascade with their cover, and through it with the cover's
                    // person.
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xNotification_tbl_crtbl_xCover_xCoverId",
                        column: x => x.xCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A flow runs one process version, may name a cover, and carries an EntryId, a
            // TrackingCode and a State. EntryId has no foreign key, so the database does not check
            // which row it names.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFlow",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xProcessVersionId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    EntryId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    IsDone = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    StartOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false),
                    TrackingCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFlow", x => x.Id);
                    // The cover reference is optional and does not cascade, so a cover that has
                    // flows cannot be deleted.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlow_tbl_crtbl_xCover_xCoverId",
                        column: x => x.xCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id");
                    // The version reference does not cascade. xFlowStep cascades from xFlow and
                    // also from xNotation, which cascades from xProcessVersion, so a cascading
                    // version key would give SQL Server two paths from a version to its steps.
                    // Deleting a process version therefore fails while flows use it.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlow_tbl_mdl_xProcessVersion_xProcessVersionId",
                        column: x => x.xProcessVersionId,
                        principalTable: "tbl_mdl_xProcessVersion",
                        principalColumn: "Id");
                });

            // Key and Value are required text on one notation, and nothing keeps Key unique per
            // notation.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xNotationParam",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xNotationId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Prefix = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xNotationParam", x => x.Id);
                    // Params cascade with their notation, and through it with the process version.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xNotationParam_tbl_mdl_xNotation_xNotationId",
                        column: x => x.xNotationId,
                        principalTable: "tbl_mdl_xNotation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links a notation to an optional xFieldTab with a ShowCondition, and
            // xNotationTabPermission cascades from it.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xNotationTab",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFieldTabId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xNotationId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ShowCondition = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xNotationTab", x => x.Id);
                    // The tab reference is optional and does not cascade, so a field tab used by a
                    // notation tab cannot be deleted.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xNotationTab_tbl_mdl_xFieldTab_xFieldTabId",
                        column: x => x.xFieldTabId,
                        principalTable: "tbl_mdl_xFieldTab",
                        principalColumn: "Id");
                    // Notation tabs cascade with their notation, and their permission rows cascade
                    // on from here.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xNotationTab_tbl_mdl_xNotation_xNotationId",
                        column: x => x.xNotationId,
                        principalTable: "tbl_mdl_xNotation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // File rows attached to one message, with contents stored in Data.
            migrationBuilder.CreateTable(
                name: "tbl_crtbl_xMessageAttachment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xMessageId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Data = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Extenstion = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FileSize = table.Column<long>(type: "bigint", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    OrginalFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SavePath = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SystemFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_crtbl_xMessageAttachment", x => x.Id);
                    // Attachments and their stored bytes go with the message.
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xMessageAttachment_tbl_crtbl_xMessage_xMessageId",
                        column: x => x.xMessageId,
                        principalTable: "tbl_crtbl_xMessage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // One row per recipient cover of a message, with IsRead, ReadOn, Paraph and Type. The
            // database does not tie ReadOn to IsRead, so either may be set without the other.
            migrationBuilder.CreateTable(
                name: "tbl_crtbl_xMessageReference",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ToxCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xMessageId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRead = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Paraph = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ReadOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_crtbl_xMessageReference", x => x.Id);
                    // Both references cascade, so the row goes when either the recipient cover or
                    // the message is deleted.
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xMessageReference_tbl_crtbl_xCover_ToxCoverId",
                        column: x => x.ToxCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_crtbl_xMessageReference_tbl_crtbl_xMessage_xMessageId",
                        column: x => x.xMessageId,
                        principalTable: "tbl_crtbl_xMessage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A step of one flow at one notation, which may be assigned to a cover or a group and
            // may follow a parent step. GetOn, Paraph, ParaphName, PrivateParaph, ParaphType and
            // State are required, while ParaphOn and ReadOn may be NULL.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFlowStep",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xFlowId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xNotationId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    GetOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsBookmark = table.Column<bool>(type: "bit", nullable: false),
                    IsRead = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Paraph = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ParaphName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ParaphOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ParaphType = table.Column<int>(type: "int", nullable: false),
                    PrivateParaph = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ReadOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    State = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFlowStep", x => x.Id);
                    // The cover, group and parent references do not cascade. Deleting a cover or a
                    // group fails while steps are assigned to it, and a step with child steps
                    // cannot be deleted on its own.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowStep_tbl_crtbl_xCover_xCoverId",
                        column: x => x.xCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowStep_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowStep_tbl_mdl_xFlowStep_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_mdl_xFlowStep",
                        principalColumn: "Id");
                    // Steps cascade from their flow and from their notation. These are the only
                    // two cascading keys here, and their parents xFlow and xNotation share no
                    // cascading ancestor, so SQL Server accepts both.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowStep_tbl_mdl_xFlow_xFlowId",
                        column: x => x.xFlowId,
                        principalTable: "tbl_mdl_xFlow",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowStep_tbl_mdl_xNotation_xNotationId",
                        column: x => x.xNotationId,
                        principalTable: "tbl_mdl_xNotation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Key and Value pairs for one flow, cascading with it. xFlowVariableHistory rows point
            // at these variables.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFlowVariable",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFlowVariable", x => x.Id);
                    // Variables cascade with their flow.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowVariable_tbl_mdl_xFlow_xFlowId",
                        column: x => x.xFlowId,
                        principalTable: "tbl_mdl_xFlow",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links one form and one cover to an EntryId, optionally within a flow. EntryId has no
            // foreign key, and LastEditOn is required.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFormEntry",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EntryId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    LastEditOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFormEntry", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFormEntry_tbl_crtbl_xCover_xCoverId",
                        column: x => x.xCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The flow reference is optional and does not cascade, so a flow that has
                    // entries cannot be deleted. Entries still cascade with their cover and their
                    // form.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFormEntry_tbl_mdl_xFlow_xFlowId",
                        column: x => x.xFlowId,
                        principalTable: "tbl_mdl_xFlow",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFormEntry_tbl_mdl_xForm_xFormId",
                        column: x => x.xFormId,
                        principalTable: "tbl_mdl_xForm",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Grant of a notation tab to a group. Both keys cascade.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xNotationTabPermission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xNotationTabId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xNotationTabPermission", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xNotationTabPermission_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xNotationTabPermission_tbl_mdl_xNotationTab_xNotationTabId",
                        column: x => x.xNotationTabId,
                        principalTable: "tbl_mdl_xNotationTab",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Data is required text stored per flow step.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFlowStepDataHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowStepId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Data = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFlowStepDataHistory", x => x.Id);
                    // History rows cascade with their step, and the step with its flow or its
                    // notation.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowStepDataHistory_tbl_mdl_xFlowStep_xFlowStepId",
                        column: x => x.xFlowStepId,
                        principalTable: "tbl_mdl_xFlowStep",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Files stored against one flow step, contents included, which cascade with the step.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFlowStepFile",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowStepId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Data = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    Extenstion = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FileSize = table.Column<long>(type: "bigint", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    OrginalFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SavePath = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SystemFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFlowStepFile", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowStepFile_tbl_mdl_xFlowStep_xFlowStepId",
                        column: x => x.xFlowStepId,
                        principalTable: "tbl_mdl_xFlowStep",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Records a Value for one flow variable at one step, with AssignedOn. It is created
            // last because it needs both xFlowStep and xFlowVariable to exist.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xFlowVariableHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowStepId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowVariableId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AssignedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xFlowVariableHistory", x => x.Id);
                    // The step reference is the one that cascades here.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowVariableHistory_tbl_mdl_xFlowStep_xFlowStepId",
                        column: x => x.xFlowStepId,
                        principalTable: "tbl_mdl_xFlowStep",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The variable reference does not cascade. xFlowStep and xFlowVariable both
                    // cascade from xFlow, so cascading from both would give SQL Server two paths
                    // from a flow to these rows. Deleting a variable on its own fails while
                    // history rows point to it.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xFlowVariableHistory_tbl_mdl_xFlowVariable_xFlowVariableId",
                        column: x => x.xFlowVariableId,
                        principalTable: "tbl_mdl_xFlowVariable",
                        principalColumn: "Id");
                });

            // From here on, Up adds one nonclustered index per foreign key column, after every
            // table exists. SQL Server does not index a referencing column on its own, and without
            // these a parent delete, a cascade or a join on the key would scan the child table.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xDataTracking_xLoginId",
                table: "tbl_cmn_xDataTracking",
                column: "xLoginId");

            // Both login indexes go away when RemovexLogAndxDataTracking20251115 drops their
            // tables.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xLog_xLoginId",
                table: "tbl_cmn_xLog",
                column: "xLoginId");

            // xVariable gets five indexes, one per optional reference. Each serves the check SQL
            // Server runs when a module, xOrg, post, unit or person row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xVariable_xModuleId",
                table: "tbl_cmn_xVariable",
                column: "xModuleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xVariable_xOrgId",
                table: "tbl_cmn_xVariable",
                column: "xOrgId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xVariable_xOrgPostId",
                table: "tbl_cmn_xVariable",
                column: "xOrgPostId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xVariable_xOrgUnitId",
                table: "tbl_cmn_xVariable",
                column: "xOrgUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xVariable_xPeopleId",
                table: "tbl_cmn_xVariable",
                column: "xPeopleId");

            // Covers are indexed by post and by person. The person index also serves the cascade
            // that deletes a person's covers.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xCover_xOrgPostId",
                table: "tbl_crtbl_xCover",
                column: "xOrgPostId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xCover_xPeopleId",
                table: "tbl_crtbl_xCover",
                column: "xPeopleId");

            // Used when a cover is deleted, to find messages it sent, which block the delete.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xMessage_FromxCoverId",
                table: "tbl_crtbl_xMessage",
                column: "FromxCoverId");

            // Finds the replies of a message, the lookup behind the self-reference check when a
            // message is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xMessage_xParentId",
                table: "tbl_crtbl_xMessage",
                column: "xParentId");

            // Serves the cascade from a message to its attachments.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xMessageAttachment_xMessageId",
                table: "tbl_crtbl_xMessageAttachment",
                column: "xMessageId");

            // The reference table is indexed on both cascading keys, recipient cover and message.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xMessageReference_ToxCoverId",
                table: "tbl_crtbl_xMessageReference",
                column: "ToxCoverId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xMessageReference_xMessageId",
                table: "tbl_crtbl_xMessageReference",
                column: "xMessageId");

            // Serves the cascade from a cover to its notifications.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtbl_xNotification_xCoverId",
                table: "tbl_crtbl_xNotification",
                column: "xCoverId");

            // There are two indexes, one per side of the group pair, because a group delete must
            // check both columns.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtble_xMessagePermission_FromxGroupId",
                table: "tbl_crtble_xMessagePermission",
                column: "FromxGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_crtble_xMessagePermission_ToxGroupId",
                table: "tbl_crtble_xMessagePermission",
                column: "ToxGroupId");

            // The xFaq indexes back the cascades from an xFaq row to its items and permissions.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xFaqItem_xFaqId",
                table: "tbl_ifstr_xFaqItem",
                column: "xFaqId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xFaqPermissions_xFaqId",
                table: "tbl_ifstr_xFaqPermissions",
                column: "xFaqId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xFaqPermissions_xGroupId",
                table: "tbl_ifstr_xFaqPermissions",
                column: "xGroupId");

            // xInGroup is indexed on xGroupId only, and lookups by xId have no index.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xInGroup_xGroupId",
                table: "tbl_ifstr_xInGroup",
                column: "xGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xOrgCategory_xOrgId",
                table: "tbl_ifstr_xOrgCategory",
                column: "xOrgId");

            // xOrgPost is indexed on both keys, including the optional category key whose check
            // runs when a category is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xOrgPost_xOrgCategoryId",
                table: "tbl_ifstr_xOrgPost",
                column: "xOrgCategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xOrgPost_xOrgUnitId",
                table: "tbl_ifstr_xOrgPost",
                column: "xOrgUnitId");

            // Both unit indexes matter for deletes: one serves the cascade from xOrg, the other
            // the parent check among units.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xOrgUnit_xOrgId",
                table: "tbl_ifstr_xOrgUnit",
                column: "xOrgId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xOrgUnit_xParentId",
                table: "tbl_ifstr_xOrgUnit",
                column: "xParentId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xDashboard_xModuleId",
                table: "tbl_mdl_xDashboard",
                column: "xModuleId");

            // Dashboard permissions are indexed on both sides, as are the other join tables below.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xDashboardPermission_xDashboardId",
                table: "tbl_mdl_xDashboardPermission",
                column: "xDashboardId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xDashboardPermission_xGroupId",
                table: "tbl_mdl_xDashboardPermission",
                column: "xGroupId");

            // The cascade from a form to its fields deletes through this index.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xField_xFormId",
                table: "tbl_mdl_xField",
                column: "xFormId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFieldInFieldTab_xFieldId",
                table: "tbl_mdl_xFieldInFieldTab",
                column: "xFieldId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFieldInFieldTab_xFieldTabId",
                table: "tbl_mdl_xFieldInFieldTab",
                column: "xFieldTabId");

            // xFlow is indexed on its cover and its process version, the two keys checked when a
            // cover or a version is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlow_xCoverId",
                table: "tbl_mdl_xFlow",
                column: "xCoverId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlow_xProcessVersionId",
                table: "tbl_mdl_xFlow",
                column: "xProcessVersionId");

            // xFlowStep has five foreign keys and five indexes. The flow and notation ones carry
            // the cascades, and the other three serve the no-action checks.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStep_xCoverId",
                table: "tbl_mdl_xFlowStep",
                column: "xCoverId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStep_xFlowId",
                table: "tbl_mdl_xFlowStep",
                column: "xFlowId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStep_xGroupId",
                table: "tbl_mdl_xFlowStep",
                column: "xGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStep_xNotationId",
                table: "tbl_mdl_xFlowStep",
                column: "xNotationId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStep_xParentId",
                table: "tbl_mdl_xFlowStep",
                column: "xParentId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStepDataHistory_xFlowStepId",
                table: "tbl_mdl_xFlowStepDataHistory",
                column: "xFlowStepId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStepFile_xFlowStepId",
                table: "tbl_mdl_xFlowStepFile",
                column: "xFlowStepId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowVariable_xFlowId",
                table: "tbl_mdl_xFlowVariable",
                column: "xFlowId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowVariableHistory_xFlowStepId",
                table: "tbl_mdl_xFlowVariableHistory",
                column: "xFlowStepId");

            // Serves the check that blocks deleting a flow variable while history rows point to
            // it.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowVariableHistory_xFlowVariableId",
                table: "tbl_mdl_xFlowVariableHistory",
                column: "xFlowVariableId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xForm_xModuleId",
                table: "tbl_mdl_xForm",
                column: "xModuleId");

            // Form entries are indexed by cover, flow and form, while EntryId itself has no index.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFormEntry_xCoverId",
                table: "tbl_mdl_xFormEntry",
                column: "xCoverId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFormEntry_xFlowId",
                table: "tbl_mdl_xFormEntry",
                column: "xFlowId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFormEntry_xFormId",
                table: "tbl_mdl_xFormEntry",
                column: "xFormId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xList_xModuleId",
                table: "tbl_mdl_xList",
                column: "xModuleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xList_xParentId",
                table: "tbl_mdl_xList",
                column: "xParentId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xListItem_xListId",
                table: "tbl_mdl_xListItem",
                column: "xListId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xListItem_xParentId",
                table: "tbl_mdl_xListItem",
                column: "xParentId");

            // Serves the check that blocks a website delete while menus name it.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xMenu_xWebsiteId",
                table: "tbl_mdl_xMenu",
                column: "xWebsiteId");

            // Menu items are indexed by menu, and RelatedId has no index.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xMenuItem_xMenuId",
                table: "tbl_mdl_xMenuItem",
                column: "xMenuId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xModuleFile_xFieldId",
                table: "tbl_mdl_xModuleFile",
                column: "xFieldId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xModuleInWebsite_xModuleId",
                table: "tbl_mdl_xModuleInWebsite",
                column: "xModuleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xModuleInWebsite_xWebsiteId",
                table: "tbl_mdl_xModuleInWebsite",
                column: "xWebsiteId");

            // Notations are indexed by parent and by version. The version index serves the cascade
            // when a process version is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xNotation_xParentId",
                table: "tbl_mdl_xNotation",
                column: "xParentId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xNotation_xProcessVersionId",
                table: "tbl_mdl_xNotation",
                column: "xProcessVersionId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xNotationParam_xNotationId",
                table: "tbl_mdl_xNotationParam",
                column: "xNotationId");

            // Notation tabs are indexed by field tab and by notation, matching their non-cascading
            // and cascading keys.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xNotationTab_xFieldTabId",
                table: "tbl_mdl_xNotationTab",
                column: "xFieldTabId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xNotationTab_xNotationId",
                table: "tbl_mdl_xNotationTab",
                column: "xNotationId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xNotationTabPermission_xGroupId",
                table: "tbl_mdl_xNotationTabPermission",
                column: "xGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xNotationTabPermission_xNotationTabId",
                table: "tbl_mdl_xNotationTabPermission",
                column: "xNotationTabId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xPage_xModuleId",
                table: "tbl_mdl_xPage",
                column: "xModuleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xPagePermission_xGroupId",
                table: "tbl_mdl_xPagePermission",
                column: "xGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xPagePermission_xPageId",
                table: "tbl_mdl_xPagePermission",
                column: "xPageId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xProcessPermission_xGroupId",
                table: "tbl_mdl_xProcessPermission",
                column: "xGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xProcessPermission_xProcessId",
                table: "tbl_mdl_xProcessPermission",
                column: "xProcessId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xProcessVersion_xFormId",
                table: "tbl_mdl_xProcessVersion",
                column: "xFormId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xProcessVersion_xProcessId",
                table: "tbl_mdl_xProcessVersion",
                column: "xProcessId");

            // xReport is indexed on xFormId even though that key does not cascade, so the check
            // that blocks a form delete does not scan reports.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xReport_xFormId",
                table: "tbl_mdl_xReport",
                column: "xFormId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xReport_xModuleId",
                table: "tbl_mdl_xReport",
                column: "xModuleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xReportAction_xReportId",
                table: "tbl_mdl_xReportAction",
                column: "xReportId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xReportColumn_xReportId",
                table: "tbl_mdl_xReportColumn",
                column: "xReportId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xReportPermission_xGroupId",
                table: "tbl_mdl_xReportPermission",
                column: "xGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xReportPermission_xReportId",
                table: "tbl_mdl_xReportPermission",
                column: "xReportId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xMasterPage_xWebsiteId",
                table: "tbl_prtl_xMasterPage",
                column: "xWebsiteId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xPartialView_xWebsiteId",
                table: "tbl_prtl_xPartialView",
                column: "xWebsiteId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewFile_xWebsiteFolderId",
                table: "tbl_prtl_xViewFile",
                column: "xWebsiteFolderId");

            // View lists and view models are each indexed by form and by website, their two
            // cascading parents.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewList_xFormId",
                table: "tbl_prtl_xViewList",
                column: "xFormId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewList_xWebsiteId",
                table: "tbl_prtl_xViewList",
                column: "xWebsiteId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewModel_xFormId",
                table: "tbl_prtl_xViewModel",
                column: "xFormId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewModel_xWebsiteId",
                table: "tbl_prtl_xViewModel",
                column: "xWebsiteId");

            // The index takes the column's name, xViewTemplateId, although the key targets
            // tbl_prtl_xMasterPage.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewPage_xViewTemplateId",
                table: "tbl_prtl_xViewPage",
                column: "xViewTemplateId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewPagePermission_xGroupId",
                table: "tbl_prtl_xViewPagePermission",
                column: "xGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewPagePermission_xViewPageId",
                table: "tbl_prtl_xViewPagePermission",
                column: "xViewPageId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xWebsiteFolder_xParentId",
                table: "tbl_prtl_xWebsiteFolder",
                column: "xParentId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xWebsiteFolder_xWebsiteId",
                table: "tbl_prtl_xWebsiteFolder",
                column: "xWebsiteId");

            // The last three cover xLogin's parent, person and website keys. Every table exists by
            // now, so the order among index steps is free.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLogin_xParentId",
                table: "tbl_scrty_xLogin",
                column: "xParentId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLogin_xPeopleId",
                table: "tbl_scrty_xLogin",
                column: "xPeopleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLogin_xWebsiteId",
                table: "tbl_scrty_xLogin",
                column: "xWebsiteId");
        }

        /// <summary>
        /// Reverses the first migration by dropping every table it created, so all rows in them are
        /// lost and nothing is copied elsewhere. Tables drop children first, so each one goes only
        /// after every table with a foreign key to it is gone. SQL Server refuses to drop a table
        /// that a foreign key still references, and the migration stops at that step.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This first run, down to the login table, holds tables that no other table
            // references, so their order among themselves does not matter.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xDataTracking");

            // Like xDataTracking, xLog has a key to tbl_scrty_xLogin, so both must be gone before
            // that table drops further down.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xLog");

            // xVariable holds keys to xModule, xOrg, xOrgPost, xOrgUnit and xPeople, all of which
            // drop later.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xVariable");

            // Attachments and references both point at tbl_crtbl_xMessage, which cannot drop until
            // they are gone.
            migrationBuilder.DropTable(
                name: "tbl_crtbl_xMessageAttachment");

            // References also point at tbl_crtbl_xCover, one of the last tables to go.
            migrationBuilder.DropTable(
                name: "tbl_crtbl_xMessageReference");

            migrationBuilder.DropTable(
                name: "tbl_crtbl_xNotification");

            // This table holds two keys to tbl_ifstr_xGroup, which drops in the second run.
            migrationBuilder.DropTable(
                name: "tbl_crtble_xMessagePermission");

            // xFaqItem and xFaqPermissions are the two tables that point at tbl_ifstr_xFaq.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFaqItem");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFaqPermissions");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xInGroup");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xDashboardPermission");

            // xFieldInFieldTab points at both tbl_mdl_xField and tbl_mdl_xFieldTab.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFieldInFieldTab");

            // The three flow step children go here, before tbl_mdl_xFlowStep itself.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowStepDataHistory");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowStepFile");

            // xFlowVariableHistory also points at tbl_mdl_xFlowVariable, which drops after it.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowVariableHistory");

            // xFormEntry references cover, flow and form, and all three drop later.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFormEntry");

            // List items reference their list and each other, and the self-reference is removed
            // with the table.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xListItem");

            // Menu items must be gone before tbl_mdl_xMenu.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xMenuItem");

            // xModuleFile is the other table, besides xFieldInFieldTab, that points at
            // tbl_mdl_xField.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xModuleFile");

            // The module and website join must come before both tbl_mdl_xModule and
            // tbl_prtl_xWebsite.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xModuleInWebsite");

            // Params point at tbl_mdl_xNotation, and the tab permissions that follow point at
            // tbl_mdl_xNotationTab.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotationParam");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotationTabPermission");

            // xPagePermission holds the only key to tbl_mdl_xPage.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xPagePermission");

            // xProcessPermission and xProcessVersion are the two tables with keys to
            // tbl_mdl_xProcess.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xProcessPermission");

            // The three report children come before tbl_mdl_xReport.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xReportAction");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xReportColumn");

            migrationBuilder.DropTable(
                name: "tbl_mdl_xReportPermission");

            // Partial views, view lists and view models point at tbl_prtl_xWebsite, which drops
            // near the end.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xPartialView");

            // xViewFile holds the only key to tbl_prtl_xWebsiteFolder.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewFile");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewList");

            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewModel");

            // xViewPagePermission must come before tbl_prtl_xViewPage.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewPagePermission");

            // Its own xParentId reference is removed with the table, so only the tracking and log
            // tables had to go first.
            migrationBuilder.DropTable(
                name: "tbl_scrty_xLogin");

            // From here on, each table was referenced by tables already dropped above. Moving one
            // of these drops higher, or adding a new referencing table below it, breaks the
            // rollback.
            migrationBuilder.DropTable(
                name: "tbl_crtbl_xMessage");

            // This table can drop now that xFaqItem and xFaqPermissions are gone.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFaq");

            // Its only dependent, xDashboardPermission, dropped above.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xDashboard");

            // This drop needs xFlowStepDataHistory, xFlowStepFile and xFlowVariableHistory gone.
            // It must also come before tbl_mdl_xFlow, tbl_mdl_xNotation, tbl_crtbl_xCover and
            // tbl_ifstr_xGroup, which it references.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowStep");

            // It drops after xFlowVariableHistory and before tbl_mdl_xFlow, which it references.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlowVariable");

            // It drops after tbl_mdl_xListItem and must come before tbl_mdl_xModule.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xList");

            // It drops after its items and must come before tbl_prtl_xWebsite because of its
            // optional key.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xMenu");

            // It drops after xFieldInFieldTab and xModuleFile and comes before tbl_mdl_xForm.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xField");

            // It drops after xNotationTabPermission, and since it references both
            // tbl_mdl_xFieldTab and tbl_mdl_xNotation, it comes before them.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotationTab");

            // It drops after xPagePermission and comes before tbl_mdl_xModule.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xPage");

            // It drops after its actions, columns and permissions, and it holds keys to both
            // tbl_mdl_xForm and tbl_mdl_xModule.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xReport");

            // It drops after xViewFile, and its parent reference is removed with the table.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xWebsiteFolder");

            // It drops after xViewPagePermission and comes before tbl_prtl_xMasterPage, which it
            // references through xViewTemplateId.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xViewPage");

            // Every table that points at groups is gone by now: the permission tables, xInGroup,
            // xMessagePermission and xFlowStep.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xGroup");

            // Its dependents xFlowStep, xFlowVariable and xFormEntry dropped above, and it must
            // come before tbl_crtbl_xCover and tbl_mdl_xProcessVersion.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFlow");

            // It drops after xFieldInFieldTab and xNotationTab, the two tables that reference it.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xFieldTab");

            // It drops after xNotationParam, xNotationTab and xFlowStep and comes before
            // tbl_mdl_xProcessVersion.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xNotation");

            // It drops after tbl_prtl_xViewPage and comes before tbl_prtl_xWebsite.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xMasterPage");

            // All six tables that point at covers are gone by now: message, notification, message
            // reference, flow, flow step and form entry. It comes before xOrgPost and xPeople,
            // which it references.
            migrationBuilder.DropTable(
                name: "tbl_crtbl_xCover");

            // It drops after xNotation and xFlow and comes before tbl_mdl_xForm and
            // tbl_mdl_xProcess.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xProcessVersion");

            // All eight tables with keys to websites are gone by now, xMenu included.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xWebsite");

            // It drops after xVariable and xCover and comes before xOrgCategory and xOrgUnit.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrgPost");

            // It drops after xLogin, xVariable and xCover, the tables this migration creates with
            // keys to people.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xPeople");

            // It drops after xField, xProcessVersion, xReport, xViewList, xViewModel and
            // xFormEntry, and comes before tbl_mdl_xModule.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xForm");

            // It drops after xProcessPermission and xProcessVersion.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xProcess");

            // It drops after xOrgPost and comes before tbl_ifstr_xOrg.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrgCategory");

            // It drops after xOrgPost and xVariable, and its parent reference is removed with the
            // table.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrgUnit");

            // It drops after xDashboard, xForm, xList, xPage, xReport, xModuleInWebsite and
            // xVariable.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xModule");

            // This table drops last because, in this order, every table that depends on it has
            // already been removed. A new table that references it must be dropped somewhere above
            // this line.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xOrg");
        }
    }
}
