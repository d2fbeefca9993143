using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class addView : Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "7.0.12").HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessage", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("FromxCoverId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier").HasColumnOrder(101);

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Subject").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Text").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("FromxCoverId");

                b.HasIndex("xParentId");

                b.ToTable("tbl_crtbl_xMessage");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessageAttachment", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<byte[]>("Data").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Extenstion").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<long>("FileSize").HasColumnType("bigint").HasColumnType("bigint");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("OrginalFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("SavePath").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("SystemFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xMessageId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xMessageId");

                b.ToTable("tbl_crtbl_xMessageAttachment");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessagePermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("FromxGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<bool>("IsAllowed").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("ToxGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.HasKey("Id");

                b.HasIndex("FromxGroupId");

                b.HasIndex("ToxGroupId");

                b.ToTable("tbl_crtble_xMessagePermission");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessageReference", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRead").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Paraph").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("ReadOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("ToxCoverId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xMessageId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("ToxCoverId");

                b.HasIndex("xMessageId");

                b.ToTable("tbl_crtbl_xMessageReference");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xNotification", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("ExpireOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("SendOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Text").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xCoverId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xCoverId");

                b.ToTable("tbl_crtbl_xNotification");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.xCover", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("EndOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnd").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("StartOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("isEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<Guid?>("xOrgPostId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xPeopleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xOrgPostId");

                b.HasIndex("xPeopleId");

                b.ToTable("tbl_crtbl_xCover");
            });

            modelBuilder.Entity("velvoLix.Model.Common.xDataTracking", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<int>("ActionType").HasColumnType("int").HasColumnType("int");

                b.Property<string>("After").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Before").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<Guid>("ModelId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<string>("ModelTitle").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xLoginId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xLoginId");

                b.ToTable("tbl_cmn_xDataTracking");
            });

            modelBuilder.Entity("velvoLix.Model.Common.xLog", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int?>("ErrorType").HasColumnType("int").HasColumnType("int");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Url").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid?>("xLoginId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xLoginId");

                b.ToTable("tbl_cmn_xLog");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Faq.xFaq", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Category").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Icon").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Order").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.HasKey("Id");

                b.ToTable("tbl_ifstr_xFaq");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Faq.xFaqItem", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Answer").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Order").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Question").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFaqId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFaqId");

                b.ToTable("tbl_ifstr_xFaqItem");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Faq.xFaqPermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFaqId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFaqId");

                b.HasIndex("xGroupId");

                b.ToTable("tbl_ifstr_xFaqPermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Group.xGroup", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<int>("ConfidentialityLevel").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("HAEdit").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("HAInfrastructure").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("HALoginTicket").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("HAModule").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("HAWebsite").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Name").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.HasKey("Id");

                b.ToTable("tbl_ifstr_xGroup");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Group.xInGroup", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xGroupId");

                b.ToTable("tbl_ifstr_xInGroup");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrg", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Code").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsMaster").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("NationalId").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.HasKey("Id");

                b.ToTable("tbl_ifstr_xOrg");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgCategory", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Code").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("ConfidentialityLevel").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xOrgId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xOrgId");

                b.ToTable("tbl_ifstr_xOrgCategory");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgPost", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Code").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsManager").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("OrganizationalTitle").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("RespectfulTitle").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xOrgCategoryId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xOrgUnitId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xOrgCategoryId");

                b.HasIndex("xOrgUnitId");

                b.ToTable("tbl_ifstr_xOrgPost");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgUnit", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Code").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xOrgId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xOrgId");

                b.HasIndex("xParentId");

                b.ToTable("tbl_ifstr_xOrgUnit");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xPeople", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Email").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("FirstName").IsRequired().HasColumnType("nvarchar(50)").HasMaxLength(50).HasColumnType("nvarchar(50)");

                b.Property<int?>("Gender").HasColumnType("int").HasColumnType("int");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("LastName").IsRequired().HasColumnType("nvarchar(50)").HasMaxLength(50).HasColumnType("nvarchar(50)");

                b.Property<string>("Mobile").IsRequired().HasColumnType("nvarchar(11)").HasMaxLength(11).HasColumnType("nvarchar(11)");

                b.Property<string>("NationalId").IsRequired().HasColumnType("nvarchar(10)").HasMaxLength(10).HasColumnType("nvarchar(10)");

                b.Property<bool>("NeedChangePass").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Password").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<byte[]>("ProfileImage").HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Username").HasMaxLength(20).HasColumnType("nvarchar(20)").HasColumnType("nvarchar(20)");

                b.HasKey("Id");

                b.ToTable("tbl_ifstr_xPeople");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xFlowStepFile", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<byte[]>("Data").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Extenstion").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<long>("FileSize").HasColumnType("bigint").HasColumnType("bigint");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("OrginalFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("SavePath").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("SystemFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFlowStepId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFlowStepId");

                b.ToTable("tbl_mdl_xFlowStepFile");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xModule", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Icon").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsShowInMenu").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Name").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.HasKey("Id");

                b.ToTable("tbl_mdl_xModule");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xModuleFile", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<byte[]>("Data").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Extenstion").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<long>("FileSize").HasColumnType("bigint").HasColumnType("bigint");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("OrginalFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("SavePath").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("SystemFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFieldId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFieldId");

                b.ToTable("tbl_mdl_xModuleFile");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xModuleInWebsite", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xModuleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xModuleId");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_mdl_xModuleInWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xPage", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("CssScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("HtmlScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsHomePage").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("JavaScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Url").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xModuleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xModuleId");

                b.ToTable("tbl_mdl_xPage");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xPagePermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xPageId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xGroupId");

                b.HasIndex("xPageId");

                b.ToTable("tbl_mdl_xPagePermission");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xVariable", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Key").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Value").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid?>("xModuleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xOrgId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xOrgPostId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xOrgUnitId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xPeopleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xModuleId");

                b.HasIndex("xOrgId");

                b.HasIndex("xOrgPostId");

                b.HasIndex("xOrgUnitId");

                b.HasIndex("xPeopleId");

                b.ToTable("tbl_cmn_xVariable");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xDashboard", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Url").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xModuleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xModuleId");

                b.ToTable("tbl_mdl_xDashboard");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xDashboardPermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xDashboardId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xDashboardId");

                b.HasIndex("xGroupId");

                b.ToTable("tbl_mdl_xDashboardPermission");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReport", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("ConditionValues").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Conditions").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("DropDownConditionValue").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("DropDownConditions").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsDefault").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Orders").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("SqlScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFormId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xModuleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFormId");

                b.HasIndex("xModuleId");

                b.ToTable("tbl_mdl_xReport");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReportAction", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("ActionLink").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Icon").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xReportId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xReportId");

                b.ToTable("tbl_mdl_xReportAction");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReportColumn", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("BackColor").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("ConfidentialityLevel").HasColumnType("int").HasColumnType("int");

                b.Property<string>("Configuration").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("ForeColor").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsFilterable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsSearchable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsShowInGrid").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsSortable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsSystem").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Name").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xReportId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xReportId");

                b.ToTable("tbl_mdl_xReportColumn");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReportPermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("ActionLink").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("ConditionValues").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Conditions").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsAllowExport").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsAllowUseAPI").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsAllowUseParser").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsAllowViewPage").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xReportId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xGroupId");

                b.HasIndex("xReportId");

                b.ToTable("tbl_mdl_xReportPermission");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlow", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("EndOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("EntryId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<bool>("IsDone").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("StartOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("State").HasColumnType("int").HasColumnType("int");

                b.Property<string>("TrackingCode").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xCoverId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xProcessVersionId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xCoverId");

                b.HasIndex("xProcessVersionId");

                b.ToTable("tbl_mdl_xFlow");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowStep", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("GetOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsBookmark").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRead").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Paraph").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("ParaphName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("ParaphOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("ParaphType").HasColumnType("int").HasColumnType("int");

                b.Property<string>("PrivateParaph").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("ReadOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("State").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xCoverId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xFlowId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xNotationId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xCoverId");

                b.HasIndex("xFlowId");

                b.HasIndex("xGroupId");

                b.HasIndex("xNotationId");

                b.HasIndex("xParentId");

                b.ToTable("tbl_mdl_xFlowStep");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowStepDataHistory", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Data").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFlowStepId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFlowStepId");

                b.ToTable("tbl_mdl_xFlowStepDataHistory");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowVariable", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Key").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Value").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xFlowId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFlowId");

                b.ToTable("tbl_mdl_xFlowVariable");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowVariableHistory", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("AssignedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Value").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xFlowStepId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xFlowVariableId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFlowStepId");

                b.HasIndex("xFlowVariableId");

                b.ToTable("tbl_mdl_xFlowVariableHistory");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFormEntry", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("EntryId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xCoverId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xFlowId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xFormId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xCoverId");

                b.HasIndex("xFlowId");

                b.HasIndex("xFormId");

                b.ToTable("tbl_mdl_xFormEntry");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xField", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("ConditionValues").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Conditions").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("ConfidentialityLevel").HasColumnType("int").HasColumnType("int");

                b.Property<string>("Configuration").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("DataType").HasColumnType("int").HasColumnType("int");

                b.Property<string>("DefaultValue").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Description").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("InValidFeedback").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsFilterable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsMultipleSelect").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRequired").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsSearchable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsShowInGrid").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsSortable").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Name").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int?>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<string>("Relation").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("ShowCondition").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("TitleField").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("ValidFeedback").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Validation").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<long?>("_maxFileSize").HasColumnType("bigint").HasColumnType("bigint");

                b.Property<int>("xFieldColumnWidth").HasColumnType("int").HasColumnType("int");

                b.Property<Guid>("xFormId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFormId");

                b.ToTable("tbl_mdl_xField");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xFieldInFieldTab", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFieldId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xFieldTabId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFieldId");

                b.HasIndex("xFieldTabId");

                b.ToTable("tbl_mdl_xFieldInFieldTab");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xFieldTab", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Code").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.HasKey("Id");

                b.ToTable("tbl_mdl_xFieldTab");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xForm", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Category").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("FormType").HasColumnType("int").HasColumnType("int");

                b.Property<string>("Icon").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsCreate").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsShowInMenu").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("JSCode").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Name").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Prefix").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("UniqueFormula").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xModuleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xModuleId");

                b.ToTable("tbl_mdl_xForm");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xList", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Configuration").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xModuleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xModuleId");

                b.HasIndex("xParentId");

                b.ToTable("tbl_mdl_xList");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xListItem", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Value").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xListId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xListId");

                b.HasIndex("xParentId");

                b.ToTable("tbl_mdl_xListItem");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Menu.xMenu", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("HasTore").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Icon").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("showType").HasColumnType("int").HasColumnType("int");

                b.Property<Guid?>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_mdl_xMenu");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Menu.xMenuItem", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Icon").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("ItemType").HasColumnType("int").HasColumnType("int");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<string>("QueryString").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid?>("RelatedId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("SubTitle").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Url").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xMenuId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xMenuId");

                b.ToTable("tbl_mdl_xMenuItem");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotation", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("InnerXML").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("NotationId").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("NotationName").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("NotationPrefix").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("NotationType").HasColumnType("int").HasColumnType("int");

                b.Property<string>("NotationValue").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xProcessVersionId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xParentId");

                b.HasIndex("xProcessVersionId");

                b.ToTable("tbl_mdl_xNotation");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotationParam", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("Key").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Prefix").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Value").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xNotationId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xNotationId");

                b.ToTable("tbl_mdl_xNotationParam");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotationTab", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("ShowCondition").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xFieldTabId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xNotationId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFieldTabId");

                b.HasIndex("xNotationId");

                b.ToTable("tbl_mdl_xNotationTab");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotationTabPermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xNotationTabId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xGroupId");

                b.HasIndex("xNotationTabId");

                b.ToTable("tbl_mdl_xNotationTabPermission");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xProcess", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.HasKey("Id");

                b.ToTable("tbl_mdl_xProcess");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xProcessPermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("PermissionType").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xProcessId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xGroupId");

                b.HasIndex("xProcessId");

                b.ToTable("tbl_mdl_xProcessPermission");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xProcessVersion", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("ProcessDefinition").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<int>("Type").HasColumnType("int").HasColumnType("int");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Version").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("ViewDefinition").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xFormId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xProcessId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFormId");

                b.HasIndex("xProcessId");

                b.ToTable("tbl_mdl_xProcessVersion");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xMasterPage", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("CssScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("HtmlScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("JavaScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasMaxLength(500).HasColumnType("nvarchar(500)").HasMaxLength(500).HasColumnType("nvarchar(500)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_prtl_xMasterPage");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xPartialView", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Html").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_prtl_xPartialView");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewFile", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<byte[]>("Data").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Extenstion").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<long>("FileSize").HasColumnType("bigint").HasColumnType("bigint");

                b.Property<string>("Group").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsAutoEmbeded").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<int>("Order").HasColumnType("int").HasColumnType("int");

                b.Property<string>("OrginalFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("SavePath").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("SystemFileName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xWebsiteFolderId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xWebsiteFolderId");

                b.ToTable("tbl_prtl_xViewFile");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewList", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").IsRequired().HasMaxLength(500).HasColumnType("nvarchar(500)").HasMaxLength(500).HasColumnType("nvarchar(500)");

                b.Property<string>("Html").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasMaxLength(500).HasColumnType("nvarchar(500)").HasMaxLength(500).HasColumnType("nvarchar(500)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFormId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFormId");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_prtl_xViewList");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewModel", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Html").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xFormId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xFormId");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_prtl_xViewModel");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewPage", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("CssScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("From").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("HtmlScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("JavaScript").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasMaxLength(500).HasColumnType("nvarchar(500)").HasMaxLength(500).HasColumnType("nvarchar(500)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xViewTemplateId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xViewTemplateId");

                b.ToTable("tbl_prtl_xViewPage");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewPagePermission", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid>("xGroupId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xViewPageId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xGroupId");

                b.HasIndex("xViewPageId");

                b.ToTable("tbl_prtl_xViewPagePermission");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xWebsiteFolder", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xParentId");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_prtl_xWebsiteFolder");
            });

            modelBuilder.Entity("velvoLix.Model.Security.xBlockUser", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<DateTime>("BlockOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("BlockUntil").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("BlockedById").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsUnBlocked").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<Guid?>("UnblockedById").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<DateTime?>("UnblockedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("blockType").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<Guid>("xPeopleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("BlockedById");

                b.HasIndex("UnblockedById");

                b.HasIndex("xPeopleId");

                b.ToTable("tbl_scrty_xBlockUser");
            });

            modelBuilder.Entity("velvoLix.Model.Security.xLogin", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("APIKey").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("APIName").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Broswer").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime>("ExpireDate").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("IP").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsExpired").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<DateTime>("LastViewOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("LoginCode").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("OS").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<bool>("UseCookie").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("UserAgent").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("loginType").HasColumnType("int").HasColumnType("int");

                b.Property<int>("tryPasswordCount").HasColumnType("int").HasColumnType("int");

                b.Property<Guid?>("xParentId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid?>("xPeopleId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.Property<Guid>("xWebsiteId").HasColumnType("uniqueidentifier").HasColumnType("uniqueidentifier");

                b.HasKey("Id");

                b.HasIndex("xParentId");

                b.HasIndex("xPeopleId");

                b.HasIndex("xWebsiteId");

                b.ToTable("tbl_scrty_xLogin");
            });

            modelBuilder.Entity("velvoLix.Model.xWebsite", b =>
            {
                b.Property<Guid>("Id").HasColumnType("uniqueidentifier").ValueGeneratedOnAdd().HasColumnType("uniqueidentifier");

                b.Property<string>("Address").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<byte[]>("BigMenuIcon").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Copyright").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime>("CreatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Description").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Domain").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("Email").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<byte[]>("Favicon").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Fax").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("HasLogin").HasColumnType("bit").HasColumnType("bit");

                b.Property<string>("IP").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<bool>("IsAllowJupyter").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsAllowxPeopleRegister").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsEnable").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsHttpsForce").HasColumnType("bit").HasColumnType("bit");

                b.Property<bool>("IsRemoved").HasColumnType("bit").HasColumnType("bit");

                b.Property<byte[]>("LoginIcon").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Name").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<byte[]>("PWAIcon").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Phone").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("RemovedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("SeoDescription").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<string>("SeoTitle").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<byte[]>("SmallMenuIcon").IsRequired().HasColumnType("varbinary(max)").HasColumnType("varbinary(max)");

                b.Property<string>("Title").IsRequired().HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("UpdatedOn").HasColumnType("datetime2").HasColumnType("datetime2");

                b.Property<string>("Url").HasColumnType("nvarchar(max)").HasColumnType("nvarchar(max)");

                b.Property<int>("xWebsiteLoginType").HasColumnType("int").HasColumnType("int");

                b.HasKey("Id");

                b.ToTable("tbl_prtl_xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessage", b =>
            {
                b.HasOne("velvoLix.Model.Cartable.xCover", "FromxCover")
                    .WithMany("SendedxMessageBox")
                    .HasForeignKey("FromxCoverId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Cartable.Message.xMessage", "xParent")
                    .WithMany("xChildren")
                    .HasForeignKey("xParentId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.Navigation("FromxCover");

                b.Navigation("xParent");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessageAttachment", b =>
            {
                b.HasOne("velvoLix.Model.Cartable.Message.xMessage", "xMessage")
                    .WithMany("xMessageAttachments")
                    .HasForeignKey("xMessageId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xMessage");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessagePermission", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "FromxGroup")
                    .WithMany("ToxMessagePermissions")
                    .HasForeignKey("FromxGroupId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "ToxGroup")
                    .WithMany("FromxMessagePermissions")
                    .HasForeignKey("ToxGroupId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.Navigation("FromxGroup");

                b.Navigation("ToxGroup");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessageReference", b =>
            {
                b.HasOne("velvoLix.Model.Cartable.xCover", "xCover")
                    .WithMany("ReceivedxMessageBox")
                    .HasForeignKey("ToxCoverId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Cartable.Message.xMessage", "xMessage")
                    .WithMany("xMessageReferences")
                    .HasForeignKey("xMessageId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xCover");

                b.Navigation("xMessage");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xNotification", b =>
            {
                b.HasOne("velvoLix.Model.Cartable.xCover", "xCover")
                    .WithMany("xNotifications")
                    .HasForeignKey("xCoverId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xCover");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.xCover", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrgPost", "xOrgPost")
                    .WithMany("xCovers")
                    .HasForeignKey("xOrgPostId");

                b.HasOne("velvoLix.Model.Infrastructure.Org.xPeople", "xPeople")
                    .WithMany("xCovers")
                    .HasForeignKey("xPeopleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xOrgPost");

                b.Navigation("xPeople");
            });

            modelBuilder.Entity("velvoLix.Model.Common.xDataTracking", b =>
            {
                b.HasOne("velvoLix.Model.Security.xLogin", "xLogin")
                    .WithMany("xDataTrackings")
                    .HasForeignKey("xLoginId");

                b.Navigation("xLogin");
            });

            modelBuilder.Entity("velvoLix.Model.Common.xLog", b =>
            {
                b.HasOne("velvoLix.Model.Security.xLogin", "xLogin")
                    .WithMany("xLogs")
                    .HasForeignKey("xLoginId");

                b.Navigation("xLogin");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Faq.xFaqItem", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Faq.xFaq", "xFaq")
                    .WithMany("xFaqItems")
                    .HasForeignKey("xFaqId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xFaq");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Faq.xFaqPermission", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Faq.xFaq", "xFaq")
                    .WithMany("xFaqPermissions")
                    .HasForeignKey("xFaqId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xFaqPermissions")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xFaq");

                b.Navigation("xGroup");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Group.xInGroup", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xInGroups")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xGroup");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgCategory", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrg", "xOrg")
                    .WithMany("xOrgCategories")
                    .HasForeignKey("xOrgId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xOrg");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgPost", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrgCategory", "xOrgCategory")
                    .WithMany("xOrgPosts")
                    .HasForeignKey("xOrgCategoryId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrgUnit", "xOrgUnit")
                    .WithMany("xOrgPosts")
                    .HasForeignKey("xOrgUnitId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xOrgCategory");

                b.Navigation("xOrgUnit");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgUnit", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrg", "xOrg")
                    .WithMany("xOrgUnits")
                    .HasForeignKey("xOrgId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrgUnit", "xParent")
                    .WithMany("xChildren")
                    .HasForeignKey("xParentId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.Navigation("xOrg");

                b.Navigation("xParent");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xFlowStepFile", b =>
            {
                b.HasOne("velvoLix.Model.Module.Flow.xFlowStep", "xFlowStep")
                    .WithMany("xFlowStepFiles")
                    .HasForeignKey("xFlowStepId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xFlowStep");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xModuleFile", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xField", "xField")
                    .WithMany("xModuleFiles")
                    .HasForeignKey("xFieldId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xField");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xModuleInWebsite", b =>
            {
                b.HasOne("velvoLix.Model.Module.Basic.xModule", "xModule")
                    .WithMany("xModuleInWebsites")
                    .HasForeignKey("xModuleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xModuleInWebsites")
                    .HasForeignKey("xWebsiteId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xModule");

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xPage", b =>
            {
                b.HasOne("velvoLix.Model.Module.Basic.xModule", "xModule")
                    .WithMany("xPages")
                    .HasForeignKey("xModuleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xModule");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xPagePermission", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xPagePermissions")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Basic.xPage", "xPage")
                    .WithMany("xPagePermissions")
                    .HasForeignKey("xPageId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xGroup");

                b.Navigation("xPage");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xVariable", b =>
            {
                b.HasOne("velvoLix.Model.Module.Basic.xModule", "xModule")
                    .WithMany("xVariables")
                    .HasForeignKey("xModuleId");

                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrg", "xOrg")
                    .WithMany("xVariables")
                    .HasForeignKey("xOrgId");

                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrgPost", "xOrgPost")
                    .WithMany("xVariables")
                    .HasForeignKey("xOrgPostId");

                b.HasOne("velvoLix.Model.Infrastructure.Org.xOrgUnit", "xOrgUnit")
                    .WithMany("xVariables")
                    .HasForeignKey("xOrgUnitId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("velvoLix.Model.Infrastructure.Org.xPeople", "xPeople")
                    .WithMany("xVariables")
                    .HasForeignKey("xPeopleId");

                b.Navigation("xModule");

                b.Navigation("xOrg");

                b.Navigation("xOrgPost");

                b.Navigation("xOrgUnit");

                b.Navigation("xPeople");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xDashboard", b =>
            {
                b.HasOne("velvoLix.Model.Module.Basic.xModule", "xModule")
                    .WithMany("xDashboards")
                    .HasForeignKey("xModuleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xModule");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xDashboardPermission", b =>
            {
                b.HasOne("velvoLix.Model.Module.Data.xDashboard", "xDashboard")
                    .WithMany("xDashboardPermissions")
                    .HasForeignKey("xDashboardId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xDashboardPermissions")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xDashboard");

                b.Navigation("xGroup");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReport", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xForm", "xForm")
                    .WithMany("xReports")
                    .HasForeignKey("xFormId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Basic.xModule", "xModule")
                    .WithMany("xReports")
                    .HasForeignKey("xModuleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xForm");

                b.Navigation("xModule");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReportAction", b =>
            {
                b.HasOne("velvoLix.Model.Module.Data.xReport", "xReport")
                    .WithMany("XReportActions")
                    .HasForeignKey("xReportId");

                b.Navigation("xReport");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReportColumn", b =>
            {
                b.HasOne("velvoLix.Model.Module.Data.xReport", "xReport")
                    .WithMany("xReportColumns")
                    .HasForeignKey("xReportId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xReport");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReportPermission", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xReportPermissions")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Data.xReport", "xReport")
                    .WithMany("xReportPermissions")
                    .HasForeignKey("xReportId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xGroup");

                b.Navigation("xReport");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlow", b =>
            {
                b.HasOne("velvoLix.Model.Cartable.xCover", "xCover")
                    .WithMany("xFlows")
                    .HasForeignKey("xCoverId");

                b.HasOne("velvoLix.Model.Module.Process.xProcessVersion", "xProcessVersion")
                    .WithMany("xFlows")
                    .HasForeignKey("xProcessVersionId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.Navigation("xCover");

                b.Navigation("xProcessVersion");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowStep", b =>
            {
                b.HasOne("velvoLix.Model.Cartable.xCover", "xCover")
                    .WithMany("xFlowSteps")
                    .HasForeignKey("xCoverId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("velvoLix.Model.Module.Flow.xFlow", "xFlow")
                    .WithMany("xFlowSteps")
                    .HasForeignKey("xFlowId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xFlowSteps")
                    .HasForeignKey("xGroupId");

                b.HasOne("velvoLix.Model.Module.Process.xNotation", "xNotation")
                    .WithMany("xFlowSteps")
                    .HasForeignKey("xNotationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Flow.xFlowStep", "xParent")
                    .WithMany("xChildren")
                    .HasForeignKey("xParentId");

                b.Navigation("xCover");

                b.Navigation("xFlow");

                b.Navigation("xGroup");

                b.Navigation("xNotation");

                b.Navigation("xParent");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowStepDataHistory", b =>
            {
                b.HasOne("velvoLix.Model.Module.Flow.xFlowStep", "xFlowStep")
                    .WithMany("xFlowStepDataHistories")
                    .HasForeignKey("xFlowStepId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xFlowStep");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowVariable", b =>
            {
                b.HasOne("velvoLix.Model.Module.Flow.xFlow", "xFlow")
                    .WithMany("xFlowVariables")
                    .HasForeignKey("xFlowId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xFlow");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowVariableHistory", b =>
            {
                b.HasOne("velvoLix.Model.Module.Flow.xFlowStep", "xFlowStep")
                    .WithMany("xFlowVariableHistories")
                    .HasForeignKey("xFlowStepId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Flow.xFlowVariable", "xFlowVariable")
                    .WithMany("xFlowVariableHistories")
                    .HasForeignKey("xFlowVariableId")
                    .OnDelete(DeleteBehavior.NoAction)
                    .IsRequired();

                b.Navigation("xFlowStep");

                b.Navigation("xFlowVariable");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFormEntry", b =>
            {
                b.HasOne("velvoLix.Model.Cartable.xCover", "xCover")
                    .WithMany("xFormEntries")
                    .HasForeignKey("xCoverId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Flow.xFlow", "xFlow")
                    .WithMany("xFormEntries")
                    .HasForeignKey("xFlowId");

                b.HasOne("velvoLix.Model.Module.Form.xForm", "xForm")
                    .WithMany("xFormEntries")
                    .HasForeignKey("xFormId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xCover");

                b.Navigation("xFlow");

                b.Navigation("xForm");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xField", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xForm", "xForm")
                    .WithMany("xFields")
                    .HasForeignKey("xFormId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xForm");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xFieldInFieldTab", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xField", "xField")
                    .WithMany("xFieldInFieldTabs")
                    .HasForeignKey("xFieldId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Form.xFieldTab", "xFieldTab")
                    .WithMany("xFieldInFieldTabs")
                    .HasForeignKey("xFieldTabId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xField");

                b.Navigation("xFieldTab");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xForm", b =>
            {
                b.HasOne("velvoLix.Model.Module.Basic.xModule", "xModule")
                    .WithMany("xForms")
                    .HasForeignKey("xModuleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xModule");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xList", b =>
            {
                b.HasOne("velvoLix.Model.Module.Basic.xModule", "xModule")
                    .WithMany("xLists")
                    .HasForeignKey("xModuleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Form.xList", "xParent")
                    .WithMany("xChilds")
                    .HasForeignKey("xParentId");

                b.Navigation("xModule");

                b.Navigation("xParent");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xListItem", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xList", "xList")
                    .WithMany("xListItems")
                    .HasForeignKey("xListId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Form.xListItem", "xParent")
                    .WithMany("xChilds")
                    .HasForeignKey("xParentId");

                b.Navigation("xList");

                b.Navigation("xParent");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Menu.xMenu", b =>
            {
                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xMenus")
                    .HasForeignKey("xWebsiteId");

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Menu.xMenuItem", b =>
            {
                b.HasOne("velvoLix.Model.Module.Menu.xMenu", "xMenu")
                    .WithMany("xMenuItems")
                    .HasForeignKey("xMenuId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xMenu");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotation", b =>
            {
                b.HasOne("velvoLix.Model.Module.Process.xNotation", "xParent")
                    .WithMany("xChildren")
                    .HasForeignKey("xParentId");

                b.HasOne("velvoLix.Model.Module.Process.xProcessVersion", "xProcessVersion")
                    .WithMany("xNotations")
                    .HasForeignKey("xProcessVersionId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xParent");

                b.Navigation("xProcessVersion");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotationParam", b =>
            {
                b.HasOne("velvoLix.Model.Module.Process.xNotation", "xNotation")
                    .WithMany("xNotationParams")
                    .HasForeignKey("xNotationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xNotation");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotationTab", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xFieldTab", "xFieldTab")
                    .WithMany("xNotationTabs")
                    .HasForeignKey("xFieldTabId");

                b.HasOne("velvoLix.Model.Module.Process.xNotation", "xNotation")
                    .WithMany("xNotationTabs")
                    .HasForeignKey("xNotationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xFieldTab");

                b.Navigation("xNotation");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotationTabPermission", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xNotationTabPermissions")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Process.xNotationTab", "xNotationTab")
                    .WithMany("xNotationTabPermissions")
                    .HasForeignKey("xNotationTabId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xGroup");

                b.Navigation("xNotationTab");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xProcessPermission", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xProcessPermissions")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Process.xProcess", "xProcess")
                    .WithMany("xProcessPermissions")
                    .HasForeignKey("xProcessId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xGroup");

                b.Navigation("xProcess");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xProcessVersion", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xForm", "xForm")
                    .WithMany("xProcessVersions")
                    .HasForeignKey("xFormId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Module.Process.xProcess", "xProcess")
                    .WithMany("xProcessVersions")
                    .HasForeignKey("xProcessId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xForm");

                b.Navigation("xProcess");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xMasterPage", b =>
            {
                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xMasterPages")
                    .HasForeignKey("xWebsiteId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xPartialView", b =>
            {
                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xPartialViews")
                    .HasForeignKey("xWebsiteId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewFile", b =>
            {
                b.HasOne("velvoLix.Model.Portal.xWebsiteFolder", "xWebsiteFolder")
                    .WithMany("xViewFiles")
                    .HasForeignKey("xWebsiteFolderId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xWebsiteFolder");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewList", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xForm", "xForm")
                    .WithMany("xViewLists")
                    .HasForeignKey("xFormId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xViewLists")
                    .HasForeignKey("xWebsiteId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xForm");

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewModel", b =>
            {
                b.HasOne("velvoLix.Model.Module.Form.xForm", "xForm")
                    .WithMany("xViewModels")
                    .HasForeignKey("xFormId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xViewModels")
                    .HasForeignKey("xWebsiteId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xForm");

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewPage", b =>
            {
                b.HasOne("velvoLix.Model.Portal.xMasterPage", "xViewTemplate")
                    .WithMany("xViewPages")
                    .HasForeignKey("xViewTemplateId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xViewTemplate");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewPagePermission", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Group.xGroup", "xGroup")
                    .WithMany("xViewPagePermissions")
                    .HasForeignKey("xGroupId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("velvoLix.Model.Portal.xViewPage", "xViewPage")
                    .WithMany("xViewPagePermissions")
                    .HasForeignKey("xViewPageId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xGroup");

                b.Navigation("xViewPage");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xWebsiteFolder", b =>
            {
                b.HasOne("velvoLix.Model.Portal.xWebsiteFolder", "xParent")
                    .WithMany("xChildren")
                    .HasForeignKey("xParentId")
                    .OnDelete(DeleteBehavior.NoAction);

                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xWebsiteFolders")
                    .HasForeignKey("xWebsiteId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xParent");

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Security.xBlockUser", b =>
            {
                b.HasOne("velvoLix.Model.Infrastructure.Org.xPeople", "BlockedBy")
                    .WithMany("xBlockedUsers")
                    .HasForeignKey("BlockedById");

                b.HasOne("velvoLix.Model.Infrastructure.Org.xPeople", "UnblockedBy")
                    .WithMany("xUnBlockedUsers")
                    .HasForeignKey("UnblockedById");

                b.HasOne("velvoLix.Model.Infrastructure.Org.xPeople", "xPeople")
                    .WithMany("xBlockUsers")
                    .HasForeignKey("xPeopleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("BlockedBy");

                b.Navigation("UnblockedBy");

                b.Navigation("xPeople");
            });

            modelBuilder.Entity("velvoLix.Model.Security.xLogin", b =>
            {
                b.HasOne("velvoLix.Model.Security.xLogin", "xParent")
                    .WithMany("xChildes")
                    .HasForeignKey("xParentId");

                b.HasOne("velvoLix.Model.Infrastructure.Org.xPeople", "xPeople")
                    .WithMany("xLogins")
                    .HasForeignKey("xPeopleId");

                b.HasOne("velvoLix.Model.xWebsite", "xWebsite")
                    .WithMany("xLogins")
                    .HasForeignKey("xWebsiteId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("xParent");

                b.Navigation("xPeople");

                b.Navigation("xWebsite");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.Message.xMessage", b =>
            {
                b.Navigation("xChildren");

                b.Navigation("xMessageAttachments");

                b.Navigation("xMessageReferences");
            });

            modelBuilder.Entity("velvoLix.Model.Cartable.xCover", b =>
            {
                b.Navigation("ReceivedxMessageBox");

                b.Navigation("SendedxMessageBox");

                b.Navigation("xFlowSteps");

                b.Navigation("xFlows");

                b.Navigation("xFormEntries");

                b.Navigation("xNotifications");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Faq.xFaq", b =>
            {
                b.Navigation("xFaqItems");

                b.Navigation("xFaqPermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Group.xGroup", b =>
            {
                b.Navigation("FromxMessagePermissions");

                b.Navigation("ToxMessagePermissions");

                b.Navigation("xDashboardPermissions");

                b.Navigation("xFaqPermissions");

                b.Navigation("xFlowSteps");

                b.Navigation("xInGroups");

                b.Navigation("xNotationTabPermissions");

                b.Navigation("xPagePermissions");

                b.Navigation("xProcessPermissions");

                b.Navigation("xReportPermissions");

                b.Navigation("xViewPagePermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrg", b =>
            {
                b.Navigation("xOrgCategories");

                b.Navigation("xOrgUnits");

                b.Navigation("xVariables");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgCategory", b =>
            {
                b.Navigation("xOrgPosts");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgPost", b =>
            {
                b.Navigation("xCovers");

                b.Navigation("xVariables");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xOrgUnit", b =>
            {
                b.Navigation("xChildren");

                b.Navigation("xOrgPosts");

                b.Navigation("xVariables");
            });

            modelBuilder.Entity("velvoLix.Model.Infrastructure.Org.xPeople", b =>
            {
                b.Navigation("xBlockUsers");

                b.Navigation("xBlockedUsers");

                b.Navigation("xCovers");

                b.Navigation("xLogins");

                b.Navigation("xUnBlockedUsers");

                b.Navigation("xVariables");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xModule", b =>
            {
                b.Navigation("xDashboards");

                b.Navigation("xForms");

                b.Navigation("xLists");

                b.Navigation("xModuleInWebsites");

                b.Navigation("xPages");

                b.Navigation("xReports");

                b.Navigation("xVariables");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Basic.xPage", b =>
            {
                b.Navigation("xPagePermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xDashboard", b =>
            {
                b.Navigation("xDashboardPermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Data.xReport", b =>
            {
                b.Navigation("XReportActions");

                b.Navigation("xReportColumns");

                b.Navigation("xReportPermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlow", b =>
            {
                b.Navigation("xFlowSteps");

                b.Navigation("xFlowVariables");

                b.Navigation("xFormEntries");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowStep", b =>
            {
                b.Navigation("xChildren");

                b.Navigation("xFlowStepDataHistories");

                b.Navigation("xFlowStepFiles");

                b.Navigation("xFlowVariableHistories");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Flow.xFlowVariable", b =>
            {
                b.Navigation("xFlowVariableHistories");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xField", b =>
            {
                b.Navigation("xFieldInFieldTabs");

                b.Navigation("xModuleFiles");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xFieldTab", b =>
            {
                b.Navigation("xFieldInFieldTabs");

                b.Navigation("xNotationTabs");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xForm", b =>
            {
                b.Navigation("xFields");

                b.Navigation("xFormEntries");

                b.Navigation("xProcessVersions");

                b.Navigation("xReports");

                b.Navigation("xViewLists");

                b.Navigation("xViewModels");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xList", b =>
            {
                b.Navigation("xChilds");

                b.Navigation("xListItems");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Form.xListItem", b =>
            {
                b.Navigation("xChilds");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Menu.xMenu", b =>
            {
                b.Navigation("xMenuItems");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotation", b =>
            {
                b.Navigation("xChildren");

                b.Navigation("xFlowSteps");

                b.Navigation("xNotationParams");

                b.Navigation("xNotationTabs");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xNotationTab", b =>
            {
                b.Navigation("xNotationTabPermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xProcess", b =>
            {
                b.Navigation("xProcessPermissions");

                b.Navigation("xProcessVersions");
            });

            modelBuilder.Entity("velvoLix.Model.Module.Process.xProcessVersion", b =>
            {
                b.Navigation("xFlows");

                b.Navigation("xNotations");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xMasterPage", b =>
            {
                b.Navigation("xViewPages");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xViewPage", b =>
            {
                b.Navigation("xViewPagePermissions");
            });

            modelBuilder.Entity("velvoLix.Model.Portal.xWebsiteFolder", b =>
            {
                b.Navigation("xChildren");

                b.Navigation("xViewFiles");
            });

            modelBuilder.Entity("velvoLix.Model.Security.xLogin", b =>
            {
                b.Navigation("xChildes");

                b.Navigation("xDataTrackings");

                b.Navigation("xLogs");
            });

            modelBuilder.Entity("velvoLix.Model.xWebsite", b =>
            {
                b.Navigation("xLogins");

                b.Navigation("xMasterPages");

                b.Navigation("xMenus");

                b.Navigation("xModuleInWebsites");

                b.Navigation("xPartialViews");

                b.Navigation("xViewLists");

                b.Navigation("xViewModels");

                b.Navigation("xWebsiteFolders");
            });
#pragma warning restore 612, 618
        }
    }
}
