using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20260108094938_AddProcessMiningViews-20260108")]
    public partial class AddProcessMiningViews20260108 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each view is created in its own batch because CREATE OR ALTER VIEW must be the first
            // statement of a batch; the SQL Server provider for EF Core splits this text on the GO
            // lines and runs each part separately.
            migrationBuilder.Sql(@"                /****** Object: View [dbo].[vw_pm_xCover]   Script Date: 1/8/2026 1:18:38 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER VIEW [dbo].[vw_pm_xCover]
AS
SELECT        Id, xPeopleId, Type,
                             (SELECT        IsManager
                               FROM            dbo.tbl_ifstr_xOrgPost
                               WHERE        (Id = dbo.tbl_crtbl_xCover.xOrgPostId)) AS IsManager,
                             (SELECT        FirstName + ' ' + LastName AS Expr1
                               FROM            dbo.tbl_ifstr_xPeople
                               WHERE        (Id = dbo.tbl_crtbl_xCover.xPeopleId)) AS PeopleName,
                             (SELECT        Mobile
                               FROM            dbo.tbl_ifstr_xPeople AS tbl_ifstr_xPeople_1
                               WHERE        (Id = dbo.tbl_crtbl_xCover.xPeopleId)) AS PhoneNumber, xOrgPostId,
                             (SELECT        xOrgUnitId
                               FROM            dbo.tbl_ifstr_xOrgPost AS tbl_ifstr_xOrgPost_6
                               WHERE        (Id = dbo.tbl_crtbl_xCover.xOrgPostId)) AS xOrgUnitId,
                             (SELECT        xOrgId
                               FROM            dbo.tbl_ifstr_xOrgUnit
                               WHERE        (Id =
                                                             (SELECT        xOrgUnitId
                                                               FROM            dbo.tbl_ifstr_xOrgPost AS tbl_ifstr_xOrgPost_5
                                                               WHERE        (dbo.tbl_crtbl_xCover.xOrgPostId = Id)))) AS xOrgId,
                             (SELECT        OrganizationalTitle
                               FROM            dbo.tbl_ifstr_xOrgPost AS tbl_ifstr_xOrgPost_4
                               WHERE        (Id = dbo.tbl_crtbl_xCover.xOrgPostId)) AS OrganizationalPostTitle,
                             (SELECT        RespectfulTitle
                               FROM            dbo.tbl_ifstr_xOrgPost AS tbl_ifstr_xOrgPost_3
                               WHERE        (Id = dbo.tbl_crtbl_xCover.xOrgPostId)) AS RespectfulPostTitle,
                             (SELECT        Title
                               FROM            dbo.tbl_ifstr_xOrgUnit AS tbl_ifstr_xOrgUnit_2
                               WHERE        (Id =
                                                             (SELECT        xOrgUnitId
                                                               FROM            dbo.tbl_ifstr_xOrgPost AS tbl_ifstr_xOrgPost_2
                                                               WHERE        (Id = dbo.tbl_crtbl_xCover.xOrgPostId)))) AS UnitTitle,
                             (SELECT        Title
                               FROM            dbo.tbl_ifstr_xOrg
                               WHERE        (Id =
                                                             (SELECT        xOrgId
                                                               FROM            dbo.tbl_ifstr_xOrgUnit AS tbl_ifstr_xOrgUnit_1
                                                               WHERE        (Id =
                                                                                             (SELECT        xOrgUnitId
                                                                                               FROM            dbo.tbl_ifstr_xOrgPost AS tbl_ifstr_xOrgPost_1
                                                                                               WHERE        (dbo.tbl_crtbl_xCover.xOrgPostId = Id)))))) AS OrgTitle
FROM            dbo.tbl_crtbl_xCover
WHERE        (IsRemoved = 0)

GO

/****** Object: View [dbo].[vw_pm_xFlowStep]   Script Date: 1/8/2026 1:18:38 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER VIEW [dbo].[vw_pm_xFlowStep]
AS
SELECT
 tbl_mdl_xFlowStep.Id,
 tbl_mdl_xFlowStep.xFlowId,
 tbl_mdl_xFlowStep.xParentId,
 tbl_mdl_xFlowStep.xNotationId,
 tbl_mdl_xFlowStep.IsRead,
 tbl_mdl_xFlowStep.GetOn,
 tbl_mdl_xFlowStep.ReadOn,
 tbl_mdl_xFlowStep.ParaphOn,
 dbo.GetxPesianDateFullText(tbl_mdl_xFlowStep.GetOn)
   AS GetOnShamsi,
 dbo.GetxPesianDateFullText(tbl_mdl_xFlowStep.ReadOn)
   AS ReadOnShamsi,
 dbo.GetxPesianDateFullText(tbl_mdl_xFlowStep.ParaphOn)
   AS ParaphOnShamsi,
 tbl_mdl_xFlowStep.Paraph,
 tbl_mdl_xFlowStep.ParaphType,
 tbl_mdl_xFlowStep.xCoverId,
 tbl_mdl_xFlowStep.State,
 tbl_mdl_xFlowStep.ParaphName,
 tbl_mdl_xFlowStep.EstimatedTime,
 dbo.GetxPesianDateFullText(tbl_mdl_xFlowStep.EstimatedTime)
   AS EstimatedTimeShamsi,
 tbl_mdl_xFlowStep.ParaphTitle,
 DATEDIFF(
   HOUR,
   tbl_mdl_xFlowStep.GetOn,
   tbl_mdl_xFlowStep.ParaphOn)
   AS ExecutionDuration,
 DATEDIFF(
   HOUR,
   tbl_mdl_xFlowStep.GetOn,
   tbl_mdl_xFlowStep.EstimatedTime)
   AS EstimatedDuration,
 DATEDIFF(
   HOUR,
   tbl_mdl_xFlowStep.GetOn,
   tbl_mdl_xFlowStep.ReadOn)
   AS ReadingDuration,
 (SELECT
   CASE WHEN tbl_mdl_xFlowStep.[ParaphOn] IS NOT NULL THEN 1 ELSE 0 END AS Expr1)
   AS IsDone,
 (SELECT
   CASE WHEN tbl_mdl_xFlowStep.[xCoverId] IS NULL THEN 'System' ELSE 'User' END AS Expr1)
   AS [Type]
FROM
dbo.tbl_mdl_xFlowStep
left join tbl_mdl_xNotation on dbo.[tbl_mdl_xNotation].Id = dbo.[tbl_mdl_xFlowStep].xNotationId
WHERE
 (tbl_mdl_xFlowStep.IsRemoved = 0 AND tbl_mdl_xNotation.NotationType = 12)

GO

/****** Object: View [dbo].[vw_pm_xFlow]   Script Date: 1/8/2026 1:18:39 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER VIEW [dbo].[vw_pm_xFlow]
AS
SELECT        Id, xCoverId, xProcessVersionId, StartOn, EndOn, dbo.GetxPesianDateFullText(StartOn) AS StartOnShamsi, dbo.GetxPesianDateFullText(EndOn) AS EndOnShamsi, IsDone, State, EntryId, EstimatedTime, 
                         dbo.GetxPesianDateFullText(EstimatedTime) AS EstimatedTimeShamsi, StateCode, StateTitle, Title, (CASE WHEN [EndOn] IS NULL THEN DATEDIFF(HOUR, [StartOn], GETUTCDATE()) ELSE DATEDIFF(HOUR, [StartOn], [EndOn]) 
                         END) AS Duration, TrackingCode, DATEDIFF(HOUR, StartOn, EstimatedTime) AS EstimatedDuration,
                             (SELECT        COUNT(*) AS Expr1
                               FROM            dbo.tbl_mdl_xFlowStep
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)) AS FlowStepCount,
                             (SELECT        COUNT(DISTINCT xNotationId) AS Expr1
                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_16
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)) AS StepCount,
                             (SELECT        COUNT(DISTINCT xCoverId) AS Expr1
                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_15
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)) AS CoverCount,
                             (SELECT        TOP (1) xNotationId
                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_14
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                               GROUP BY xNotationId
                               ORDER BY COUNT(*) DESC) AS MostFrequenceStepId,
                             (SELECT        NotationName
                               FROM            dbo.tbl_mdl_xNotation
                               WHERE        (Id =
                                                             (SELECT        TOP (1) xNotationId
                                                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_13
                                                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                                                               GROUP BY xNotationId
                                                               ORDER BY COUNT(*) DESC))) AS MostFrequenceStepName,
                             (SELECT        AVG(CountPerDay) AS Expr1
                               FROM            (SELECT        COUNT(*) AS CountPerDay
                                                         FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_12
                                                         WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                                                         GROUP BY CONVERT(DATE, GetOn)) AS DailyCounts) AS AvgStepsPerDay_GetOn,
                             (SELECT        AVG(CountPerDay) AS Expr1
                               FROM            (SELECT        COUNT(*) AS CountPerDay
                                                         FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_11
                                                         WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                                                         GROUP BY CONVERT(DATE, ReadOn)) AS DailyCounts_2) AS AvgStepsPerDay_ReadOn,
                             (SELECT        AVG(CountPerDay) AS Expr1
                               FROM            (SELECT        COUNT(*) AS CountPerDay
                                                         FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_10
                                                         WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                                                         GROUP BY CONVERT(DATE, ParaphOn)) AS DailyCounts_1) AS AvgStepsPerDay_ParaphOn,
                             (SELECT        AVG(DATEDIFF(HOUR, GetOn, ParaphOn)) AS Expr1
                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_9
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)) AS AvgFlowStepExecutionTime,
                             (SELECT        TOP (1) Id
                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_8
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                               ORDER BY DATEDIFF(HOUR, GetOn, ParaphOn) DESC) AS FlowStepIdLongestFlowStep,
                             (SELECT        TOP (1) NotationName
                               FROM            dbo.tbl_mdl_xNotation AS tbl_mdl_xNotation_1
                               WHERE        (Id =
                                                             (SELECT        TOP (1) xNotationId
                                                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_7
                                                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                                                               GROUP BY xNotationId
                                                               ORDER BY SUM(DATEDIFF(HOUR, GetOn, ParaphOn)) DESC))) AS StepNameLongestFlowStep,
                             (SELECT        TOP (1) xCoverId
                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_6
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                               ORDER BY DATEDIFF(HOUR, GetOn, ParaphOn) DESC) AS CoverIdLongestFlowStep,
                             (SELECT        xPeopleId
                               FROM            dbo.tbl_crtbl_xCover
                               WHERE        (Id =
                                                             (SELECT        TOP (1) xCoverId
                                                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_5
                                                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                                                               ORDER BY DATEDIFF(HOUR, GetOn, ParaphOn) DESC))) AS PeopleIdLongestFlowStep,
                             (SELECT        FirstName + ' ' + LastName AS Expr1
                               FROM            dbo.tbl_ifstr_xPeople
                               WHERE        (Id =
                                                             (SELECT        xPeopleId
                                                               FROM            dbo.tbl_crtbl_xCover AS tbl_crtbl_xCover_3
                                                               WHERE        (Id =
                                                                                             (SELECT        TOP (1) xCoverId
                                                                                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_4
                                                                                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id)
                                                                                               ORDER BY DATEDIFF(HOUR, GetOn, ParaphOn) DESC))))) AS PeopleNameLongestFlowStep,
                             (SELECT        TOP (1) xCoverId
                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_3
                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id) AND (ParaphOn IS NOT NULL)
                               ORDER BY DATEDIFF(HOUR, GetOn, ParaphOn)) AS CoverIdShortestFlowStep,
                             (SELECT        xPeopleId
                               FROM            dbo.tbl_crtbl_xCover AS tbl_crtbl_xCover_2
                               WHERE        (Id =
                                                             (SELECT        TOP (1) xCoverId
                                                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_2
                                                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id) AND (ParaphOn IS NOT NULL)
                                                               ORDER BY DATEDIFF(HOUR, GetOn, ParaphOn)))) AS PeopleIdShortestFlowStep,
                             (SELECT        FirstName + ' ' + LastName AS Expr1
                               FROM            dbo.tbl_ifstr_xPeople AS tbl_ifstr_xPeople_1
                               WHERE        (Id =
                                                             (SELECT        xPeopleId
                                                               FROM            dbo.tbl_crtbl_xCover AS tbl_crtbl_xCover_1
                                                               WHERE        (Id =
                                                                                             (SELECT        TOP (1) xCoverId
                                                                                               FROM            dbo.tbl_mdl_xFlowStep AS tbl_mdl_xFlowStep_1
                                                                                               WHERE        (xFlowId = dbo.tbl_mdl_xFlow.Id) AND (ParaphOn IS NOT NULL)
                                                                                               ORDER BY DATEDIFF(HOUR, GetOn, ParaphOn)))))) AS PeopleNameShortestFlowStep
FROM            dbo.tbl_mdl_xFlow
WHERE        (IsRemoved = 0)

GO

/****** Object: View [dbo].[vw_pm_xNotation]   Script Date: 1/8/2026 1:18:40 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER VIEW [dbo].[vw_pm_xNotation]
AS
SELECT
 DISTINCT
 Id,
 NotationName,
 (SELECT
   TOP (1) xCoverId
  FROM
  dbo.tbl_mdl_xFlowStep AS f
  WHERE
   (xNotationId = dbo.tbl_mdl_xNotation.Id)
  GROUP BY
  xCoverId
  ORDER BY
   COUNT(*) DESC) AS MostFrequentCoverId,
 (SELECT
   xPeopleId
  FROM
  dbo.tbl_crtbl_xCover
  WHERE
   (Id = (SELECT
           TOP (1) xCoverId
          FROM
          dbo.tbl_mdl_xFlowStep AS f
          WHERE
           (xNotationId = dbo.tbl_mdl_xNotation.Id)
          GROUP BY
          xCoverId
          ORDER BY
           COUNT(*) DESC))) AS MostFrequentPeopleId,
 (SELECT
   FirstName + ' ' + LastName AS Expr1
  FROM
  dbo.tbl_ifstr_xPeople
  WHERE
   (Id = (SELECT
           xPeopleId
          FROM
          dbo.tbl_crtbl_xCover AS tbl_crtbl_xCover_1
          WHERE
           (Id = (SELECT
                   TOP (1) xCoverId
                  FROM
                  dbo.tbl_mdl_xFlowStep AS f
                  WHERE
                   (xNotationId = dbo.tbl_mdl_xNotation.Id)
                  GROUP BY
                  xCoverId
                  ORDER BY
                   COUNT(*) DESC))))) AS MostFrequentPeopleName,
 (SELECT
   CASE
     WHEN COUNT(DISTINCT CAST(f.GetOn AS DATE)) = 0 THEN 0
     ELSE COUNT(*) * 1.0 / COUNT(DISTINCT CAST(f.GetOn AS DATE))
   END AS Expr1
  FROM
  dbo.tbl_mdl_xFlowStep AS f
  WHERE
   (xNotationId = dbo.tbl_mdl_xNotation.Id)) AS AvgFrequencyPerDay,
 (SELECT
   CASE
     WHEN COUNT(DISTINCT (YEAR(f.GetOn) * 100 + MONTH(f.GetOn))) = 0
     THEN
       0
     ELSE
       COUNT(*) *
       1.0 /
       COUNT(DISTINCT (YEAR(f.GetOn) * 100 + MONTH(f.GetOn)))
   END AS Expr1
  FROM
  dbo.tbl_mdl_xFlowStep AS f
  WHERE
   (xNotationId = dbo.tbl_mdl_xNotation.Id)) AS AvgFrequencyPerMonth,
 (SELECT
   COUNT(*) AS Expr1
  FROM
  dbo.tbl_mdl_xFlowStep AS f
  WHERE
   (xNotationId = dbo.tbl_mdl_xNotation.Id)) AS FrequencyPerAllFlowSteps,
 NotationId
FROM
dbo.tbl_mdl_xNotation
WHERE
 (IsRemoved = 0 AND NotationType = 12)

GO

/****** Object: View [dbo].[vw_pm_xProcessVersion]   Script Date: 1/8/2026 1:18:40 PM ******/

GO
SET ANSI_NULLS ON;
GO
SET QUOTED_IDENTIFIER ON;
GO
CREATE OR ALTER VIEW [dbo].[vw_pm_xProcessVersion]
AS
SELECT        Id, xProcessId,
                             (SELECT        Title
                               FROM            dbo.tbl_mdl_xProcess
                               WHERE        (Id = dbo.tbl_mdl_xProcessVersion.xProcessId)) AS ProcesTitle, Version, Type,
                             (SELECT        COUNT(*) AS Expr1
                               FROM            dbo.tbl_mdl_xFlow
                               WHERE        (xProcessVersionId = dbo.tbl_mdl_xProcessVersion.Id) AND (IsDone = 1)) AS IsDoneFlowsCount
FROM            dbo.tbl_mdl_xProcessVersion
WHERE        (IsRemoved = 0)

GO

");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
