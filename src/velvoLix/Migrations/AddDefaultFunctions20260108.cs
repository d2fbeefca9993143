/*
 * Installs a set of T-SQL scalar functions on SQL Server by running one raw script from Up. The
 * functions cover a Persian full-name splitter, string helpers for the nth split piece, edit
 * distance and comma-list overlap, date-window checks, Persian number words, Persian-calendar date
 * parts and texts, and lookups that read names and ids from the application's tables. The script
 * goes through a single Sql call, and its GO lines divide it into batches that each define one
 * function. The composite date-text functions call the single-part date functions, and
 * GetxOrgPostTitle calls GetxCoverOfxPost, so those functions must exist when the callers run.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(Basic.xContext))]
    [Migration("20260108093502_AddDefaultFunctions-20260108")]
    public partial class AddDefaultFunctions20260108 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each function is created in its own batch. CREATE OR ALTER FUNCTION must be the
            // first statement of a batch, and the SQL Server provider of EF Core splits a Sql
            // operation into separate commands at GO lines, so removing a GO would merge two
            // definitions and fail. CREATE OR ALTER lets the script run against a database where a
            // function already exists, replacing its body instead of raising an error. SET
            // ANSI_NULLS and SET QUOTED_IDENTIFIER are saved with each function's definition,
            // which is why they come before every CREATE.
            migrationBuilder.Sql(@"                /****** Object: Function [dbo].[SplitNameFaSmart]   Script Date: 1/8/2026 1:02:02 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[SplitNameFaSmart] (@FullName NVARCHAR(400))
RETURNS NVARCHAR(800)
AS
BEGIN
    DECLARE 
        @s NVARCHAR(400),
        @lastSpace INT, @secondLastSpace INT, @thirdLastSpace INT,
        @lastToken NVARCHAR(100), @penultToken NVARCHAR(100), @thirdToken NVARCHAR(100),
        @surname NVARCHAR(300), @firstname NVARCHAR(300);

    -- نرمال‌سازی: حذف ZWNJ و فاصله‌های اضافه و علائم رایج
    SET @s = ISNULL(@FullName, N'');
    SET @s = REPLACE(@s, NCHAR(0x200C), N' ');           -- ZWNJ -> space
    SET @s = REPLACE(@s, NCHAR(160), N' ');              -- NBSP -> space
    SET @s = REPLACE(@s, N'،', N' ');                    -- ویرگول فارسی -> space
    SET @s = REPLACE(@s, CHAR(9), N' ');                 -- tab -> space
    SET @s = LTRIM(RTRIM(@s));
    WHILE CHARINDEX(N'  ', @s) > 0 SET @s = REPLACE(@s, N'  ', N' ');

    -- حذف القاب ابتدای نام (در صورت وجود)
    DECLARE @Titles TABLE(token NVARCHAR(50) PRIMARY KEY);
    INSERT INTO @Titles(token) VALUES
        (N'آقای'),(N'خانم'),(N'خانم‌ها'),(N'دکتر'),(N'مهندس'),
        (N'حاج'),(N'حاجی'),(N'سردار'),(N'جناب'),(N'سرکار'),
        (N'حجت‌الاسلام'),(N'حجت الاسلام'),(N'آیت‌الله'),(N'آیت الله');

    DECLARE @matched BIT = 1, @t NVARCHAR(50);
    WHILE @matched = 1 AND LEN(@s) > 0
    BEGIN
        SET @matched = 0;
        SELECT TOP 1 @t = token FROM @Titles WHERE @s LIKE token + N' %';
        IF @t IS NOT NULL
        BEGIN
            SET @s = LTRIM(RTRIM(SUBSTRING(@s, LEN(@t) + 2, LEN(@s))));
            SET @t = NULL;
            SET @matched = 1;
        END
    END

    -- اگر چیزی نمانده
    IF LEN(@s) = 0
        RETURN N',';

    -- اگر هیچ فاصله‌ای ندارد: تماماً اسم کوچک
    IF CHARINDEX(N' ', @s) = 0
        RETURN @s + N',';

    -- موقعیت آخرین و دومین و سومین فاصله
    SET @lastSpace = LEN(@s) - CHARINDEX(N' ', REVERSE(@s)) + 1;

    DECLARE @leftBeforeLast NVARCHAR(400) = LEFT(@s, @lastSpace - 1);
    IF CHARINDEX(N' ', @leftBeforeLast) = 0
        SET @secondLastSpace = 0;
    ELSE
        SET @secondLastSpace = LEN(@leftBeforeLast) - CHARINDEX(N' ', REVERSE(@leftBeforeLast)) + 1;

    DECLARE @leftBeforeSecond NVARCHAR(400) = CASE WHEN @secondLastSpace > 0 THEN LEFT(@s, @secondLastSpace - 1) ELSE N'' END;
    IF @secondLastSpace = 0 OR CHARINDEX(N' ', @leftBeforeSecond) = 0
        SET @thirdLastSpace = 0;
    ELSE
        SET @thirdLastSpace = LEN(@leftBeforeSecond) - CHARINDEX(N' ', REVERSE(@leftBeforeSecond)) + 1;

    -- استخراج سه توکن آخر (در صورت وجود)
    SET @lastToken    = LTRIM(RTRIM(SUBSTRING(@s, @lastSpace + 1, LEN(@s) - @lastSpace)));
    SET @penultToken  = LTRIM(RTRIM(CASE 
                        WHEN @secondLastSpace > 0 THEN SUBSTRING(@s, @secondLastSpace + 1, @lastSpace - @secondLastSpace - 1)
                        ELSE LEFT(@s, @lastSpace - 1) END));
    SET @thirdToken   = LTRIM(RTRIM(CASE 
                        WHEN @thirdLastSpace > 0 THEN SUBSTRING(@s, @thirdLastSpace + 1, @secondLastSpace - @thirdLastSpace - 1)
                        ELSE N'' END));

    -- لیست واژه‌های چسبانِ انتهایی (اگر آخرین کلمه یکی از اینها باشد، اغلب فامیلی دوکلمه‌ای می‌شود)
    DECLARE @LastJoiners TABLE(token NVARCHAR(50) PRIMARY KEY);
    INSERT INTO @LastJoiners(token) VALUES
        (N'اصل'),(N'دوست'),(N'نیا'),(N'نژاد'),(N'پور'),(N'زاده'),(N'وند'),
        (N'لو'),(N'بیگی'),(N'تبار'),(N'نسب'),(N'چی'),(N'قلی'),(N'عاملی'), (N'راد');

    -- لیست چسبان‌های میانی/ابتدایی فامیلی (وقتی ماقبل آخر این باشد، معمولاً با کلمه‌ی آخر فامیلی می‌سازد)
    DECLARE @PenultJoiners TABLE(token NVARCHAR(50) PRIMARY KEY);
    INSERT INTO @PenultJoiners(token) VALUES
        (N'پور'),(N'آل'),(N'عبد'),(N'ابو');

    -- تابع کمکی: آیا کلمه شمایل «فامیلی» دارد؟
    DECLARE @penultLooksLikeLastname BIT = 0, @thirdLooksLikeLastname BIT = 0;

    IF (@penultToken LIKE N'%یان' OR @penultToken LIKE N'%ی' OR @penultToken LIKE N'%لو' OR
        @penultToken LIKE N'%پور' OR @penultToken LIKE N'%زاده' OR @penultToken LIKE N'%نژاد' OR
        @penultToken LIKE N'%نیا' OR @penultToken LIKE N'%وند' OR @penultToken LIKE N'%چی' OR
        @penultToken LIKE N'%گر' OR @penultToken LIKE N'%کار' OR @penultToken LIKE N'%خواه' OR
        @penultToken LIKE N'%فرد' OR @penultToken LIKE N'%دوست' OR @penultToken LIKE N'%عاملی' OR @penultToken LIKE N'%راد')
        SET @penultLooksLikeLastname = 1;

    IF (@thirdToken <> N'' AND (
        @thirdToken LIKE N'%یان' OR @thirdToken LIKE N'%ی' OR @thirdToken LIKE N'%لو' OR
        @thirdToken LIKE N'%پور' OR @thirdToken LIKE N'%زاده' OR @thirdToken LIKE N'%نژاد' OR
        @thirdToken LIKE N'%نیا' OR @thirdToken LIKE N'%وند' OR @thirdToken LIKE N'%چی' OR
        @thirdToken LIKE N'%گر' OR @thirdToken LIKE N'%کار' OR @thirdToken LIKE N'%خواه' OR
        @thirdToken LIKE N'%فرد' OR @thirdToken LIKE N'%دوست' OR @thirdToken LIKE N'%عاملی' OR @thirdToken LIKE N'%راد'))
        SET @thirdLooksLikeLastname = 1;

    DECLARE @lastIsJoiner BIT = CASE WHEN EXISTS(SELECT 1 FROM @LastJoiners WHERE token = @lastToken) THEN 1 ELSE 0 END;
    DECLARE @penultIsJoiner BIT = CASE WHEN EXISTS(SELECT 1 FROM @PenultJoiners WHERE token = @penultToken) THEN 1 ELSE 0 END;

    -- تصمیم‌گیری:
    -- پیش‌فرض: فامیلی یک‌کلمه‌ای (آخرین کلمه)
    SET @surname   = @lastToken;
    SET @firstname = LTRIM(RTRIM(LEFT(@s, @lastSpace - 1)));

    -- اگر شواهد دوکلمه‌ای بودن وجود دارد
    IF (@lastIsJoiner = 1 OR @penultIsJoiner = 1 OR @penultLooksLikeLastname = 1)
    BEGIN
        IF @secondLastSpace > 0
        BEGIN
            SET @surname   = @penultToken + N' ' + @lastToken;
            SET @firstname = LTRIM(RTRIM(LEFT(@s, @secondLastSpace - 1)));
        END
    END

    -- حالت کمی خاص: فامیلی سه‌کلمه‌ای (مثلاً «مصطفوی طباطبایی اصل»)
    IF (@thirdLastSpace > 0 AND @lastIsJoiner = 1 AND @penultLooksLikeLastname = 1 AND @thirdLooksLikeLastname = 1)
    BEGIN
        SET @surname   = @thirdToken + N' ' + @penultToken + N' ' + @lastToken;
        SET @firstname = LTRIM(RTRIM(LEFT(@s, @thirdLastSpace - 1)));
    END

    RETURN @firstname + N',' + @surname;
END
GO

/****** Object: Function [dbo].[NthSplit]   Script Date: 1/8/2026 1:02:03 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION dbo.NthSplit
(
    @str NVARCHAR(MAX),
    @sep NCHAR(1),
    @n INT
)
RETURNS NVARCHAR(MAX)
AS
BEGIN
    DECLARE @result NVARCHAR(MAX);

    ;WITH cte AS (
        SELECT value, CAST([key] AS INT) + 1 AS rn
        FROM OPENJSON(N'[""' + REPLACE(STRING_ESCAPE(@str, 'json'), STRING_ESCAPE(@sep, 'json'), N'"",""') + N'""]')
    )
    SELECT @result = value FROM cte WHERE rn = @n;

    RETURN @result;
END
GO

/****** Object: Function [dbo].[LEVENSHTEIN]   Script Date: 1/8/2026 1:02:04 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION dbo.LEVENSHTEIN (@str1 NVARCHAR(400), @str2 NVARCHAR(400))
RETURNS INT
AS
BEGIN
    DECLARE @len1 INT = LEN(@str1);
    DECLARE @len2 INT = LEN(@str2);
    DECLARE @matrix TABLE (row INT, col INT, value INT);

    -- اگر دو رشته برابر باشند، فاصله ویرایشی 0 رو برگردون
    IF @str1 = @str2
    BEGIN
        RETURN 0;
    END

    -- پر کردن ردیف اول و ستون اول ماتریس
    DECLARE @i INT = 0;
    DECLARE @j INT = 0;
    WHILE @i <= @len1
    BEGIN
        INSERT INTO @matrix (row, col, value) VALUES (@i, 0, @i);
        SET @i = @i + 1;
    END
    WHILE @j <= @len2
    BEGIN
        INSERT INTO @matrix (row, col, value) VALUES (0, @j, @j);
        SET @j = @j + 1;
    END

    -- محاسبه فاصله ویرایشی
    SET @i = 1;
    WHILE @i <= @len1
    BEGIN
        SET @j = 1;
        WHILE @j <= @len2
        BEGIN
            DECLARE @cost INT;
            SET @cost = CASE WHEN SUBSTRING(@str1, @i, 1) = SUBSTRING(@str2, @j, 1) THEN 0 ELSE 1 END;

            -- پیدا کردن حداقل هزینه و انتخاب بهترین گزینه (حذف، افزودن یا جایگزینی)
            INSERT INTO @matrix (row, col, value)
            SELECT @i, @j, MIN(v)
            FROM (
                SELECT value + 1 AS v FROM @matrix WHERE row = @i - 1 AND col = @j
                UNION ALL SELECT value + 1 FROM @matrix WHERE row = @i AND col = @j - 1
                UNION ALL SELECT value + @cost FROM @matrix WHERE row = @i - 1 AND col = @j - 1
            ) AS candidates;

            SET @j = @j + 1;
        END
        SET @i = @i + 1;
    END

    -- برگرداندن نتیجه نهایی
    RETURN (SELECT value FROM @matrix WHERE row = @len1 AND col = @len2);
END
GO

/****** Object: Function [dbo].[HasListOverlap]   Script Date: 1/8/2026 1:02:04 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER FUNCTION [dbo].[HasListOverlap]
(@val1 nvarchar(MAX), @val2 nvarchar(MAX))
RETURNS bit
WITH EXEC AS CALLER
AS
BEGIN
RETURN  
    CASE 
        WHEN EXISTS (
            SELECT 1
            FROM STRING_SPLIT(@val1, ',') s1
            JOIN STRING_SPLIT(@val2, ',') s2
                ON s1.value = s2.value
        )
        THEN 1 
        ELSE 0 
    END;

END
GO

/****** Object: Function [dbo].[GetxTodayValidateTitle]   Script Date: 1/8/2026 1:02:04 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxTodayValidateTitle]
(
	@startDate datetime,
	@endDate datetime,
	@validText nvarchar(250),
	@invalidText nvarchar(250)
)
RETURNS nvarchar(max)
AS
BEGIN
	IF @startDate < getdate() AND @endDate > GETDATE() 
	BEGIN
		RETURN @validText
	END
	ELSE
	BEGIN
		RETURN @invalidText
	END

	RETURN 0
END
GO

/****** Object: Function [dbo].[GetxTodayValidate]   Script Date: 1/8/2026 1:02:05 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxTodayValidate]
(
	@startDate datetime,
	@endDate datetime
)
RETURNS bit
AS
BEGIN
	IF @startDate < getdate() AND @endDate > GETDATE() 
	BEGIN
		RETURN 1
	END
	ELSE
	BEGIN
		RETURN 0
	END

	RETURN 0
END
GO

/****** Object: Function [dbo].[GetxToday]   Script Date: 1/8/2026 1:02:06 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER FUNCTION [dbo].[GetxToday] ()
RETURNS date
WITH EXEC AS CALLER
AS
BEGIN
return convert(date, getdate())
END
GO

/****** Object: Function [dbo].[GetxPesianWordsOfNum]   Script Date: 1/8/2026 1:02:06 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER FUNCTION [dbo].[GetxPesianWordsOfNum]
(@Number numeric(38, 0))
RETURNS nvarchar(MAX)
WITH EXEC AS CALLER
AS
BEGIN
DECLARE @inputNumber NVARCHAR(38)
DECLARE @NumbersTable TABLE (number int, word NVARCHAR(10))
DECLARE @outputString NVARCHAR(Max)
DECLARE @length INT
DECLARE @counter INT
DECLARE @loops INT
DECLARE @position INT
DECLARE @chunk NVARCHAR(3)
DECLARE @tensones NVARCHAR(2)
DECLARE @hundreds NVARCHAR(1)
DECLARE @tens NVARCHAR(1)
DECLARE @ones NVARCHAR(1)
DECLARE @And nvarchar(3)
DECLARE @Neg nvarchar(10)

    IF @Number = 0 return N'صفر'

    IF  Left(@Number ,1) <> '-'
        SET  @Neg = ' '
    ELSE
    BEGIN
        SET  @Neg = N'منفی '
        SET  @Number = @Number * -1
    END

SELECT @inputNumber = CONVERT(varchar(38), @Number)
     , @outputString = ''
     , @counter = 1
SELECT @length   = LEN(@inputNumber)
     , @position = LEN(@inputNumber) - 2
     , @loops    = LEN(@inputNumber)/3


IF LEN(@inputNumber) % 3 <> 0 SET @loops = @loops + 1


INSERT INTO @NumbersTable   SELECT 0, ''
    UNION ALL SELECT 1, N' یک '      UNION ALL SELECT 2, N' دو '
    UNION ALL SELECT 3, N' سه '    UNION ALL SELECT 4, N' چهار '
    UNION ALL SELECT 5, N' پنج '     UNION ALL SELECT 6, N' شش '
    UNION ALL SELECT 7, N' هفت '    UNION ALL SELECT 8, N' هشت '
    UNION ALL SELECT 9, N' نه '     UNION ALL SELECT 10, N' ده '
    UNION ALL SELECT 11, N' یازده '   UNION ALL SELECT 12, N' دوازده '
    UNION ALL SELECT 13, N' سیزده ' UNION ALL SELECT 14, N' چهارده '
    UNION ALL SELECT 15, N' پانزده '  UNION ALL SELECT 16, N' شانزده '
    UNION ALL SELECT 17, N' هفده ' UNION ALL SELECT 18, N' هیجده '
    UNION ALL SELECT 19, N' نوزده ' UNION ALL SELECT 20, N' بیست '
    UNION ALL SELECT 30, N' سی '   UNION ALL SELECT 40, N' چهل '
    UNION ALL SELECT 50, N' پنجاه '    UNION ALL SELECT 60, N' شصت '
    UNION ALL SELECT 70, N' هفتاد '  UNION ALL SELECT 80, N' هشتاد '
    UNION ALL SELECT 90, N' نود '   UNION ALL SELECT 100, N' صد '
    UNION ALL SELECT 200, N' دویست '   UNION ALL SELECT 300, N' سیصد '
    UNION ALL SELECT 400, N' چهارصد '   UNION ALL SELECT 500, N' پانصد '
    UNION ALL SELECT 600, N' ششصد '   UNION ALL SELECT 700, N' هفتصد '
    UNION ALL SELECT 800, N' هشتصد '   UNION ALL SELECT 900, N' نهصد '


WHILE @counter <= @loops BEGIN

    SET @chunk = RIGHT('000' + SUBSTRING(@inputNumber, @position, 3), 3)


    IF @chunk <> '000' BEGIN
        SELECT @tensones = SUBSTRING(@chunk, 2, 2)
             , @hundreds = SUBSTRING(@chunk, 1, 1)
             , @tens = SUBSTRING(@chunk, 2, 1)
             , @ones = SUBSTRING(@chunk, 3, 1)

        IF CONVERT(INT, @tensones) <= 20 OR @Ones='0' BEGIN
                if len(@outputString)>0
                    begin
                    set @And=N'و '
                    end
                else
                    begin
                    set @And=''
                    end

                SET @outputString = (SELECT word
                                    FROM @NumbersTable
                                    WHERE @hundreds+'00'  = number)
                            + case @hundreds when '0' then '' else
                                case @tensones when '00' then '' else N'و' end  end+
                            (
                                    SELECT word
                                      FROM @NumbersTable
                                      WHERE @tensones = number)
                   + CASE @counter WHEN 1 THEN '' -- No name
                       WHEN 2 THEN N' هزار ' WHEN 3 THEN N' میلیون '
                       WHEN 4 THEN N' میلیارد '  WHEN 5 THEN N' بیلیون '
                       WHEN 6 THEN N' بیلیارد ' WHEN 7 THEN N' کوانتیلیون '
                       WHEN 8 THEN N' سکستیلیون '  WHEN 9 THEN N' سپتیلیون '
                       WHEN 10 THEN N' اکتیلیون '  WHEN 11 THEN N' نونیلیون '
                       WHEN 12 THEN N' دسیلیون '  WHEN 13 THEN N' اندسیلیون '
                       ELSE '' END
                               + @And + @outputString
            END

         ELSE BEGIN

                    if len(@outputString)>0
                    begin
                    set @And=N'و '
                    end
                else
                    begin
                    set @And=''
                    end



                SET @outputString = ' '
                            + (SELECT word
                                    FROM @NumbersTable
                                    WHERE @hundreds+'00'  = number)
                             + case @hundreds when '0' then '' else  N'و' end
                            + (SELECT word
                                    FROM @NumbersTable
                                    WHERE   @tens+'0'  = number)
                             + N'و'
                             + (SELECT word
                                    FROM @NumbersTable
                                    WHERE  @ones = number)
                   + CASE @counter WHEN 1 THEN '' -- No name
                       WHEN 2 THEN N' هزار ' WHEN 3 THEN N' میلیون '
                       WHEN 4 THEN N' میلیارد '  WHEN 5 THEN N' بیلیون '
                       WHEN 6 THEN N' بیلیارد ' WHEN 7 THEN N' کوانتیلیون '
                       WHEN 8 THEN N' سکستیلیون '  WHEN 9 THEN N' سپتیلیون '
                       WHEN 10 THEN N' اکتیلیون '  WHEN 11 THEN N' نونیلیون '
                       WHEN 12 THEN N' دسیلیون '  WHEN 13 THEN N' اندسیلیون '
                       ELSE '' END
                            + @And + @outputString
        END


    END

    SELECT @counter = @counter + 1
         , @position = @position - 3

END

SET @outputString = LTRIM(RTRIM(REPLACE(@outputString, '  ', ' ')))
SET @outputstring = UPPER(LEFT(@outputstring, 1)) + SUBSTRING(@outputstring, 2, 8000)
SET @outputstring = @Neg + @outputstring

RETURN @outputString
END
GO

/****** Object: Function [dbo].[GetxPesianDateYear]   Script Date: 1/8/2026 1:02:07 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateYear]
(
	@input_date datetime
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @persian_year INT;

    -- تبدیل تاریخ میلادی به تاریخ شمسی
    SET @persian_year = (SELECT CAST(FORMAT(@input_date, 'yyyy', 'fa-IR') AS INT) AS PersianYear);

    RETURN @persian_year;
END
GO

/****** Object: Function [dbo].[GetxPesianDateWeekNu]   Script Date: 1/8/2026 1:02:07 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateWeekNu]
(
	@datetime datetime
)
RETURNS int 
AS
BEGIN
    DECLARE @shamsi_date NVARCHAR(10);
	DECLARE @shamsi_month INT;
	DECLARE @shamsi_week INT;

	-- تبدیل تاریخ میلادی به تاریخ شمسی
	SET @shamsi_date = FORMAT(@datetime, 'yyyy/MM/dd', 'fa-IR');
	SET @shamsi_month = CAST(SUBSTRING(@shamsi_date, 6, 2) AS INT);

	-- محاسبه هفته از سال تاریخ شمسی (روز سال شمسی: شش ماه نخست ۳۱ روزه، بقیه ۳۰ روزه)
	SET @shamsi_week = ((@shamsi_month - 1) * 30 + IIF(@shamsi_month <= 6, @shamsi_month - 1, 6) + CAST(RIGHT(@shamsi_date, 2) AS INT) - 1) / 7 + 1;

	RETURN @shamsi_week
END
GO

/****** Object: Function [dbo].[GetxPesianDateText]   Script Date: 1/8/2026 1:02:08 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateText]
(
	@input_date datetime
)
RETURNS nvarchar(max)
AS
BEGIN
	RETURN dbo.GetxPesianDateDay(@input_date) + ' ' + dbo.GetxPesianDateMonthText(@input_date) + ' ' + dbo.GetxPesianDateYear(@input_date)
END
GO

/****** Object: Function [dbo].[GetxPesianDateMonthText]   Script Date: 1/8/2026 1:02:09 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateMonthText]
(
	@datetime datetime
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @shamsi_month_number  NVARCHAR(50);
	DECLARE @shamsi_month_name NVARCHAR(50);
	DECLARE @shamsi_date NVARCHAR(50);

	SET @shamsi_date = FORMAT(@datetime, 'yyyy/MM/dd', 'fa-IR');
		-- استخراج ماه از تاریخ شمسی
	SET @shamsi_month_number = CAST(SUBSTRING(@shamsi_date, 6, 2) AS INT);

	--print @shamsi_month_number

	SET @shamsi_month_name = 
		CASE 
			WHEN @shamsi_month_number = 1 THEN N'فروردین'
			WHEN @shamsi_month_number = 2 THEN N'اردیبهشت'
			WHEN @shamsi_month_number = 3 THEN N'خرداد'
			WHEN @shamsi_month_number = 4 THEN N'تیر'
			WHEN @shamsi_month_number = 5 THEN N'مرداد'
			WHEN @shamsi_month_number = 6 THEN N'شهریور'
			WHEN @shamsi_month_number = 7 THEN N'مهر'
			WHEN @shamsi_month_number = 8 THEN N'آبان'
			WHEN @shamsi_month_number = 9 THEN N'آذر'
			WHEN @shamsi_month_number = 10 THEN N'دی'
			WHEN @shamsi_month_number = 11 THEN N'بهمن'
			WHEN @shamsi_month_number = 12 THEN N'اسفند'
			ELSE 'ماه نامعتبر'
		END;

	RETURN @shamsi_month_name;
END
GO

/****** Object: Function [dbo].[GetxPesianDateMonth]   Script Date: 1/8/2026 1:02:09 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateMonth]
(
	@datetime datetime
)
RETURNS int
AS
BEGIN
	DECLARE @shamsi_date NVARCHAR(10);
    DECLARE @shamsi_month INT;

    -- تبدیل تاریخ میلادی به تاریخ شمسی
    SET @shamsi_date = FORMAT(@datetime, 'yyyy/MM/dd', 'fa-IR');

    -- استخراج ماه از تاریخ شمسی
    SET @shamsi_month = CAST(SUBSTRING(@shamsi_date, 6, 2) AS INT);

    RETURN @shamsi_month;
END
GO

/****** Object: Function [dbo].[GetxPesianDateFullText]   Script Date: 1/8/2026 1:02:10 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateFullText]
(
	@input_date datetime
)
RETURNS nvarchar(max)
AS
BEGIN
	RETURN dbo.GetxPesianDateDayOfWeek(@input_date) + ' ' + dbo.GetxPesianDateDay(@input_date) + ' ' + dbo.GetxPesianDateMonthText(@input_date) + ' ' + dbo.GetxPesianDateYear(@input_date)
END
GO

/****** Object: Function [dbo].[GetxPesianDateDayOfWeek]   Script Date: 1/8/2026 1:02:10 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateDayOfWeek]
(@input_date date)
RETURNS nvarchar(MAX)
WITH EXEC AS CALLER
AS
BEGIN
DECLARE @day_name NVARCHAR(50);

    SET @day_name = 
        CASE 
            WHEN DATENAME(WEEKDAY, @input_date) = 'Monday' THEN N'دوشنبه'
            WHEN DATENAME(WEEKDAY, @input_date) = 'Tuesday' THEN N'سه‌شنبه'
            WHEN DATENAME(WEEKDAY, @input_date) = 'Wednesday' THEN N'چهارشنبه'
            WHEN DATENAME(WEEKDAY, @input_date) = 'Thursday' THEN N'پنج‌شنبه'
            WHEN DATENAME(WEEKDAY, @input_date) = 'Friday' THEN N'جمعه'
            WHEN DATENAME(WEEKDAY, @input_date) = 'Saturday' THEN N'شنبه'
            WHEN DATENAME(WEEKDAY, @input_date) = 'Sunday' THEN N'یک‌شنبه'
            ELSE 'روز نامعتبر'
        END;

    RETURN @day_name;
END
GO

/****** Object: Function [dbo].[GetxPesianDateDay]   Script Date: 1/8/2026 1:02:11 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDateDay]
(
	@input_date datetime
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @persian_day INT;

    -- تبدیل تاریخ میلادی به تاریخ شمسی
    DECLARE @shamsi_date NVARCHAR(10) = FORMAT(@input_date, 'yyyy/MM/dd', 'fa-IR');

    -- استخراج روز از تاریخ شمسی
    SET @persian_day = CAST(RIGHT(@shamsi_date, 2) AS INT);

    RETURN @persian_day;
END
GO

/****** Object: Function [dbo].[GetxPesianDate]   Script Date: 1/8/2026 1:02:11 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPesianDate]
(
	@datetime datetime
)
RETURNS nvarchar(max)
AS
BEGIN
	RETURN FORMAT(@datetime, 'yyyy/MM/dd', 'fa')
END
GO

/****** Object: Function [dbo].[GetxPeopleOfCover]   Script Date: 1/8/2026 1:02:11 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPeopleOfCover]
(@id uniqueidentifier)
RETURNS nvarchar(MAX)
WITH EXEC AS CALLER
AS
BEGIN
DECLARE @result nvarchar(max)
SELECT @result = xl.xPeopleId FROM dbo.tbl_crtbl_xCover AS xl WHERE (Id  = @id)
RETURN @result
END
GO

/****** Object: Function [dbo].[GetxPeopleMobile]   Script Date: 1/8/2026 1:02:11 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPeopleMobile]
(
	@id uniqueidentifier
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @result nvarchar(max)
	SELECT @result = Mobile FROM dbo.tbl_ifstr_xPeople AS xl WHERE (Id  = @id)
	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxPeople]   Script Date: 1/8/2026 1:02:12 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxPeople]
(
	@id uniqueidentifier
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @result nvarchar(max)
	SELECT @result = FirstName + ' ' + LastName FROM dbo.tbl_ifstr_xPeople AS xl WHERE (Id  = @id)
	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxOrgPostTitle]   Script Date: 1/8/2026 1:02:13 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxOrgPostTitle]
(@id nvarchar(MAX))
RETURNS nvarchar(MAX)
WITH EXEC AS CALLER
AS
BEGIN
declare @result nvarchar(max)
	SELECT @result = STRING_AGG(tbl_ifstr_xOrgPost.OrganizationalTitle + ' - ' + tbl_ifstr_xPeople.FirstName + ' ' + tbl_ifstr_xPeople.LastName, ',')
  FROM tbl_ifstr_xOrgPost 
  LEFT JOIN dbo.[tbl_crtbl_xCover] ON dbo.[tbl_crtbl_xCover].Id = dbo.GetxCoverOfxPost(tbl_ifstr_xOrgPost.Id)
  LEFT JOIN dbo.[tbl_ifstr_xPeople] ON dbo.[tbl_ifstr_xPeople].Id = dbo.[tbl_crtbl_xCover].xPeopleId
		WHERE @id like '%' + convert(nvarchar(max), tbl_ifstr_xOrgPost.Id) + '%'

	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxOrgPostIdByxEntryId]   Script Date: 1/8/2026 1:02:13 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxOrgPostIdByxEntryId]
(
	@id uniqueidentifier
)
RETURNS uniqueidentifier
AS
BEGIN
	declare @result uniqueidentifier
	SELECT @result = xOrgPostId FROM tbl_crtbl_xCover
		WHERE Id = (SELECT xCoverId FROM tbl_mdl_xFormEntry WHERE EntryId = @Id)

	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxListValue]   Script Date: 1/8/2026 1:02:13 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxListValue]
(
	@id uniqueidentifier
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @result nvarchar(max)
	SELECT @result = Value FROM dbo.tbl_mdl_xListItem AS xl WHERE (Id  = @id)
	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxListTitle]   Script Date: 1/8/2026 1:02:13 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxListTitle]
(
	@id uniqueidentifier
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @result nvarchar(max)
	SELECT @result = Title FROM dbo.tbl_mdl_xListItem AS xl WHERE (Id  = @id)
	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxListByValue]   Script Date: 1/8/2026 1:02:14 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER FUNCTION [dbo].[GetxListByValue]
(@ListId uniqueidentifier, @Value nvarchar(MAX))
RETURNS nvarchar(MAX)
WITH EXEC AS CALLER
AS
BEGIN
DECLARE @result NVARCHAR(MAX)
    DECLARE @ValTable TABLE ([Value] nvarchar(max))
    DECLARE @pos INT = 1
    DECLARE @nextpos INT
    DECLARE @val NVARCHAR(MAX)
    SET @Value = @Value + ','
    WHILE CHARINDEX(',', @Value, @pos) > 0
    BEGIN
        SET @nextpos = CHARINDEX(',', @Value, @pos)
        SET @val = SUBSTRING(@Value, @pos, @nextpos - @pos)
        INSERT INTO @ValTable ([Value]) VALUES (@val)
        SET @pos = @nextpos + 1
    END
    SELECT @result = STRING_AGG(convert(nvarchar(max), Id), ',')
    FROM dbo.tbl_mdl_xListItem AS xl
    INNER JOIN @ValTable AS t ON xl.[Value] = t.[Value] AND xl.xListId = @ListId

    RETURN @result
END
GO

/****** Object: Function [dbo].[GetxCoverOfxPost]   Script Date: 1/8/2026 1:02:14 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxCoverOfxPost]
(
	@id uniqueidentifier
)
RETURNS uniqueidentifier
AS
BEGIN
	declare @result uniqueidentifier
	SELECT @result = Id FROM tbl_crtbl_xCover
		WHERE xOrgPostId = @id AND [IsEnd] = 0 AND [Type] = 1 AND IsRemoved = 0

	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxCoverOfxPeople]   Script Date: 1/8/2026 1:02:14 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxCoverOfxPeople]
(
	@id uniqueidentifier
)
RETURNS uniqueidentifier
AS
BEGIN
	declare @result uniqueidentifier
	SELECT @result = Id FROM tbl_crtbl_xCover
		WHERE xPeopleId = @id AND IsEnd = 0 and IsRemoved = 0

	RETURN @result
END
GO

/****** Object: Function [dbo].[GetxBoolean]   Script Date: 1/8/2026 1:02:14 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetxBoolean]
(
	@val bit
)
RETURNS nvarchar(max)
AS
BEGIN
	IF @val = 1
	BEGIN
		RETURN N'بله'
	END
	ELSE
	BEGIN
		RETURN N'خیر'
	END

	RETURN ''
END
GO

/****** Object: Function [dbo].[GetTimeFromMinutes]   Script Date: 1/8/2026 1:02:15 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetTimeFromMinutes]
(@Duration decimal(18, 0))
RETURNS nvarchar(MAX)
WITH EXEC AS CALLER
AS
BEGIN
RETURN cast(floor(@Duration/60) as varchar) + ':' + Format((@Duration % 60), '00')
END
GO

/****** Object: Function [dbo].[GetPeopleOfJudge]   Script Date: 1/8/2026 1:02:15 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetPeopleOfJudge]
(
	@id uniqueidentifier
)
RETURNS uniqueidentifier
AS
BEGIN
	declare @result uniqueidentifier
	SELECT @result = xPeopleId FROM tbl_cf_park_Judge
		WHERE Id = @id AND IsRemoved = 0

	RETURN @result
END
GO

/****** Object: Function [dbo].[GetmdlFileName]   Script Date: 1/8/2026 1:02:15 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetmdlFileName]
(
	@id uniqueidentifier
)
RETURNS nvarchar(max)
AS
BEGIN
	DECLARE @result nvarchar(max)
	SELECT @result = OrginalFileName FROM dbo.tbl_mdl_xModuleFile AS xl WHERE (Id  = @id)
	RETURN @result
END
GO

/****** Object: Function [dbo].[GetManagerOfxOrgUnit]   Script Date: 1/8/2026 1:02:15 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
Create  OR Alter  FUNCTION [dbo].[GetManagerOfxOrgUnit]
(
	@id uniqueidentifier
)
RETURNS uniqueidentifier
AS
BEGIN
	declare @result uniqueidentifier
	SELECT @result = Id FROM tbl_ifstr_xOrgPost
		WHERE xOrgUnitId = @id AND IsManager = 1 and IsRemoved = 0

	RETURN @result
END
GO

");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
