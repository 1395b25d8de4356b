using System.Runtime.InteropServices;

namespace Belrilio.Interop;

/// <summary>
/// One result row handed back to the host: the new full name and the name's index in the input.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct AttEditResEntry
{
    public string CNameNew;
    public int CInd;
}
