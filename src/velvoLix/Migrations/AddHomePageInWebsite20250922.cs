/*
 * Moves each website's inline home page HTML, CSS and JavaScript out of tbl_prtl_xWebsite into new
 * tbl_mdl_xPage rows, then links each website to its page through a new xHomePageId foreign key.
 * Up copies the data first, drops the old columns, adds the new ones, and finally resolves the
 * links. It uses the website Id, written into the page's Url, as a temporary join key. Down
 * removes the link columns and re-adds the three text columns empty; it does not copy page content
 * back.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250922112034_AddHomePageInWebsite-20250922")]
    public partial class AddHomePageInWebsite20250922 : Migration
    {
        /// <summary>
        /// The insert must run before the DropColumn calls, or the home page code would be lost
        /// with its columns.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            // One page is created per website that has at least one of the three code columns set;
            // websites with all three NULL get no page. Url holds the website Id as text so the
            // final update can find the page again. xModuleId takes the single Id that top 1
            // returns from tbl_mdl_xModule, and is NULL if that table is empty.
            migrationBuilder.Sql(@"insert into tbl_mdl_xPage (
   Id
  ,xModuleId
  ,Title
  ,CssScript
  ,HtmlScript
  ,JavaScript
  ,CreatedOn
  ,UpdatedOn
  ,RemovedOn
  ,IsRemoved
  ,IsEnable
  ,Url
  ,CssImports
  ,JavaScriptImports
  ,Category
  ,Icon
  ,ShowInSiteMap
  ,ModelColumns
  ,ModelCondition
  ,ModelConditionValue
  ,xModelId
) SELECT 
   newid() AS Id
  ,(select top 1 Id from tbl_mdl_xModule) AS xModuleId
  ,concat(N'صفحه نخست وبسایت ', tbl_prtl_xWebsite.Title) AS Title
  ,HomePageCSSCode AS CssScript   
  ,HomePageHTMLCode AS HtmlScript 
  ,HomePageJSCode AS JavaScript   
  ,getutcdate() AS CreatedOn      
  ,NULL AS UpdatedOn              
  ,tbl_prtl_xWebsite.RemovedOn AS RemovedOn  
  ,tbl_prtl_xWebsite.IsRemoved  AS IsRemoved
  ,1  AS IsEnable                
  ,Convert(NVARCHAR(MAX), tbl_prtl_xWebsite.Id) AS Url                    
  ,NULL AS CssImports            
  ,NULL AS JavaScriptImports     
  ,N'صفحه نخست وبسایت' AS Category
  ,NULL AS Icon                   
  ,''  AS ShowInSiteMap           
  ,NULL AS ModelColumns           
  ,NULL AS ModelCondition         
  ,NULL AS ModelConditionValue    
  ,NULL AS xModelId               
FROM tbl_prtl_xWebsite where HomePageHTMLCode is not null OR HomePageCSSCode is not null or HomePageJSCode is not null");

            migrationBuilder.DropColumn(
                name: "HomePageCSSCode",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "HomePageHTMLCode",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "HomePageJSCode",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.AddColumn<string>(
                name: "DynamicHomePageId",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);

            // Existing websites get false here, since a non-null bit column needs a default for
            // rows already present.
            migrationBuilder.AddColumn<bool>(
                name: "IsDynamicHomePage",
                table: "tbl_prtl_xWebsite",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<Guid>(
                name: "xHomePageId",
                table: "tbl_prtl_xWebsite",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xWebsite_xHomePageId",
                table: "tbl_prtl_xWebsite",
                column: "xHomePageId");

            migrationBuilder.AddForeignKey(
                name: "FK_tbl_prtl_xWebsite_tbl_mdl_xPage_xHomePageId",
                table: "tbl_prtl_xWebsite",
                column: "xHomePageId",
                principalTable: "tbl_mdl_xPage",
                principalColumn: "Id");

            // For a website with Id G, the page whose Url equals G as text is linked into
            // xHomePageId. The second statement then sets that Url to N'', so the join key does
            // not stay in the page data. Websites with no matching page keep xHomePageId as NULL.
            migrationBuilder.Sql(@"update tbl_prtl_xWebsite set xHomePageId = (select top 1 tbl_mdl_xPage.Id from tbl_mdl_xPage where Url = convert(nvarchar(max), tbl_prtl_xWebsite.Id))
update tbl_mdl_xPage set Url = N'' where Url in (select convert(nvarchar(max), tbl_prtl_xWebsite.Id) AS Id from tbl_prtl_xWebsite)");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key and its index depend on xHomePageId, so they are dropped before that
            // column.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_prtl_xWebsite_tbl_mdl_xPage_xHomePageId",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropIndex(
                name: "IX_tbl_prtl_xWebsite_xHomePageId",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "IsDynamicHomePage",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "xHomePageId",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "DynamicHomePageId",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.AddColumn<string>(
                name: "HomePageJSCode",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HomePageCSSCode",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HomePageHTMLCode",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);


        }
    }
}
