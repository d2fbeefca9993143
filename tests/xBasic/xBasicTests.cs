/*
 * Unit tests for the xBasic helper library, with no database involved. They cover password
 * hashing, purpose-bound encryption, filter text turned into WHERE clauses, ordering of filter
 * options, and ISO 8601 durations. They also cover Persian digits, Shamsi dates, Excel workbooks,
 * zip extraction, the SSL checker and column references. Each test calls the extension or static
 * methods directly and compares exact output text, so any change to an output format breaks the
 * matching assertion.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using xBasic.Collection;
using xBasic.Convert;
using xBasic.Date;
using xBasic.Encryption;
using xBasic.Tools;
using xBasic.xFile;
using Xunit;

namespace tests.xBasic;

public class xBasicTests
{
    [Fact]
    public void Password_hash_verifies_with_its_salt_and_the_legacy_md5_path()
    {
        // GetHashOf hands back a fresh salt through out, and VerifyPassword needs that same salt
        // to match.
        var hash = "s3cret".GetHashOf(out var salt);
        Assert.True("s3cret".VerifyPassword(hash, salt));
        Assert.False("wrong".VerifyPassword(hash, salt));
        // An empty password gives an empty hash rather than a hash of nothing.
        Assert.Equal("", "".GetHashOf(out _));

        // A plain uppercase hex MD5 digest with a null salt must still verify through the unsalted
        // path.
        var md5 = Convert.ToHexString(MD5.HashData("old"u8.ToArray()));
        Assert.True("old".VerifyPassword(md5, null!));
        Assert.False("new".VerifyPassword(md5, null!));
        // The overload without a salt returns a fixed 64-character value.
        Assert.Equal(64, "x".GetHashOf().Length);
    }

    [Fact]
    public void Encrypt_round_trips_only_under_its_own_purpose()
    {
        // The ciphertext is bound to its purpose, so decrypting with GroupValue must throw a
        // CryptographicException.
        var cipher = "09121234567".Encrypt(xEncryptPurpose.PeopleValue);
        Assert.NotEqual("09121234567", cipher);
        Assert.Equal("09121234567", cipher.Decrypt(xEncryptPurpose.PeopleValue));
        Assert.ThrowsAny<CryptographicException>(() => cipher.Decrypt(xEncryptPurpose.GroupValue));
        // Encryption keys are persisted as files under ./config/keys, and at least one must exist
        // after encrypting.
        Assert.True(Directory.EnumerateFiles("./config/keys").Any());
    }

    [Fact]
    public void Filter_text_becomes_a_parameterised_where()
    {
        var p = new Dictionary<string, string>();
        // Each condition's parameter name is its column plus its position: Name_0, Age_1. ":"
        // means a contains-LIKE, "|gte|" means >=, and a comma joins conditions with AND.
        Assert.Equal("[Name] LIKE '%' + @Name_0 + '%' AND [Age] >= @Age_1", "Name:ali,Age|gte|18".FilterToQuery(p));
        Assert.Equal("ali", p["Name_0"]);
        Assert.Equal("18", p["Age_1"]);

        p.Clear();
        // List values are split on ";" and get a sub-index (City_0_0, City_0_1). "between" takes
        // the next two values, and OR joins conditions as written.
        Assert.Equal("[City] IN (@City_0_0,@City_0_1) OR [Age] BETWEEN @Age_1_0 AND @Age_1_1", "City|in|a;b OR Age|between|1|9".FilterToQuery(p));
        Assert.Equal(["a", "b", "1", "9"], p.Values);

        p.Clear();
        // The JSON array form builds the same clauses, and the numeric 5 is stored as the string
        // "5".
        Assert.Equal("[Title] = @Title_0 AND [Score] < @Score_1", """[{"field":"Title","operatorToken":"eq","value":"x"},{"field":"Score","operatorToken":"lt","value":5}]""".FilterToQuery(p));
        Assert.Equal("5", p["Score_1"]);

        p.Clear();
        // The shorthand ">=" is also accepted with a space before the value.
        Assert.Equal("[Age] >= @Age_0", "Age>= 18".FilterToQuery(p));
        p.Clear();
        // A value containing ":", "?" and "=" stays one value after "|eq|".
        Assert.Equal("[FirstName] = @FirstName_0 AND [Website] = @Website_1", "FirstName|eq|Malikeh,Website|eq|https://shop.example.ir/?ref=12".FilterToQuery(p));
        Assert.Equal(["Malikeh", "https://shop.example.ir/?ref=12"], p.Values);
        // FilterToTextQuery inlines literals instead of parameters, doubling single quotes: a'b
        // becomes a''b inside the LIKE.
        Assert.Equal("([Age] > 3) AND [Name] LIKE '%a''b%'", "(Age|gt|3) AND Name:a'b".FilterToTextQuery());
        // The outer quotes around a value are stripped, and the inner quote is doubled.
        Assert.Equal("[Name] = 'O''Brien'", "Name|eq|'O'Brien'".FilterToTextQuery());

        p.Clear();
        // Quotes around 'ali' are removed before the value goes into the parameter.
        Assert.Equal("[Age] > @Age_0 AND [Name] = @Name_1", "Age>3,Name = 'ali'".FilterToQuery(p));
        Assert.Equal(["3", "ali"], p.Values);
        p.Clear();
        // A lowercase "and" inside a value doesn't split the condition, and parentheses inside a
        // value aren't read as grouping.
        Assert.Equal("[Unit] LIKE '%' + @Unit_0 + '%' OR ([Title] = @Title_1)", "Unit:Research and Development OR (Title|eq|Tom (Jr))".FilterToQuery(p));
        Assert.Equal(["Research and Development", "Tom (Jr)"], p.Values);
    }

    [Fact]
    public void A_malformed_filter_is_refused()
    {
        var p = new Dictionary<string, string>();
        // Broken JSON and an unclosed parenthesis are FormatExceptions, while an unknown operator
        // is a NotSupportedException.
        Assert.Throws<FormatException>(() => "[{bad json".FilterToQuery(p));
        Assert.Throws<FormatException>(() => "(Age|gt|3".FilterToQuery(p));
        Assert.Throws<NotSupportedException>(() => "Age|around|3".FilterToQuery(p));
        // Text with no recognised operator is refused, while empty text gives an empty clause.
        Assert.Throws<FormatException>(() => "Title IS NOT NULL".FilterToQuery(p));
        Assert.Equal("", "".FilterToQuery(p));
    }

    [Fact]
    public void CustomSort_keeps_conditions_then_the_first_order_and_the_first_page()
    {
        var where = new xFilterOption { PropertyName = "a" };
        var order1 = new xFilterOption { FilterOperator = FilterOperator.OrderByDesc };
        var order2 = new xFilterOption { FilterOperator = FilterOperator.OrderBy };
        var page = new xFilterOption { FilterOperator = FilterOperator.PagingOffsetRows };
        var top = new xFilterOption { FilterOperator = FilterOperator.Top };
        // From page, order1, where, order2, top the result is where, top, order1, page. Conditions
        // come first, then Top, then the first ordering, then paging, and the second ordering is
        // dropped.
        Assert.Equal([where, top, order1, page], new List<xFilterOption> { page, order1, where, order2, top }.CustomSort());
    }

    [Fact]
    public void Iso8601_durations()
    {
        // The expected value counts a year as 365 days and each month as 30: 365 + 60 + 3 = 428
        // days, plus 4h 5m 6s.
        Assert.Equal(new TimeSpan(365 + 60 + 3, 4, 5, 6), TimeSpanConvert.ParseIso8601Duration("P1Y2M3DT4H5M6S"));
        Assert.Equal(TimeSpan.FromMinutes(30), TimeSpanConvert.ParseIso8601Duration("PT30M"));
        Assert.Equal(TimeSpan.Zero, TimeSpanConvert.ParseIso8601Duration(""));
        Assert.Throws<FormatException>(() => TimeSpanConvert.ParseIso8601Duration("30 minutes"));
        // Week units aren't supported, and text that isn't ISO 8601 throws as well.
        Assert.Throws<FormatException>(() => TimeSpanConvert.ParseIso8601Duration("P1W"));
        // The Test variant returns a failed result instead of throwing, and on success its
        // Description holds a Persian rendering of the duration.
        Assert.False(TimeSpanConvert.ParseIso8601DurationTest("soon").IsSucced);
        Assert.False(TimeSpanConvert.ParseIso8601DurationTest("P1W").IsSucced);
        Assert.Equal("2 روز 3 ساعت  بعد", TimeSpanConvert.ParseIso8601DurationTest("P2DT3H").Description);
    }

    [Fact]
    public void Digits_between_persian_and_latin()
    {
        // Only digits are mapped to their Persian forms and back; the slashes are left as they
        // are.
        Assert.Equal("۱۴۰۳/۰۱/۰۹", "1403/01/09".ToPersianNumbers());
        Assert.Equal("1403/01/09", "۱۴۰۳/۰۱/۰۹".ToGlobalNumbers());
        Assert.Matches("^[0-9]{6}$", Number.GenerateNumber(6));
    }

    [Fact]
    public void Shamsi_dates_both_ways()
    {
        var convertor = new ShamsiDateConvertor();
        // 20 March 2024 is 1403/01/01, and the time of day is carried through in both directions.
        var nowruz = new DateTime(2024, 3, 20, 14, 5, 9);
        Assert.Equal("1403/01/01 14:05:09", convertor.ToText(nowruz));
        Assert.Equal(nowruz, convertor.ToDateTime("1403/01/01 14:05:09"));
        // Persian digits are accepted, and a date without a time yields midnight.
        Assert.Equal(new DateTime(2025, 3, 20), convertor.ToDateTime("۱۴۰۳/۱۲/۳۰"));
        // 19 March 2024 is still year 1402, in its fourth season.
        Assert.Equal("1402", convertor.ToDateYear(new DateTime(2024, 3, 19)));
        Assert.Equal("4", convertor.ToDateSeason(new DateTime(2024, 3, 19)));
        Assert.Equal("2", convertor.ToWeekNu(new DateTime(2024, 3, 27)));
        Assert.Equal("چهارشنبه 1 فروردین 1403", convertor.ToToFullText(nowruz));
        Assert.Matches(@"^\d{4}/\d{2}/\d{2} \d{2}:\d{2}:\d{2}$", convertor.Now());
    }

    [Fact]
    public async Task Excel_workbook_is_created_read_and_updated()
    {
        // The header row comes from the column list, and row 2, column 2 receives "42" under
        // "Code".
        var bytes = await FileExtractor.CreateExcelFileWithColumnsAsync(["Title", "Code"]);
        bytes = await FileExtractor.UpdateExcelCellAsync(bytes, 2, 2, "42");

        // The reader takes the first row as column names, so worksheet row 2 becomes Rows[0].
        var table = FileExtractor.ReadExcelFiles_BySheetName(new MemoryStream(bytes), "Sheet1");
        Assert.Equal(["Title", "Code"], table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
        Assert.Equal("42", table.Rows[0]["Code"]);

        using var package = await FileExtractor.CreateExcelFileWithColumnsAsync_ReturnExcelPackage(["A"]);
        // The asserts show that writing at row 3 leaves an empty string in row 2, column 1, and
        // the value lands at row 3, column 2.
        await FileExtractor.UpdateExcelCellAsync(package, 3, 2, "error");
        Assert.Equal("", package.Workbook.Worksheets[0].Cells[2, 1].Value);
        Assert.Equal("error", package.Workbook.Worksheets[0].Cells[3, 2].Value);
        // An unknown sheet name throws exactly System.Exception, since Assert.Throws doesn't match
        // subtypes.
        Assert.Throws<Exception>(() => FileExtractor.ReadExcelFiles_BySheetName(new MemoryStream(bytes), "Other"));
    }

    [Fact]
    public async Task One_entry_is_pulled_out_of_a_zip()
    {
        var zip = new MemoryStream();
        // leaveOpen keeps the MemoryStream usable after the archive is disposed and its directory
        // written.
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        {
            using (var writer = new StreamWriter(archive.CreateEntry("files/a.txt").Open())) writer.Write("hello");
            archive.CreateEntry("b.txt");
        }

        var file = await zip.ToArray().ExtractFileAsync("files/a.txt");
        // FileName drops the "files/" folder, and the size is the 5 bytes of "hello".
        Assert.Equal(("a.txt", ".txt", 5L), (file.FileName, file.Extenstion, file.FileSize));
        Assert.Equal("hello", System.Text.Encoding.UTF8.GetString(file.extractedFileData));
        // A missing entry gives FileNotFoundException, and empty input gives ArgumentException.
        await Assert.ThrowsAsync<FileNotFoundException>(() => zip.ToArray().ExtractFileAsync("c.txt"));
        await Assert.ThrowsAsync<ArgumentException>(() => Array.Empty<byte>().ExtractFileAsync("a.txt"));
    }

    [Fact]
    public async Task Only_https_has_a_certificate_to_check()
    {
        // Nothing listens on port 1, yet http succeeds with "no certificate" while https fails.
        var plain = await global::xBasic.Web.xSSLChecker.IsSSLCertificateValidAsync("http://127.0.0.1:1/api");
        Assert.True(plain.IsSucced);
        Assert.Contains("no certificate", plain.Description);
        Assert.False((await global::xBasic.Web.xSSLChecker.IsSSLCertificateValidAsync("https://127.0.0.1:1/api")).IsSucced);
    }

    [Fact]
    public void Column_references_are_extracted()
    {
        // Each ${...} reference is split on "." into its parts.
        var columns = "sum ${form.Price} and ${Title}".ExtractColumns();
        Assert.Equal([["form", "Price"], ["Title"]], columns);
    }
}
