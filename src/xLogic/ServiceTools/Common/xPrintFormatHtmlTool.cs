/*
 * Renders an HTML print format to PDF bytes with headless Chromium through Playwright. Filter text
 * is turned into variable-setting calls. These are prefixed, together with the page set model, to
 * the body, header and footer before each is run through the expression parser. Only the "pdf"
 * export type produces output; any other type yields a failed BadRequest result, after the parsing
 * has already run.
 */
using System.Net;
using xBasic.Common;
using xBasic.Date;
using xBasic.Interface;
using velvoLix.Basic;
using velvoLix.Model.Common;
using velvoLix.Model.Infrastructure;
using velvoLix.Service.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.Playwright;
using Microsoft.IdentityModel.Tokens;

namespace xLogic.ServiceTools.Common;

public static class xPrintFormatHtmlTool
{
    public static async Task<xResult> exportTo(this xPrintFormat_html pf, string exportType, string filters,
        xContext _context, HttpContext httpContext, bool bg = true)
    {
        // فیلتر
        var filter = "";
        // Each ';'-separated item is either name=value or a bare value taken as Id, so "a=1;7"
        // becomes xSetVar("a", "1")xSetVar("Id", "7"). Only the text between the first and second
        // '=' is used as the value.
        if (!filters.IsNullOrEmpty())
        {
            foreach (var item in filters.Split(';'))
            {
                filter +=
                    $"xSetVar(\"{(item.Split('=').Count() > 1 ? item.Split('=')[0].Trim() : "Id")}\", \"{(item.Split('=').Count() > 1 ? item.Split('=')[1].Trim() : item.Trim())}\")";
            }
        }

        filter += pf.GetPageSetModel();
        //سیستم و صفحه
        string html =
            Parser.xParser.ProcessInput(filter + pf.Data, _context, new ShamsiDateConvertor(), httpContext,
                false, false);
        string header =
            Parser.xParser.ProcessInput(filter + pf.Header, _context, new ShamsiDateConvertor(), httpContext,
                false, false);
        string footer =
            Parser.xParser.ProcessInput(filter + pf.Footer, _context, new ShamsiDateConvertor(), httpContext,
                false, false);

        byte[] exportBytes;
        if (exportType == "pdf")
        {
            using var playwright = await Playwright.CreateAsync();
            // An empty configured path passes null, which leaves Playwright to use its own
            // browser.
            await using var browser = await playwright.Chromium.LaunchAsync(new BrowserTypeLaunchOptions
            {
                ExecutablePath = xAppSettings.Chromium_ExecutablePath.IsNullOrEmpty() ? null : xAppSettings.Chromium_ExecutablePath,
                Headless = true,
                Args = new[]
                {
                    "--no-sandbox",
                    "--disable-dev-shm-usage"
                }
            });
            await using var context = await browser.NewContextAsync(new BrowserNewContextOptions()
            {
                Locale = "fa-IR"
            });
            var page = await context.NewPageAsync();
            // Loading the content may take up to 240000 ms while waiting for the network to go
            // idle, and a further fixed 2000 ms pause follows before printing.
            await page.SetContentAsync(html, new PageSetContentOptions()
                { WaitUntil = WaitUntilState.NetworkIdle, Timeout = 240000 });
            await page.WaitForTimeoutAsync(2000);

            // pageMargin must hold Top, Bottom, Left and Right as name:value pairs separated by
            // ';'. A missing name throws on lookup below, and a repeated name throws in
            // ToDictionary.
            Dictionary<string, string> pageMargin = pf.pageMargin.Split(';')
                .Where(a => a.Contains(":")).ToDictionary(a => a.Split(":")[0].Trim(), a => a.Split(":")[1].Trim());
            exportBytes = await page.PdfAsync(new PagePdfOptions()
            {
                Format = pf.pageSize,
                PrintBackground = bg,
                DisplayHeaderFooter = !pf.Header.IsNullOrEmpty() || !pf.Footer.IsNullOrEmpty(),
                Margin = new()
                {
                    Top = pageMargin["Top"],
                    Bottom = pageMargin["Bottom"],
                    Left = pageMargin["Left"],
                    Right = pageMargin["Right"]
                },
                HeaderTemplate = header,
                FooterTemplate = footer
            });
        }
        else
        {
            return new xResult()
            {
                IsSucced = false,
                StatusCode = HttpStatusCode.BadRequest,
                Description = "نوع خروجی نامعتبر است",
                Data = null
            };
        }

        return new xResult()
        {
            IsSucced = true,
            StatusCode = HttpStatusCode.OK,
            Description = "عملیات با موفقیت انجام شد",
            Data = exportBytes
        };
    }
}
