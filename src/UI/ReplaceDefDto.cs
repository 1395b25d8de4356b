namespace Belrilio.UI
{
    /// <summary>
    /// The rename rule: a regular expression and its replacement, as saved in fkn-replace-def.json.
    /// </summary>
    public class ReplaceDefDto
    {
        public string FindWhat { get; set; } = string.Empty;
        public string ReplaceWith { get; set; } = string.Empty;
    }
}
