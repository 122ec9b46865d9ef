// Plain stand-in of the engine's SystemInfo: the values of the machine it runs on. There is no
// graphics device here, so the graphics members answer as the engine does without one ("Null Device").
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        // The board's name and maker when the system tells them, as the engine reports a desktop.
        public static string deviceModel
        {
            get
            {
                string product = ReadLine("/sys/class/dmi/id/product_name"), vendor = ReadLine("/sys/class/dmi/id/sys_vendor");
                if (product == null) return RuntimeInformation.OSArchitecture + " machine";
                return vendor == null ? product : product + " (" + vendor + ")";
            }
        }

        static string ReadLine(string path)
        {
            try { return File.Exists(path) ? File.ReadLines(path).FirstOrDefault()?.Trim() : null; }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }
        /// <summary>
        /// Always Desktop, whatever the machine; Unity reports Handheld on phones and tablets and
        /// Console on consoles.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = SHA1.Create())
                {
                    var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName + "/" + processorType));
                    return string.Concat(bytes.Select(b => b.ToString("x2")));
                }
            }
        }

        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return "Unknown"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsPixelFillrate { get { return -1; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static int supportedRenderTargetCount { get { return 0; } }
        public static bool supports3DTextures { get { return false; } }
        public static bool supportsComputeShaders { get { return false; } }
        public static bool supportsShadows { get { return false; } }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static string processorType
        {
            get
            {
                try
                {
                    if (File.Exists("/proc/cpuinfo"))
                    {
                        var line = File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name", StringComparison.Ordinal));
                        if (line != null) return line.Substring(line.IndexOf(':') + 1).Trim();
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
                return RuntimeInformation.ProcessArchitecture.ToString();
            }
        }
    }
}
