using System;
using System.IO;

namespace SingleInstance
{
    /// <summary>
    /// Tells whether this launch is the only one running under the given name. It holds an
    /// exclusive lock on a file named after it in the temp folder, which other processes see under
    /// .NET and Mono alike (a named Mutex is private to its process under Mono). The lock goes with
    /// the process, so a crash blocks no later start.
    /// </summary>
    public class SingleProgramInstance : IDisposable
    {
        private FileStream lockFile;

        public SingleProgramInstance(string name)
        {
            lockFile = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"),
                                      FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                lockFile.Lock(0, 1);
            }
            catch (IOException)
            {
                // Another launch holds the lock.
                lockFile.Dispose();
                lockFile = null;
            }
        }

        public bool IsSingleInstance
        {
            get { return lockFile != null; }
        }

        public void Dispose()
        {
            if (lockFile != null)
            {
                lockFile.Dispose();
                lockFile = null;
            }
        }
    }
}
