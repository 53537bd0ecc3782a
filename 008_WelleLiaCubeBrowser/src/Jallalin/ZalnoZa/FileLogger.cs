/*
 * Static logging helpers: Log sends a message to NLog at Info level, and LogToLocal appends a
 * pipe-separated line, prefixed by the name set through SetLoggerName, to a local text file under
 * a shared lock.
 */
using System;
using System.IO;
using System.Text;
using NLog;

namespace Jallalin.ZalnoZa
{
	public class FileLogger
	{
		public static readonly Logger NLogger = LogManager.GetCurrentClassLogger();
		private static readonly object SyncRoot = new object();
		private static string LoggerName;
		public static void SetLoggerName(string name)
		{
			LoggerName = name;
		}

		public static void Log(string message, params object[] arg)
		{
			if (arg.Length > 0)
			{
				StringBuilder bld = new StringBuilder();
				bld.Append(message);
				foreach (object o in arg)
				{
					// Each argument adds its runtime type and value, so Log("Opened", 3) logs
					// "Opened System.Int32:3 ".
					bld.Append(string.Format(" {0}:{1} ", o.GetType(), o));
				}
				message = bld.ToString();
			}
			NLogger.Info(message);
		}

		public static void LogToLocal(string message)
		{
			lock (SyncRoot)
			{
				try
				{
					using (StreamWriter sw = new StreamWriter("LocalLog.txt", true))
					{
						sw.WriteLine(string.Format("{0}|{1}|{2}", LoggerName, message, DateTime.Now));
					}
				}
				catch
				{
					//just skip, this does not always work
				}
			}
		}
	}
}
