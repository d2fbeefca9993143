namespace xLogic.Session;

// Placeholder: the session helper writes this class.
public static partial class xSession
{
}
