using System;
 
namespace WelleLia.FileControl
{
    public class FilePath
    {
        static string userData = null;

        /// <summary>
        /// Folder returned will end with '\\'.
        /// </summary>
        public static string ProgramFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Folder returned will end with '\\'.
        /// </summary>
        public static string UserData
        {
            get
            {
                // The value is resolved once and cached for the process; later changes to
                // configuration.ini are not seen.
                if (userData == null)
                {
                    string res = IniConfig.Get("UserDataPath");
                    
                    if (res != null && res != "default")
                    {
                        // A configured path such as " D:\data\\ " becomes "D:\data\", keeping
                        // exactly one trailing backslash as ProgramFolder does.
                        userData = res.Trim().TrimEnd('\\') + "\\";
                        FileManager.EnsurePathExists(userData);
                    } else
                    {
                        // The default folder is not created here, unlike the configured one;
                        // callers must ensure it exists before writing.
                        userData = combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                            "WelleLia", "CubeBrowser") + "\\";
                    }
                }
                return userData;
            }
        }

        public static string Combine(params string[] path)
        {
            // Starting from an empty string leaves the first argument as the base, giving a
            // relative path unless that argument is rooted.
            return combine("", path);
        }

        /// <summary>
        /// Combines the arguments and the UserData path. example: UserData=C:\users\mike. param=[logs,test.txt]. result=C:\users\mike\logs\test.txt
        /// </summary>
        /// <param name="path">Directory names and/or file name.</param>        
        public static string CombineUserData(params string[] path)
        {
            return combine(UserData, path);
        }

        /// <summary>
        /// Combines the arguments and the ProgramFolder path. example: ProgramFolder=X:\program. param=[logs,test.txt]. result=X:\program\logs\test.txt
        /// </summary>
        /// <param name="path">Directory names and/or file name.</param>        
        public static string CombineProgramFolder(params string[] path)
        {
            return combine(ProgramFolder, path);
        }

        private static string combine(string start, params string[] path)
        {
            string result = start;
            foreach (var param in path)
            {
                // Path.Combine drops everything before a rooted part, so an argument like "C:\x"
                // discards the start folder.
                result = System.IO.Path.Combine(result, param);
            }
            return result;
        }
    }
}
