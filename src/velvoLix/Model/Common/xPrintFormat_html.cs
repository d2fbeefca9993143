/*
 * HTML print template tied to a module, holding a title, a description, page size and margin
 * strings, header and footer snippets, and a full default HTML document in Data that lays each
 * page out as one table. It links to its module and to a report through two navigations, and both
 * use the inverse name xPrintFormat_htmls.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;

namespace velvoLix.Model.Common
{
    [Display(Name = "قالب چاپی")]
    [Table("tbl_cmn_xPrintFormatHtml")]
    public class xPrintFormat_html : xPageModel
    {
        #region Properties
     
        /// <summary>
        /// Non-nullable, so every template belongs to one module.
        /// </summary>
        [ForeignKey("xModule")]
        [Display(Name = "ماژول")]
        public Guid xModuleId { get; set; }

        [Display(Name = "توضیحات")]
        public string Description { get; set; }
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "سایز صفحه")]
        public string pageSize { get; set; } = string.Empty;

        /// <summary>
        /// The default is one string of the form "Top:Npx; Bottom:Npx; Left:Npx; Right:Npx;" with
        /// all four sides at zero. It is plain text and is not parsed here.
        /// </summary>
        [Display(Name = "مارجین صفحه")]
        public string pageMargin { get; set; } = "Top:0px; Bottom:0px; Left:0px; Right:0px;";

        /// <summary>
        /// The default document is right-to-left, loads a web font from the site's fonts folder,
        /// and sets A4 pages with zero page margin. Under print media the thead and tfoot of the
        /// paged table repeat on every page, the last footer row is fixed 28px above the page
        /// bottom, and the content div gets 25px side margins. Two watermark rules, one for text
        /// and one for an image, are left commented out, and HTML comments mark where the header,
        /// footer and body go.
        /// </summary>
        [Display(Name = "قالب")]
        public string Data { get; set; } = "<!doctype html>\n<html lang='fa' dir='rtl'>\n<head>\n<meta charset='utf-8' />\n<meta http-equiv='X-UA-Compatible' content='IE=edge' />\n<meta name='viewport' content='width=device-width, initial-scale=1' />\n<title></title>\n<style>\n    @font-face {\n        font-family: 'Vazirmatn';\n        src: url('/dist/fonts/vazirmatn/Vazirmatn-FD-Light.woff2') format('woff2');\n        font-style: normal;\n    }\n\n    html, body {\n        margin:0; padding:0; direction: rtl; font-family: Vazirmatn;\n        font-size: 12px; color:#222;\n    }\n\n    /* واترمارک صفحه (پس\u200Cزمینه متن) */\n    /* body::before {\n        content: 'CONFIDENTIAL';\n        position: fixed;\n        top: 40%;\n        left: 50%;\n        transform: translate(-50%, -50%) rotate(-25deg);\n        font-size: 72px;\n        opacity: 0.07;\n        pointer-events: none;\n        z-index: 0;\n    } */\n\n    /* واترمارک صفحه (پس\u200Cزمینه تصوویر) */\n    /* body::before {\n      content: '';\n      position: fixed;\n      top: 50%;\n      left: 50%;\n      transform: translate(-50%, -50%) rotate(-25deg);\n      width: 200px;\n      height: 200px;\n      background-image: url('');\n      background-size: cover; \n      opacity: 1;\n      pointer-events: none;\n      z-index: 0;\n    } */\n\n    .no-break { page-break-inside: avoid; break-inside: avoid; }\n\n    @page {\n      size: A4;\n      margin: 0;\n    }\n\n    table.paged {\n      width:100%;\n      border-collapse: collapse;\n      page-break-after: auto;\n    }\n\n    /* مرزبندی (اختیاری) */\n    .paged th, .paged td { border:1px solid #dddddd00; padding:8px 10px; }\n    .paged thead th { background:#f7f7f700; }\n    .paged tfoot td { background:#fafafa00; }\n\n    @media print {\n      thead { display: table-header-group; }\n      tfoot {\n        display: table-footer-group;\n        height: 160px;\n        bottom: 0;\n        left: 0;\n        right: 0;\n        text-align: center;\n        padding: 10px 0;\n      }\n      tfoot tr:last-child td {\n        position: fixed;\n        bottom: 28px;\n        left: 0;\n        right: 0;\n      }\n      tbody { height: auto;}\n      tr, td { page-break-inside: auto; }\n      .content { white-space: normal; margin-left: 25px; margin-right: 25px; }\n    }\n\n    .pre {\n      white-space: pre-wrap;  \n      word-wrap: break-word;  \n    }\n</style>\n</head>\n<body>\n    <table class=\"paged\">\n    <thead>\n      <tr class=\"page-header\">\n        <th colspan=\"1\">\n          <div class=\"\">\n            <!-- در اینجا هدر صغحه قرار می\u200Cگیرد -->\n          </div>\n        </th>\n      </tr>\n    </thead>\n\n    <tfoot>\n      <tr class=\"page-footer\">\n        <td>\n          <!-- در اینجا فوتر صغحه قرار می\u200Cگیرد -->\n        </td>\n      </tr>\n    </tfoot>\n\n    <tbody>\n      <tr>\n        <td>\n          <div class=\"content\">\n            <!-- در اینجا بدنه صغحه قرار می\u200Cگیرد -->\n        </td>\n      </tr>\n    </tbody>\n  </table>\n</body>\n</html>";



        /// <summary>
        /// Header and Footer start empty and are kept apart from Data, which has its own header and
        /// footer slots.
        /// </summary>
        [Display(Name = "هدر")]
        public string Header { get; set; } = string.Empty;

        [Display(Name = "فوتر")]
        public string Footer { get; set; } = string.Empty;

        #endregion

        #region Relational Properties

        [InverseProperty("xPrintFormat_htmls")]
        public virtual xModule? xModule { get; set; }


        /// <summary>
        /// This navigation, named xModel, points to an xReport and shares the inverse name used by
        /// the xModule navigation.
        /// </summary>
        [InverseProperty("xPrintFormat_htmls")]
        public virtual xReport? xModel { get; set; }

        #endregion
    }
}
