/*
 * Runs the two support servers as python3 child processes for the lifetime of a test class and
 * points the services assembly's settings at them. The constructor picks two free loopback ports
 * and starts each server, waiting until its port accepts connections. It then writes the host,
 * SMTP port and FTP URL into the Settings.Default instance, which it reaches by reflection.
 * Dispose kills both processes and deletes the mail and FTP folders.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TORBENIX.Services;

namespace TORBENIX.Tests.Support
{
    /// <summary>
    /// Starts the support's mail end (Debian's aiosmtpd, each message kept in the Maildir Mails) and FTP end
    /// (pyftpdlib, writable folder Ftp) on free loopback ports and points the program's settings at them.
    /// </summary>
    public sealed class SupportEndsFixture : IDisposable
    {
        private readonly Process smtp, ftp;

        /// <summary>
        /// Only the path is made here; the folder appears once the mail server writes to it, which
        /// is why Dispose checks that it exists.
        /// </summary>
        public string Mails { get; } = Path.Combine(Path.GetTempPath(), "torbenix-mail-" + Guid.NewGuid().ToString("N"));

        public string Ftp { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "torbenix-ftp-" + Guid.NewGuid().ToString("N"))).FullName;

        public SupportEndsFixture()
        {
            int smtpPort = FreePort(), ftpPort = FreePort();
            smtp = Start($"-m aiosmtpd -n -l 127.0.0.1:{smtpPort} -c aiosmtpd.handlers.Mailbox \"{Mails}\"", smtpPort);
            ftp = Start($"-m pyftpdlib -i 127.0.0.1 -p {ftpPort} -w -d \"{Ftp}\"", ftpPort);
            // The Settings type is found by name in DeviceInfoService's assembly, and its static
            // Default instance is read by reflection.
            var settings = (SettingsBase)typeof(DeviceInfoService).Assembly.GetType("TORBENIX.Services.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["Support_Host"] = "127.0.0.1";
            settings["Support_Port"] = smtpPort.ToString();
            settings["Support_FtpURL"] = $"ftp://127.0.0.1:{ftpPort}/";
        }

        public static int FreePort()
        {
            // Binding port 0 lets the OS choose a free port, which is read back and released for
            // the server to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static Process Start(string args, int port)
        {
            Process process = Process.Start(new ProcessStartInfo("/usr/bin/python3", args) { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart (about ten seconds), until a connection
            // succeeds; if none does, the process is returned anyway.
            for (int i = 0; i < 100; i++)
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            return process;
        }

        public void Dispose()
        {
            foreach (Process process in new[] { smtp, ftp })
            {
                // Waiting for exit after the kill lets the process end before its folders are
                // deleted.
                process.Kill();
                process.WaitForExit();
            }
            if (Directory.Exists(Mails))
                Directory.Delete(Mails, true);
            Directory.Delete(Ftp, true);
        }
    }
}
