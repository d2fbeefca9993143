// Stand-in for Stimulsoft Reports (commercial report renderer, not served here). A plain stand-in with
// no layout engine: only the members src/xLogic/ServiceTools/Common/xPrintFormatTool.cs and
// src/xLogic/Parser/xParser.cs call. Load keeps the template text and reads from a JSON template
// its ReportName and Dictionary.DataSources [{Name, NameInSource, Columns:[{Name, NameInSource}]}] and
// Dictionary.Variables [{Name, Value}] (arrays, or objects keyed by index); other templates keep only
// their text. Render lists the report name, the variables and the registered data rows; the Word
// export writes that listing as a minimal .docx, the PDF export as a one-page PDF.
using System.Data;
using System.IO.Compression;
using System.Security;
using System.Text;
using System.Text.Json.Nodes;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        public string ReportName { get; set; } = "Report";
        public string TemplateText { get; private set; } = "";
        public List<StiDataSource> DataSources { get; } = new();
        public StiDictionary Dictionary { get; } = new();
        public Dictionary<string, DataTable> RegisteredData { get; } = new();
        /// <summary>
        /// Stimulsoft's StiReport keeps rendered pages, not a RenderedLines list; here the list
        /// holds at least two lines once Render has run, so the export services below call Render
        /// only for a report that was never rendered.
        /// </summary>
        public List<string> RenderedLines { get; private set; } = new();

        public void Load(byte[] template)
        {
            TemplateText = Encoding.UTF8.GetString(template);
            JsonNode? root;
            try { root = JsonNode.Parse(TemplateText); } catch (System.Text.Json.JsonException) { return; }
            if (root is not JsonObject) return;
            ReportName = (string?)root["ReportName"] ?? ReportName;
            foreach (var source in Items(root["Dictionary"]?["DataSources"]))
                DataSources.Add(new StiDataSource
                {
                    Name = (string?)source["Name"] ?? "",
                    NameInSource = (string?)source["NameInSource"] ?? "",
                    Columns = Items(source["Columns"]).Select(a => new StiDataColumn { Name = (string?)a["Name"] ?? "", NameInSource = (string?)a["NameInSource"] ?? (string?)a["Name"] ?? "" }).ToList()
                });
            foreach (var variable in Items(root["Dictionary"]?["Variables"]))
                Dictionary.Variables.Add(new StiVariable { Name = (string?)variable["Name"] ?? "", Value = variable["Value"]?.ToString() ?? "" });
        }

        private static IEnumerable<JsonNode> Items(JsonNode? node) => node switch
        {
            JsonArray array => array.OfType<JsonNode>(),
            JsonObject obj => obj.Select(a => a.Value).OfType<JsonNode>(),
            _ => []
        };

        public void RegData(string name, DataTable data) => RegisteredData[name] = data;

        public object? this[string name]
        {
            get => Dictionary.Variables.FirstOrDefault(a => a.Name == name)?.ValueObject;
            set
            {
                var variable = Dictionary.Variables.FirstOrDefault(a => a.Name == name);
                if (variable is null) Dictionary.Variables.Add(variable = new StiVariable { Name = name });
                variable.ValueObject = value;
                variable.Value = value?.ToString() ?? "";
            }
        }

        public void Render()
        {
            var lines = new List<string> { "Report: " + ReportName, "Variables:" };
            lines.AddRange(Dictionary.Variables.Select(a => $"  {a.Name} = {a.Value}"));
            foreach (var (name, table) in RegisteredData)
            {
                lines.Add("Data: " + name);
                lines.Add("  " + string.Join(" | ", table.Columns.Cast<DataColumn>().Select(a => a.ColumnName)));
                lines.AddRange(table.Rows.Cast<DataRow>().Select(row => "  " + string.Join(" | ", row.ItemArray.Select(a => a?.ToString()))));
            }
            RenderedLines = lines;
        }
    }
}

namespace Stimulsoft.Report.Dictionary
{
    public class StiDictionary
    {
        public List<StiVariable> Variables { get; } = new();
    }

    public class StiVariable
    {
        public string Name { get; set; } = "";
        public string Value { get; set; } = "";
        public object? ValueObject { get; set; }
    }

    public class StiDataSource
    {
        public string Name { get; set; } = "";
        public string NameInSource { get; set; } = "";
        public List<StiDataColumn> Columns { get; set; } = new();

        public string GetNameInSource() => NameInSource;
    }

    public class StiDataColumn
    {
        public string Name { get; set; } = "";
        public string NameInSource { get; set; } = "";
    }
}

namespace Stimulsoft.Report.Export
{
    public class StiWordExportService
    {
        public void ExportWord(StiReport report, Stream stream)
        {
            if (report.RenderedLines.Count == 0) report.Render();
            using var zip = new ZipArchive(stream, ZipArchiveMode.Create, leaveOpen: true);
            void Add(string path, string xml)
            {
                using var writer = new StreamWriter(zip.CreateEntry(path).Open(), new UTF8Encoding(false));
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
            }
            Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
            Add("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
            Add("word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" +
                string.Concat(report.RenderedLines.Select(a => $"<w:p><w:r><w:t xml:space=\"preserve\">{SecurityElement.Escape(a)}</w:t></w:r></w:p>")) +
                "</w:body></w:document>");
        }
    }

    public class StiPdfExportService
    {
        /// <summary>
        /// One page in Helvetica; characters outside Latin-1 show as '?' on the page, and the whole
        /// listing is kept as Unicode in the document's Subject.
        /// </summary>
        public void ExportPdf(StiReport report, Stream stream)
        {
            if (report.RenderedLines.Count == 0) report.Render();
            static string Text(string s) => new string(s.Select(c => c > 255 ? '?' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            static string Unicode(string s) => "<FEFF" + Convert.ToHexString(Encoding.BigEndianUnicode.GetBytes(s)) + ">";
            var content = "BT /F1 10 Tf 40 800 Td 12 TL\n" + string.Concat(report.RenderedLines.Select(a => $"({Text(a)}) Tj T*\n")) + "ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                $"<< /Length {Encoding.Latin1.GetByteCount(content)} >>\nstream\n{content}\nendstream",
                $"<< /Title {Unicode(report.ReportName)} /Subject {Unicode(string.Join("\n", report.RenderedLines))} >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(a => pdf.Append($"{a:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R /Info 6 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            var bytes = Encoding.Latin1.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
