// Stands in for the Unity engine's UnityEngine.SystemInfo (not the engine): what the machine it
// runs on says about itself.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class SystemInfo
    {
        /// <summary>
        /// The operating system and processor, e.g. "Ubuntu 24.04 LTS X64".
        /// </summary>
        public static string deviceModel
        {
            get
            {
                return RuntimeInformation.OSDescription + " " + RuntimeInformation.OSArchitecture;
            }
        }

        /// <summary>
        /// A hex id that stays the same for this machine and user.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        /// <summary>
        /// The memory available to the program, in megabytes.
        /// </summary>
        public static int systemMemorySize
        {
            get
            {
                return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            }
        }
    }
}
