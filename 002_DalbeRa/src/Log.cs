using System;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;



namespace DalbeRa
{
    /// Summary:
    ///         Instance management of the Log instance.
    /// 
    /// Tags:   designpattern:singleton
    public class Log
    {
        //logging instance
        static private Log instance = null;

        // log file path
        static public string logFilePath;
        
        public Log()
        {
            try
            {
                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Will always return a valid reference to the Log object 
        /// </summary>
        static public Log Instance
        {
            // Created on first access. Log keeps no per-instance data, so every instance writes to
            // the same places.
            get
            {
                if (instance == null)
                    instance = new Log();
                return instance;
            }
        }


        /// <summary>
        ///     Write a write an event to the table ApplicationLog
        /// </summary>
        public void WriteLogEventToDatabase(string pApplicationNamespace, EventLogEntryType pType, string pMessage, string pStackTrace)
        {
            
            // Each call opens and closes its own connection with Windows authentication. An
            // exception from Open or from the procedure reaches the caller. CommandTimeout 0 lets
            // the command wait with no time limit.
            SqlConnection theConnection = null;
            SqlCommand command = new SqlCommand();
            theConnection = new SqlConnection("Server=dbserver.example;database=CalriLor;Asynchronous Processing=true;Trusted_Connection=true;MultipleActiveResultSets=True");
            command.Connection = theConnection;
            command.CommandTimeout = 0;
            theConnection.Open();

            command.Parameters.Clear();
            command.CommandType = CommandType.StoredProcedure;
            // Parameter names must match those of the stored procedure.
            command.CommandText = "appInsertApplicationLog";
            command.Parameters.Add(new SqlParameter("@ApplicationNamespace", pApplicationNamespace));
            // The entry type is stored as its name, such as "Error".
            command.Parameters.Add(new SqlParameter("@Type", pType.ToString()));
            command.Parameters.Add(new SqlParameter("@Message", pMessage));
            command.Parameters.Add(new SqlParameter("@StackTrace", pStackTrace));
            command.ExecuteNonQuery();
            if (theConnection != null) { command.Dispose(); theConnection.Close(); theConnection.Dispose(); }
        }


        /// <summary>
        ///     Write a write an event to a file
        /// </summary>
        public void WriteLogEventToFile(string pApplicationName, string pApplicationNamespace, EventLogEntryType pType, string pMessage, string pStackTrace)
        {
            // Format message
            string theMessage = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss: ") + pType
                + " at " + pApplicationNamespace + Environment.NewLine
                + pMessage + Environment.NewLine + pStackTrace + Environment.NewLine + Environment.NewLine;


            // On the terminal server the folder is under D:\TSUsers, named by the lowercased part
            // of the account name after the last backslash. Elsewhere it is a per-application
            // folder under local application data.
            string folder = Environment.MachineName.Equals("termserver.example") ? Path.Combine(@"D:\TSUsers\" + WindowsIdentity.GetCurrent().Name.Substring(WindowsIdentity.GetCurrent().Name.LastIndexOf('\\') + 1).ToLowerInvariant(), "Application Data")
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jallalin Energy", pApplicationName);
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            // This field is static and overwritten on each call, so it holds the path of the file
            // written last.
            logFilePath = Path.Combine(folder, "LogFile" + pApplicationName + ".txt");

            if (!File.Exists(logFilePath))
                File.WriteAllText(logFilePath, theMessage);
            else
            {
                using (StreamWriter w = File.AppendText(logFilePath))
                {
                    w.Write(theMessage);
                }
            }
        }
    }
}
