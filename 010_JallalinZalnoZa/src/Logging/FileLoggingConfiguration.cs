/*
 * Sets up NLog to write each entry as a long date followed by the message into Main.log in the
 * application's base directory.
 */
using NLog.Targets;
using NLog.Config;
using NLog;
using Jallalin.ZalnoZa.Gui;


namespace Jallalin.ZalnoZa.Logging
{
    public class FileLoggingConfiguration : LoggingConfiguration
    {
        public const string FILE_LOGGER_TARGET_NAME = "fileLoggerTarget";
        public const string FILE_LOGGER_NAME = "FileLogger";

        public FileLoggingConfiguration() : base()
        {
            var target = new FileTarget();
            target.Name = FILE_LOGGER_TARGET_NAME;
            target.FileName = "${basedir}/Main.log";
            target.Layout = "${longdate} ${message}";

            base.AddTarget(target);

            // The '*' pattern matches every logger name, so Info and above from any logger goes to
            // this file.
            var rule = new LoggingRule("*", LogLevel.Info, target);

            base.LoggingRules.Add(rule);
        }
    }
}
