namespace xBasic.Interface
{
    /// <summary>
    /// A single sign-on provider. Nothing is called through the interface, so it declares no member.
    /// </summary>
    public interface ISSO
    {
    }
}
