using System.Text.RegularExpressions;

namespace Belrilio.UI
{
    /// <summary>
    /// A compiled rename rule.
    /// </summary>
    public class MatchResult
    {
        private readonly Regex _regex;
        private readonly string _replacement;

        internal MatchResult(Regex regex, string replacement)
        {
            _regex = regex;
            _replacement = replacement;
        }

        /// <summary>
        /// The input with every match replaced.
        /// </summary>
        public string Apply(string input) => _regex.Replace(input, _replacement);
    }
}
