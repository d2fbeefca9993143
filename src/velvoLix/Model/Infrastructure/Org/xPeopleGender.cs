/*
 * Person gender with labels; Female is 0, so an unset value reads as Female.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Infrastructure.Org;

public enum xPeopleGender
{
    [Display(Name = "آقا")] Male = 1,
    [Display(Name = "خانم")] Female = 0
}
