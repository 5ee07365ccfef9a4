// Stand-in for the outside FTP component that the profile dialog and wg_ftp use (not served by a registry):
// only the members they call, handing the protocol on to the NuGet package FluentFTP (passive mode).
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
    public class PortRange
    {
        public ushort HighPort = 5000;
    }

    public class FTPConnection : Component
    {
        FtpClient client;

        public FTPConnection(IContainer container)
        {
            container.Add(this);
            FilePathEncoding = Encoding.UTF8;
        }

        // kept for the designer; this stand-in transfers in passive mode only and never contacts PublicIPAddress
        public PortRange ActivePortRange { get; set; }
        public string PublicIPAddress { get; set; }
        /// <summary>
        /// These are stored only: nothing in this stub reads ParsingCulture or
        /// TransferNotifyInterval, while the library uses them to parse dates in directory listings
        /// and to space its transfer-progress events.
        /// </summary>
        public CultureInfo ParsingCulture { get; set; }
        public long TransferNotifyInterval { get; set; }

        public Encoding FilePathEncoding { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ServerAddress { get; set; }
        public int ServerPort { get; set; } = 21;
        public int Timeout { get; set; }

        public void Connect()
        {
            Close(true);
            client = new FtpClient(ServerAddress, UserName, Password, ServerPort);
            client.Encoding = FilePathEncoding;
            if (Timeout > 0)
            {
                client.Config.ConnectTimeout = Timeout;
                client.Config.ReadTimeout = Timeout;
                client.Config.DataConnectionConnectTimeout = Timeout;
                client.Config.DataConnectionReadTimeout = Timeout;
            }
            client.Connect();
        }

        public void ChangeWorkingDirectory(string folder)
        {
            client.SetWorkingDirectory(folder);
        }

        public long GetSize(string file)
        {
            long size = client.GetFileSize(file, -1);
            if (size < 0) throw new FileNotFoundException("no such file on the server: " + file);
            return size;
        }

        public void DownloadStream(Stream destination, string remoteFile)
        {
            if (!client.DownloadStream(destination, remoteFile))
                throw new IOException("download failed: " + remoteFile);
        }

        public void Close()
        {
            if (client != null && client.IsConnected) client.Disconnect();
            Close(true);
        }

        public void Close(bool abruptly)
        {
            if (client != null) client.Dispose();
            client = null;
        }
    }
}
