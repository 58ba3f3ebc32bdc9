using System.Text;
using NLog;

namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Writes each message as a TeamCity service message, so the build log of the scheduled run
    /// shows it with its status.
    /// </summary>
    public class TeamcityLogger : IProviderLogger
    {
        private readonly Logger _logger;

        public TeamcityLogger(Logger logger)
        {
            _logger = logger;
        }

        public void Info(string message)
        {
            _logger.Info(ServiceMessage(message, "NORMAL"));
        }

        public void Error(string message)
        {
            _logger.Error(ServiceMessage(message, "ERROR"));
        }

        private static string ServiceMessage(string text, string status)
        {
            return $"##teamcity[message text='{Escape(text)}' status='{status}']";
        }

        /// <summary>
        /// TeamCity's escaping: a '|' before each of | ' [ ], and |n, |r for line breaks.
        /// </summary>
        private static string Escape(string text)
        {
            var escaped = new StringBuilder();
            foreach (var c in text)
            {
                switch (c)
                {
                    case '|': case '\'': case '[': case ']': escaped.Append('|').Append(c); break;
                    case '\n': escaped.Append("|n"); break;
                    case '\r': escaped.Append("|r"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }
    }
}
