/*
 * Maps a logger type to one of the two NLog configurations, installs that configuration globally
 * and returns the logger with the matching name.
 */
using System;
using NLog;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Logging;
using WelleLia.CubeBrowser.Helpers;

namespace WelleLia.CubeBrowser.Logging
{
    public class LoggingHelper
    {
        public static Logger GetLogger(Type type)
        {
            string logger;

            if (type == typeof(FileLogger))
            {
                // Assigning LogManager.Configuration replaces the process-wide configuration, so
                // the latest GetLogger call decides which file every logger writes to, since both
                // rules match any logger name.
                LogManager.Configuration = new FileLoggingConfiguration();
                logger = FileLoggingConfiguration.FILE_LOGGER_NAME;
            }
            else if (type == typeof(TimeLogger))
            {
                LogManager.Configuration = new TimeLoggingConfiguration();
                logger = TimeLoggingConfiguration.TIME_LOGGER_NAME;
            }
            else
            {
                throw new Exception("Logger for this type is not implemented yet");
            }

            return LogManager.GetLogger(logger);
        }
    }
}
