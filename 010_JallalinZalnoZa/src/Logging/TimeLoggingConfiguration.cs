/*
 * Sets up NLog to write entries into Time-info.log in a fixed subfolder of the current user's
 * local application data folder.
 */
using NLog.Targets;
using NLog.Config;
using NLog;
using Jallalin.ZalnoZa.Gui;


namespace Jallalin.ZalnoZa.Logging
{
    public class TimeLoggingConfiguration : LoggingConfiguration
    {
        public const string TIME_LOGGER_TARGET_NAME = "timeLoggerFileTarget";
        public const string TIME_LOGGER_NAME = "TimeLogger";

        public TimeLoggingConfiguration() : base()
        {
            var target = new FileTarget();
            target.Name = TIME_LOGGER_TARGET_NAME;
            target.FileName = "${specialfolder:folder=LocalApplicationData}/Jallalin Energy/CubeBrowser/Time-info.log";
            // No separator is placed between the date and the message, unlike the Main.log layout.
            target.Layout = "${longdate}${message}";

            base.AddTarget(target);

            // The '*' pattern sends Info and above from every logger, not only one named
            // TIME_LOGGER_NAME.
            var rule = new LoggingRule("*", LogLevel.Info, target);

            base.LoggingRules.Add(rule);
            
        }
    }
}
