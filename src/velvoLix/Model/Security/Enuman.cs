/*
 * Security enums: how a session logged in, the subject and action of a login rule, and log
 * categories.
 */
namespace velvoLix.Model.Security;

public enum LoginType
{
    NotLogin = 0,
    ForgetPass = 5,
    API = 7,
    Coockie = 10,
    UserPassword = 20,
    Mobile = 21,
    USW = 22,
    Ticket = 30,
    Register = 40,
    UserToken = 50,
    SSOToken = 60
}

/// <summary>
/// Both rule enums use byte storage and start at 1, so 0 is neither a valid subject nor a valid
/// action.
/// </summary>
public enum LoginRuleSubjectType : byte
{
    User = 1,
    Group = 2
}

public enum LoginRuleAction : byte
{
    Allow = 1,
    Deny = 2,
}

public enum xLogType
{
    ImportMars = 0,
    ExportMars = 1,
    Security = 2,
    Configs = 3,
    Access = 4,
    UserActivity = 5,
    Requests = 6,
    Data = 7,
    Admin = 8,
    System = 9,
    Application = 10,
    Error = 11,
    Audit = 12,
    USW_SSO = 13,

}
