/*
 * Appends lines to text files through one shared instance and serializes writes per file path.
 * WriteToFileAutoPath builds a dated path under the application base directory, registers that
 * path in _locks, timestamps the line and passes it to WriteToFile. WriteToFile locks on the
 * registered string and appends in UTF-8. Any failure is written as its message to LogError.txt in
 * the root.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace Log4NetLibrary
{
    public class LCTClassLog
    {
        private int count = 0;
        private static LCTClassLog _instance = new LCTClassLog();

        /// <summary>
        /// 要写入的文件根目录
        /// </summary>
        public string RootPath
        {
            get
            {
                return _rootPath;
            }
        }

        /// <summary>
        /// 文件资源句柄
        /// </summary>
        private Dictionary<string, string> _locks = new Dictionary<string, string>();
        private string _rootPath = AppDomain.CurrentDomain.BaseDirectory;

        private LCTClassLog()
        {
        }

        public static LCTClassLog GetInstance()
        {
            return _instance;
        }


        /// <summary>
        /// log写入到文件
        /// </summary>
        /// <param name="t"></param>
        /// <param name="content"></param>
        public void WriteToFileAutoPath(string t, string content, bool hasDataStamp = true)
        {
            // For t "Net", the path is {base}/Net/yyyy-MM-dd.txt, so a new file starts each
            // calendar day.
            string filePath = string.Format("{0}/{1}/{2}.txt", RootPath, t, DateTime.Now.ToString("yyyy-MM-dd"));

            // Registers the path once so every writer locks the same string instance for that
            // file; the check runs inside the lock so no duplicate Add occurs.
            lock (_locks)
            {
                if (!_locks.ContainsKey(filePath))
                {
                    _locks.Add(filePath, filePath);
                }
            }



            content = hasDataStamp ? string.Format("{0}::{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), content) : content;


            WriteToFile(filePath, new List<string>() { content });


        }

        public void WriteToFile(string filePath, IEnumerable<string> content)
        {
            try
            {
                count++;
                string fileLock;
                lock (_locks)
                {
                    // Throws KeyNotFoundException for a path never passed through
                    // WriteToFileAutoPath; the catch below then records that message instead of
                    // the content.
                    fileLock = _locks[filePath];
                }
                lock (fileLock)
                {
                    new FileInfo(filePath).Directory.Create();
                    File.AppendAllLines(filePath, content, Encoding.UTF8);
                }
            }
            catch (Exception ex)
            {
                File.AppendAllLines(string.Format("{0}/LogError.txt", RootPath), new List<string>() { ex.Message }, Encoding.UTF8);
            }
            finally
            {
                // The counter covers calls for all paths; on the 201st call it forces a collection
                // and resets to zero, so this runs once every 201 writes.
                if (count > 200)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    count = 0;
                }
            }
        }
    }
}
