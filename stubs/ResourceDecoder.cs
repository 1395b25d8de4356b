// Stand-in for the project's hidden-string decoder, which is not part of this source. It decodes
// nothing: it gives the number back as text.
namespace Belrilio.UI
{
    internal static class ResourceDecoder
    {
        internal static string GetString(int id) => id.ToString();
    }
}
