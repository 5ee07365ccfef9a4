/*
 * Downloads files from a world's server while showing a small progress window. In ftp mode,
 * FtpConnect, FtpChangeWorkingDirectory and FtpClose act on the FTP connection; over http they do
 * nothing or only remember the folder for the URL. DownloadToStream fetches the raw gzip bytes
 * through FtpDownloadStream into memory via the nested progress stream. It then unpacks them into
 * the caller's stream and reports sizes and times to the callback.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;

namespace WorldGate
{
    // transfers from the pw's server, over ftp or http, with a progress and abort window
    public class wg_ftp : Form
    {
        /// <summary>
        /// Sizes are bytes, packed and unpacked. Both times are DateTime ticks of 100 ns counted
        /// from the start: the first runs to the end of the download, and the second also includes
        /// unpacking.
        /// </summary>
        public delegate void timing(long bytes_downloaded, long bytes_uncompressed, long time_download, long time_total);

        /// <summary>
        /// Only the abort button sets it here. Once it is true, each later download fails at its
        /// first written block until something clears it.
        /// </summary>
        public bool flag_abort;

        string acc, pass, host, folder;
        UInt16 port;
        bool ftpmode;
        timing notify;
        FTPConnection ftp = new FTPConnection(new Container());

        Label lbl_caption = new Label();
        ProgressBar pb_progress = new ProgressBar();
        Button btn_abort = new Button();

        public wg_ftp(string acc, string pass, string host, UInt16 port, string folder, bool ftpmode, timing notify)
        {
            this.acc = acc;
            this.pass = pass;
            this.host = host;
            this.port = port;
            this.folder = folder;
            this.ftpmode = ftpmode;
            this.notify = notify;

            Text = "transfer";
            // Without a control box the window has no close button, so abort is the way to stop a
            // transfer.
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(320, 64);
            lbl_caption.SetBounds(4, 4, 312, 18);
            pb_progress.SetBounds(4, 26, 232, 30);
            btn_abort.SetBounds(240, 26, 76, 30);
            btn_abort.Text = "abort";
            btn_abort.Click += delegate { flag_abort = true; };
            Controls.Add(lbl_caption);
            Controls.Add(pb_progress);
            Controls.Add(btn_abort);
        }

        public void FtpConnect()
        {
            if (!ftpmode) return;

            ftp.UserName = acc;
            ftp.Password = pass;
            ftp.ServerAddress = host;
            ftp.ServerPort = port;
            ftp.Connect();
        }

        public void FtpChangeWorkingDirectory(string folder)
        {
            if (ftpmode)
                ftp.ChangeWorkingDirectory(folder);
            else
                this.folder = folder;
        }

        // the remote file's raw bytes; throws on failure
        public void FtpDownloadStream(Stream s, string remote)
        {
            // Backslash paths such as 'a\b.dat' become 'a/b.dat' for both FTP and the URL.
            remote = remote.Replace('\\', '/');

            if (ftpmode)
            {
                ftp.DownloadStream(s, remote);
                return;
            }

            string url = host;
            if (!url.ToLower().StartsWith("http://")) url = "http://" + url;
            if (folder != "") url = url.TrimEnd('/') + "/" + folder.Trim('/');

            using (WebResponse resp = WebRequest.Create(url.TrimEnd('/') + "/" + remote).GetResponse())
                resp.GetResponseStream().CopyTo(s);
        }

        // downloads a gzip'ed file and unpacks it into the stream; false on failure or abort
        public bool DownloadToStream(Stream s, string caption, string remote, long length_on_server)
        {
            lbl_caption.Text = caption;
            pb_progress.Value = 0;
            // The bar's range comes from the expected size, clamped to 1..int.MaxValue: 0 gives 1,
            // and 3,000,000,000 gives 2,147,483,647.
            pb_progress.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1, length_on_server));
            Application.DoEvents();

            try
            {
                long start = DateTime.Now.Ticks;
                MemoryStream packed = new MemoryStream();
                FtpDownloadStream(new progress(packed, this), remote);
                long downloaded = DateTime.Now.Ticks;

                // at is taken before unpacking, so the unpacked count covers only this file even
                // when s already holds data.
                long at = s.Position, bytes = packed.Length;
                packed.Seek(0, SeekOrigin.Begin);
                using (GZipStream gz = new GZipStream(packed, CompressionMode.Decompress))
                    gz.CopyTo(s);

                notify(bytes, s.Position - at, downloaded - start, DateTime.Now.Ticks - start);
                return true;
            }
            catch
            {
                // Any failure, whether network, bad gzip data or an abort, gives false. In that
                // case s may already hold part of the unpacked bytes.
                return false;
            }
        }

        public void FtpClose()
        {
            if (ftpmode) ftp.Close();
        }

        // passes the download on, moves the progress bar and stops on abort
        class progress : Stream
        {
            Stream inner;
            wg_ftp owner;

            public progress(Stream inner, wg_ftp owner)
            {
                this.inner = inner;
                this.owner = owner;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // The flag is checked before each block. After abort, the block is dropped and the
                // exception ends the download, so DownloadToStream returns false.
                if (owner.flag_abort) throw new OperationCanceledException("aborted");

                inner.Write(buffer, offset, count);
                // inner.Length is the number of bytes received so far. The clamp keeps the bar
                // valid when the file is larger than the expected size.
                owner.pb_progress.Value = (int)Math.Min(owner.pb_progress.Maximum, inner.Length);
                // Pumping messages here is what lets the abort click run while the download holds
                // the thread.
                Application.DoEvents();
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return inner.Length; } }
            public override long Position { get { return inner.Position; } set { throw new NotSupportedException(); } }
            public override void Flush() { inner.Flush(); }
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
