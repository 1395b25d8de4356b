namespace Belrilio.Interop;

/// <summary>
/// Base of the classes the host calls through COM.
/// </summary>
public abstract class InteropBase
{
    /// <summary>
    /// The status every entry point returns when it worked: no error text.
    /// </summary>
    public const string Success = "";
}
