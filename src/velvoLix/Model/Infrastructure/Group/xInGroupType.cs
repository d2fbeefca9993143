/*
 * Kinds of member a group can hold, from organization category down to a single xPeople, plus all
 * people (5) and a dynamic set (6).
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Infrastructure.Group;

public enum xInGroupType
{
    /// <summary>
    ///  رده سازمانی
    /// </summary>
    [Display(Name="رده سازمانی")] xOrgCategoty=0,
    [Display(Name="سازمان")] xOrg=1,
    [Display(Name="واحد")] xOrgUnit=2,
    [Display(Name="جایگاه سازمانی")] xOrgPost=3,
    [Display(Name="کاربر")] xPeople=4,
    [Display(Name= "همه کاربران")] AllxPeople = 5,
    [Display(Name="داینامیک")] dynamic=6
}
