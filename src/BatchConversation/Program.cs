/*
 * Console entry point. It reads the batch mode from the arguments, runs one ConversationProcessor
 * pass for that mode and logs any exception instead of letting it escape.
 */
using System;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace BatchConversation
{
    class Program
    {
        static readonly IProviderLogger Logger = new Evrifen.Teamcity.Loggers.TeamcityLogger(LogManager.GetCurrentClassLogger());
        static void Main(string[] args)
        {
            try
            {
                // A single argument is split on spaces, so one string "a b" acts like the two
                // arguments a and b; in both forms the mode is the second token.
                var process = args.Length == 1 ? args[0].Split(' ') : args;
                var processor = new ConversationProcessor();
                Logger.Info(string.Format("mode={0}", process[1]));
                processor.Process(process[1]);
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
        }
    }
}
