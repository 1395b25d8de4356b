using System;
using System.Text.RegularExpressions;

namespace Belrilio.UI
{
    internal static class ReplaceDefFactory
    {
        /// <summary>
        /// Compiles FindWhat as a regular expression with ReplaceWith as its replacement; a pattern
        /// that doesn't compile gives null and the parser's message.
        /// </summary>
        internal static (MatchResult?, string?) CreateReplacer(ReplaceDefDto replaceDef)
        {
            try
            {
                return (new MatchResult(new Regex(replaceDef.FindWhat), replaceDef.ReplaceWith), null);
            }
            catch (ArgumentException ex)
            {
                return (null, ex.Message);
            }
        }
    }
}
