/*
 * Two NLog configurations, each with one file target and one rule that sends Info and above from
 * every logger name to that target; a caller activates one by assigning it to
 * LogManager.Configuration.
 */
namespace Jallalin.ZalnoZa.Logging
{
    using NLog;
    using NLog.Config;
    using NLog.Targets;

    public class FileLoggingConfiguration : LoggingConfiguration
    {
        public const string FILE_LOGGER_TARGET_NAME = "fileLoggerTarget";
        public const string FILE_LOGGER_NAME = "FileLogger";

        public FileLoggingConfiguration() : base()
        {
            var fileLoggerTarget = new FileTarget()
            {
                Name = FILE_LOGGER_TARGET_NAME,
                FileName = "${basedir}/Main.log",
                Layout = "${longdate} ${message}"
            };

            AddTarget(fileLoggerTarget);

            var fileLoggerRule = new LoggingRule("*", LogLevel.Info, fileLoggerTarget);
            LoggingRules.Add(fileLoggerRule);
        }
    }
    public class TimeLoggingConfiguration : LoggingConfiguration
    {
        public const string TIME_LOGGER_TARGET_NAME = "timeLoggerFileTarget";
        public const string TIME_LOGGER_NAME = "TimeLogger";

        public TimeLoggingConfiguration() : base()
        {
            var fileLoggerTarget = new FileTarget()
            {
                Name = TIME_LOGGER_TARGET_NAME,
                FileName = "${specialfolder:folder=LocalApplicationData}/WelleLia/CubeBrowser/Time-info.log",
                Layout = "${longdate}${message}"
            };

            AddTarget(fileLoggerTarget);

            var fileLoggerRule = new LoggingRule("*", LogLevel.Info, fileLoggerTarget);
            LoggingRules.Add(fileLoggerRule);
        }
    }
}
