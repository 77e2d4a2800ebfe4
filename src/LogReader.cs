/*
 * Loads a text file into an in-memory list of lines, which callers read through LogFileText after
 * calling ReadLogFile. The path is fixed at construction, and each call to ReadLogFile rebuilds
 * the list from scratch, so earlier lines never carry over.
 */
using System.Collections.Generic;
using System.IO;

namespace ACPLogAnalyzer
{
    class LogReader
    {
        string m_path;
        List<string> logFileText;

        public List<string> LogFileText
        {
            get { return logFileText; }
            set { logFileText = value;}
        }

        private LogReader()
            : this("")
        {
        }


        public LogReader(string path)
        {
            m_path = path;
        }

        public bool ReadLogFile()
        {
            // The list is replaced before the path check, so a false result leaves either an empty
            // list or the lines read before an error.
            logFileText = new List<string>();

            if (m_path == null || m_path.Length ==0)
            {
                return false;
            }

            StreamReader logFileReader = null;
            try
            {
                logFileReader = new StreamReader(m_path);
                string lastLine;
                do
                {
                    // ReadLine returns null at end of file, which both skips the add and ends the
                    // loop.
                    lastLine = logFileReader.ReadLine();
                    if (lastLine != null)
                    {
                        logFileText.Add(lastLine);
                    }
                }
                while (lastLine != null);
            }
            catch
            {
                return false;
            }
            finally
            {
                // The reader is null here if the StreamReader constructor threw, for example on a
                // missing file.
                if (logFileReader != null)
                {
                    logFileReader.Close();
                }
            }
            return true;
        }
    }
}
