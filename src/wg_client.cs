/*
 * Runs a Windows Forms client that lists local .pw profiles kept in a worldgate folder beside the
 * executable and, for the selected one, connects through wg_ftp, loads an information file into a
 * pw object, and compares its listed folders, files, ERF archives and ERF resources against the
 * local disk. After a confirmation it downloads what differs, verifies length and MD5, rebuilds
 * ERF archives from kept and fresh resources, then fetches portrait icons. Settings come from
 * worldgate.ini and from command-line words, and update_ini writes them back only once
 * wg_client_Load has cleared wg_parsing. Transfer figures arrive through the timing callback given
 * to wg_ftp, and further handlers copy a user override folder to and from per-profile backups
 * under worldgate\override.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;

using OEIShared.IO.ERF;

namespace WorldGate
{
    public partial class wg_client : Form
    {
        // === const values ===
        const int wg_version_datafile = 1;
        /// <summary>
        /// Window title prefix; wg_client_Load appends the product version in parentheses.
        /// </summary>
        const string wg_name = "Braravia's WorldGate Client";
        /// <summary>
        /// Subfolder of the startup path that holds .pw profiles, worldgate.ini, logs, saved
        /// messages and the override backups.
        /// </summary>
        const string wg_const_path = "worldgate\\";
        /// <summary>
        /// Number of samples kept in count_buf and time_buf, so the "actual speed" label covers
        /// roughly the last few seconds of transfers.
        /// </summary>
        const int buffers = 3;

        // === connection management vars ===
        string wg_path = "";
        /// <summary>
        /// Stays true until wg_client_Load has read the ini and command line, so update_ini writes
        /// nothing while checkbox handlers fire during start-up.
        /// </summary>
        bool wg_parsing = true;

        /// <summary>
        /// Option flags; each can be switched on by the ini file or by a command-line word, and
        /// wg_auto is set only by the autoupdate argument and suppresses every prompt and error
        /// box.
        /// </summary>
        bool wg_donotnag;
        bool wg_auto;
        bool wg_automigrate;
        bool wg_override;
        bool wg_override_auto;

        // === alignment / sizing vars ===
        long count_dl = 0;
        /// <summary>
        /// Running totals fed by timing(): downloaded bytes and the summed download time, in the
        /// same units timing() divides by TicksPerSecond.
        /// </summary>
        long time_dl = 0;

        /// <summary>
        /// Running totals of unpacked bytes and total elapsed time, used for the "effective speed"
        /// label.
        /// </summary>
        long count_uc = 0;
        long time_uc = 0;

        /// <summary>
        /// Rolling windows of earlier count_dl/time_dl snapshots; entry 0 is the oldest and serves
        /// as the baseline for the current speed.
        /// </summary>
        List<long> count_buf = new List<long>();
        List<long> time_buf = new List<long>();
        
        /// <summary>
        /// Tick count of the last snapshot, used to take at most one snapshot per second.
        /// </summary>
        long last_addition = DateTime.Now.Ticks;

        // === named objects ===
        IniFile wg_ini;
        /// <summary>
        /// Kept as a field so the previous message window can be disposed before update_pw creates
        /// a new one.
        /// </summary>
        NoModMessage nomomsg = null;
        /// <summary>
        /// Empty string disables log(); startlog sets it, or resets it to empty when the log file
        /// cannot be written.
        /// </summary>
        string logfilename = "";

        /// <summary>
        /// Only builds the controls; all setup that touches the disk happens in wg_client_Load.
        /// </summary>
        public wg_client()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refills the profile drop-down with the base names of all *.pw files in wg_path and
        /// selects the first one, or leaves nothing selected when there are none.
        /// </summary>
        void wg_populate_pw_list()
        {
            lb_pwlist.Items.Clear();
            int len, start;

            foreach (string i in Directory.GetFiles(wg_path, "*.pw"))
            {
                // Start of the name is one past the last slash of either kind, and three
                // characters are cut off for ".pw"; for "...\worldgate\main.pw" this yields
                // "main".
                start = i.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                len = i.Length - start - 3;

                lb_pwlist.Items.Add(i.Substring(start, len));
            }

            if (lb_pwlist.Items.Count > 0) lb_pwlist.SelectedIndex = 0;
        }

        #region startup stuff
        /// <summary>
        /// Builds wg_path, loads an optional background image, reads the ini flags, applies
        /// command-line words, syncs the checkboxes, then stores the merged settings. Any exception
        /// during this shows a message and exits the application.
        /// </summary>
        private void wg_client_Load(object sender, EventArgs e)
        {
            // The path ends with a backslash, so later code joins it directly with a profile name
            // plus ".pw".
            wg_path = Application.StartupPath + "\\" + wg_const_path;
            this.Text = wg_name + " (" + Application.ProductVersion + ")";

            try
            {
                // check directory
                if (!Directory.Exists(wg_path))
                    Directory.CreateDirectory(wg_path);

                // An optional worldgate.jpg replaces the built-in banner on both the form and the
                // panel.
                if (File.Exists(wg_path + "\\worldgate.jpg"))
                {
                    this.BackgroundImage = new Bitmap(File.OpenRead(wg_path + "\\worldgate.jpg"));
                    pnl_selectpw.BackgroundImage = this.BackgroundImage;
                }

                // The ini object has to exist before wg_populate_pw_list and the flag reads that
                // follow.
                wg_ini = new IniFile(wg_path + "\\worldgate.ini");
                wg_populate_pw_list();

                // Only the exact text "true" in any letter case sets a flag; anything else,
                // including a missing value, leaves it false.
                if (wg_ini.IniReadValue("settings", "donotnag").ToLower() == "true")
                    wg_donotnag = true;

                if (wg_ini.IniReadValue("settings", "automigrate").ToLower() == "true")
                    wg_automigrate = true;

                if (wg_ini.IniReadValue("settings", "override-management").ToLower() == "true")
                    wg_override = true;

                if (wg_ini.IniReadValue("settings", "override-automatic").ToLower() == "true")
                    wg_override_auto = true;

                // === COMMAND LINE ARGS ===
                string[] args = Environment.GetCommandLineArgs();
                // Command-line words can only turn flags on, never off, so an ini setting of true
                // cannot be overridden from the command line.
                for (int i = 0; i < args.Length; i++)
                {
                    // DONOT NAG
                    if (args[i].ToLower() == "donotnag")
                        wg_donotnag = true;

                    // FORCE MIGRATION OF FILES
                    if (args[i].ToLower() == "automigrate")
                        wg_automigrate = true;

                    if (args[i].ToLower() == "override-management")
                        wg_override = true;

                    if (args[i].ToLower() == "override-automatic")
                        wg_override_auto = true;

                    // AUTO-DOWNLOAD A SPECIFIC PW
                    if (args[i].ToLower().StartsWith("autoupdate") && args.Length > (i + 1) && File.Exists(wg_path + args[i + 1] + ".pw"))
                    {
                        // Reached only when "autoupdate..." is followed by an argument naming an
                        // existing .pw file; that profile is synced without prompts and the
                        // application is asked to exit.
                        wg_auto = true;

                        // FindString matches by prefix, so the first profile whose name starts
                        // with the argument is selected.
                        lb_pwlist.SelectedIndex = lb_pwlist.FindString(args[i + 1]);

                        btn_pwsync_methode();
                        Application.Exit();
                    }
                }
    
                // setting correct parameters
                cb_override_automation.Checked = this.wg_override_auto;
                // Setting Checked fires the CheckedChanged handlers, which resize the form and
                // refresh the override list; their update_ini calls do nothing yet because
                // wg_parsing is still true.
                cb_override_management.Checked = this.wg_override;

                // rest
                wg_parsing = false;
                // Writes the combined ini and command-line flags back, so a flag given once on the
                // command line is kept in the ini.
                update_ini();
            }
            catch
            {
                // Covers failures anywhere above, such as an unwritable folder or an unreadable
                // image.
                MessageBox.Show(wg_name + " could not be initialised!");
                Application.Exit();
            }
        }

        /// <summary>
        /// Stores all four flags in the settings section as "True"/"False", which the
        /// case-insensitive read in wg_client_Load accepts back.
        /// </summary>
        void update_ini()
        {
            if (wg_parsing) return;

            wg_ini.IniWriteValue("settings", "donotnag", wg_donotnag.ToString());
            wg_ini.IniWriteValue("settings", "automigrate", wg_automigrate.ToString());

            wg_ini.IniWriteValue("settings", "override-management", wg_override.ToString());
            wg_ini.IniWriteValue("settings", "override-automatic", wg_override_auto.ToString());
        }

        /// <summary>
        /// Hides and disables the profile panel while work is running; the form is 99 high while
        /// locked or without override management and 149 otherwise, showing the extra override row.
        /// </summary>
        void lock_panel(bool lock_select)
        {
            pnl_selectpw.Enabled = !lock_select;
            pnl_selectpw.Visible = !lock_select;
            Height = lock_select || !this.wg_override ? 99 : 149;
        }
        #endregion

        #region status things

        /// <summary>
        /// A positive value resets the progress bar to 0..progress; zero or a negative value keeps
        /// the current bar state and only clears the texts.
        /// </summary>
        void status_prepare(int progress)
        {
            if (progress > 0)
            {
                ss_status_progress.Value = 0;
                ss_status_progress.Minimum = 0;
                ss_status_progress.Maximum = progress;
            }

            ss_status.Text = "";
            ss_status_bytes.Text = "";
        }

        /// <summary>
        /// Shows the file name part of msg, the byte count scaled to B/KB/MB/GB, and advances the
        /// progress bar by stepmain without going past Maximum. An empty msg or a negative byte
        /// count leaves that field unchanged.
        /// </summary>
        void status_step(string msg, long bytes, int stepmain)
        {
            // { B (byte), KB (kilobyte), MB (megabyte), GB (gigabyte) }
            String[] suf = { " B", " KB", " MB", " GB" };
            int start = 0;

            if (msg != "")
            {
                // remove path prefixes ...
                ss_status_text.Text = msg.Substring(msg.LastIndexOf("\\") + 1);
            }

            // Example: 3,000,000 becomes 2929 (KB) and then 2 (MB), shown as "2 MB"; values of
            // 2048 or less keep their unit, and the loop stops at GB.
            if (bytes >= 0)
            {
                // divide by 1024 while the value is above 2048
                while (bytes > 2048 && start < 3)
                {
                    bytes /= 1024;
                    start++;
                }

                // show complete
                ss_status_bytes.Text = bytes.ToString() + suf[start];
            }

            // Clamps to Maximum, because setting Value above Maximum would throw.
            if (ss_status_progress.Value + stepmain < ss_status_progress.Maximum)
                ss_status_progress.Value += stepmain;
            else
                ss_status_progress.Value = ss_status_progress.Maximum;


            // Lets the window repaint and handle pending input while the long loops keep running
            // on the UI thread.
            Application.DoEvents();
        }
        #endregion

        #region some other helpers
        /// <summary>
        /// Returns the hash of the rest of the stream as 32 uppercase hex characters, the form
        /// compared against pf_filehash.
        /// </summary>
        public string MD5(Stream s)
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(s);
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }

        /// <summary>
        /// Opens with FileShare.ReadWrite so a file another process has open can still be hashed; a
        /// missing file yields an empty string.
        /// </summary>
        public string MD5(string FileName)
        {
            if (File.Exists(FileName))
            {
                Stream fileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                string result = MD5(fileStream);
                fileStream.Close();
                return result;
            }

            return "";
        }

        /// <summary>
        /// Hashes the Data bytes of an ERF resource through the stream overload.
        /// </summary>
        public string MD5(ERFResource r)
        {
            return MD5(new MemoryStream(r.Data));
        }

        /// <summary>
        /// Deletes the selected profile's .pw file together with its override backup folder, then
        /// refreshes both lists; nothing happens if the .pw file is missing.
        /// </summary>
        private void btn_pwremove_Click(object sender, EventArgs e)
        {
            if (File.Exists(wg_path + lb_pwlist.SelectedItem + ".pw"))
            {
                // === delete override if there is one ===
                if (Directory.Exists(wg_path + "\\override\\" + lb_pwlist.SelectedItem))
                    Directory.Delete(wg_path + "\\override\\" + lb_pwlist.SelectedItem, true);

                File.Delete(wg_path + lb_pwlist.SelectedItem + ".pw");
                wg_populate_pw_list();
                update_override_list();
            }
        }

        /// <summary>
        /// Loads the selected profile, lets the dialog edit it, and saves it on confirmation; the
        /// panel is locked for the whole time.
        /// </summary>
        private void btn_pwedit_Click(object sender, EventArgs e)
        {
            lock_panel(true);

            pw wg_server = new pw();

            if (File.Exists(wg_path + lb_pwlist.SelectedItem + ".pw") && wg_server.Load(wg_path + lb_pwlist.SelectedItem + ".pw"))
            {
                wg_pw_dialog wpd = new wg_pw_dialog();
                if (wpd.EditPW(wg_server, lb_pwlist))
                {
                    // Saves under the possibly changed title, so a renamed profile is written to a
                    // file of the new name.
                    wg_server.Save(wg_path + wg_server.title + ".pw");
                }
            }

            lock_panel(false);
        }

        /// <summary>
        /// Creates a profile through the dialog and saves it as "&lt;title&gt;.pw"; the list is
        /// rebuilt only if Save reports success.
        /// </summary>
        private void btn_newpw_Click(object sender, EventArgs e)
        {
            lock_panel(true);

            pw wg_server = new pw();

            wg_pw_dialog wpd = new wg_pw_dialog();
            if (wpd.NewPW(wg_server, lb_pwlist))
            {
                if (wg_server.Save(wg_path + wg_server.title + ".pw"))
                {
                    wg_populate_pw_list();
                }
            }

            // Refreshed even when the dialog is cancelled.
            update_override_list();
            lock_panel(false);
        }
        #endregion

        #region main sync and connect stuff
        // starts the sync procedure
        private void btn_pwsync_Click(object sender, EventArgs e)
        {
            btn_pwsync_methode();
        }

        /// <summary>
        /// Shared by the sync button and the autoupdate start-up path; does nothing beyond locking
        /// and unlocking if the selected .pw is missing or fails to load.
        /// </summary>
        private void btn_pwsync_methode()
        {
            lock_panel(true);

            pw wg_server = new pw();
            if (File.Exists(wg_path + lb_pwlist.SelectedItem + ".pw") && wg_server.Load(wg_path + lb_pwlist.SelectedItem + ".pw"))
            update_pw(wg_server);

            lock_panel(false);
        }

        /// <summary>
        /// Callback passed to wg_ftp; a negative argument means "no value" for that figure, and all
        /// four negative resets every counter and label. Bytes are added per finished transfer,
        /// speeds are bytes times TicksPerSecond divided by the summed times.
        /// </summary>
        public void timing(long bytes_downloaded, long bytes_uncompressed, long time_download, long time_total)
        {
            // === RESET ===
            if (bytes_downloaded < 0 && bytes_uncompressed < 0 && time_download < 0 && time_total < 0)
            {
                // The reset is triggered by update_pw right after counting, so the labels describe
                // only the download phase.
                count_dl = 0;
                count_uc = 0;
                time_dl = 0;
                time_uc = 0;

                lbl_as.Text = "unknown";
                lbl_es.Text = "unknown";

                lbl_tf.Text = "0 b";
                lbl_up.Text = "0 b";

                count_buf.Clear();
                count_buf.Add(0);

                time_buf.Clear();
                time_buf.Add(0);

                last_addition = DateTime.Now.Ticks;

                return;
            }

            // a download has finished
            if (bytes_downloaded >= 0)
            {
                DateTime now = DateTime.Now;

                // At most one snapshot per second: totals are pushed before this transfer is
                // added, so lbl_tf lags by the most recent file.
                if (now.Ticks > last_addition + TimeSpan.TicksPerSecond) {
                    time_buf.Add(time_dl);
                    count_buf.Add(count_dl);

                    // Keeps at most three entries; after the removal entry 0 is the oldest
                    // snapshot and the speed covers the span since it.
                    if (time_buf.Count > buffers) time_buf.RemoveAt(0);
                    if (count_buf.Count > buffers) count_buf.RemoveAt(0);

                    last_addition = DateTime.Now.Ticks;

                    lbl_tf.Text = sized(count_dl);

                    // Example: 3,000,000 bytes more than the oldest snapshot over 1.5 seconds of
                    // summed time gives 2,000,000 bytes per second, shown as "1953 kb/s".
                    if (time_dl - time_buf[0] > 0)
                        lbl_as.Text = sized(((count_dl - count_buf[0]) * TimeSpan.TicksPerSecond / (time_dl - time_buf[0]))) + "/s";

                    Application.DoEvents();
                }

                // Totals are updated after the optional snapshot, so every call still counts even
                // when no label changes.
                time_dl += time_download;
                count_dl += bytes_downloaded;
            }

            // Unpacked figures need both values; the label uses the whole-session totals rather
            // than the rolling window.
            if (bytes_uncompressed >= 0 && time_total >= 0)
            {
                count_uc += bytes_uncompressed;
                time_uc += time_total;

                lbl_up.Text = sized(count_uc);
                if (time_uc > 0)
                    lbl_es.Text = sized(((count_uc * TimeSpan.TicksPerSecond) / time_uc)) + "/s";
            }
        }

        /// <summary>
        /// Appends to a per-day log file in wg_path; slashes in the short date become dashes so the
        /// name stays a single path component.
        /// </summary>
        private void startlog()
        {
            try
            {
                logfilename = wg_path + "worldgate_" + DateTime.Now.ToShortDateString().Replace('/', '-') + ".log";
                File.AppendAllText(logfilename, "WorldGate LOG started " + DateTime.Now.ToLongTimeString() + "\r\n");
            }
            catch { logfilename = ""; }
        }

        /// <summary>
        /// Silently skipped when startlog could not create the file.
        /// </summary>
        private void log(string msg)
        {
            if (logfilename != "")
                File.AppendAllText(logfilename, msg + "\r\n");
        }

        /// <summary>
        /// Inserts a separator into long server names so they are stored in a subfolder. Example:
        /// with a 4-character suffix, halflength is 34; a 32-character hash plus that suffix is 36
        /// long, giving the first 2 characters, a separator, then the other 34.
        /// </summary>
        private string split(string name, pw wg_server)
        {
            int namelength = name.Length;
            int halflength = 30 + wg_server.xdat.Length;

            // Applies only when split_after is positive, the name is longer than halflength and
            // ends with the suffix in any case; the separator is "/" in admin_ftpmode and "\"
            // otherwise.
            if (wg_server.split_after > 0 && namelength > halflength &&
                name.ToLower().EndsWith(wg_server.xdat.ToLower())
            )
            {
                // blatantly ignoring the usefull character maximum for wlt- and tlk-files, because we're only ever dealing with erfs!
                return name.Substring(0, namelength - halflength)
                    + ((wg_server.admin_ftpmode) ? "/" : "\\")
                    + name.Substring(namelength - halflength);
            }

            return name;
        }

        /// <summary>
        /// Runs one whole sync for a profile: message, information file, folder migration, override
        /// redirection, counting, confirmation, downloads, portraits and optional override restore.
        /// Any uncaught exception ends the run with "stopped." and the panel is unlocked at the
        /// end.
        /// </summary>
        private void update_pw(pw wg_server)
        {
            long ls = 0;	// list size
            int count = 0;	// list count
            int failed = 0;	// failed transfers
            List<pwfile> downloads = new List<pwfile>();
            
            // === init ===
            if (nomomsg != null)
                nomomsg.Dispose();
            // A fresh message window for each sync; the previous one is disposed first.
            nomomsg = new NoModMessage();
            startlog(); 
            // Passes timing as the callback, so statistics shown on this form are fed from inside
            // the transfer code.
            wg_ftp ftp = new wg_ftp(wg_server.client_acc, wg_server.client_pass, wg_server.client_host, wg_server.client_port, wg_server.client_ftpfolder, wg_server.client_ftpmode, new wg_ftp.timing(timing));

            try
            {
                log("connecting server");
                ss_status_text.Text = "retrieving pw information...";
                Application.DoEvents();

                // The same connection object is reopened later for the download and portrait
                // phases.
                ftp.Show();
                ftp.FtpConnect();
                if (wg_server.client_ftpfolder != "")
                    ftp.FtpChangeWorkingDirectory(wg_server.client_ftpfolder);

                // --------------- check if there's a message to read before connecting ---------------
                try
                {
                    log("fetching " + wg_server.label + wg_server.xmsg);

                    MemoryStream ms = new MemoryStream();
                    // An optional message file; any failure here, including its absence, is
                    // swallowed by the empty catch below.
                    ftp.FtpDownloadStream(ms, wg_server.label + wg_server.xmsg);
                    ms.Seek(0, SeekOrigin.Begin);

                    BinaryReader br = new BinaryReader(ms);
                    // The file holds one BinaryReader length-prefixed string; an empty string
                    // means there is nothing to show.
                    string msg = br.ReadString();

                    // has content, show
                    if (msg.Length > 0)
                    {
                        string last = "";

                        // try reading what we got at hand
                        if (File.Exists(wg_path + wg_server.label + ".rtf"))
                            last = File.ReadAllText(wg_path + wg_server.label + ".rtf");

                        // is it equal → don't show anything             OR      is not equeal, but "do not nag" is not set → show
                        if (msg != last || !wg_donotnag)
                        {
                            // Shown when the text differs from the last saved copy, or always when
                            // donotnag is off; the copy in "<label>.rtf" is then refreshed.
                            nomomsg.Message(msg);
                            File.WriteAllText(wg_path + wg_server.label + ".rtf", msg);
                        }
                    }

                    br.Close();
                    ms.Close();
                }
                catch { }

                // --------------- downloading the pwi ---------------
                log("fetching " + wg_server.label + wg_server.xpwi);
                
                MemoryStream m1 = new MemoryStream();
                // A length of -1 is passed for the information file, which has no length listed in
                // advance.
                ftp.DownloadToStream(m1, "PW Information", wg_server.label + wg_server.xpwi, -1);
                m1.Seek(0, SeekOrigin.Begin);
                // Fills wg_server.files, which every later phase iterates over.
                wg_server.FromStream(m1);
                m1.Close();

                ftp.FtpClose();
                ftp.Hide();

                // --------------- parse name and size ---------------
                log("analyzing data");
                ss_status_text.Text = "analyzing data...";
                Application.DoEvents();

                // One progress step per listed entry for the counting phase.
                status_prepare(wg_server.files.Count);
                
                // --------------- check for migratable folders ---------------
                foreach (pwfile i in wg_server.files)
                {
                    // Folder entries of type 10 whose path contains '#' act as versioned folders;
                    // an older sibling matching the part before '#' can be renamed into place.
                    if (i.pf_type == 10 && i.pf_path.Contains("#"))
                    {
                        string localpath = i.pf_path;

                        if (localpath.StartsWith("nwn2"))
                            localpath = wg_server.basefolder_nwn + i.pf_path.Substring(4);
                        else
                        if (localpath.StartsWith("user"))
                            localpath = wg_server.basefolder_user + i.pf_path.Substring(4);

                        // Everything before the first '#' is the common stem; for "...\hak#3"
                        // siblings such as "...\hak#2" are searched.
                        string localparent = localpath.Split('#')[0];

                        // Migration is tried only when the target folder is still missing, its
                        // parent exists and the path passes path_allowed.
                        if (path_allowed(wg_server, i.pf_path, localpath) && !Directory.Exists(localpath) && Directory.Exists(Path.GetDirectoryName(localparent)))
                        {
                            string parentfolder = Path.GetDirectoryName(localparent);
                            string[] candidates = Directory.GetDirectories(parentfolder, Path.GetFileName(localparent) + "#*");

                            foreach (string j in candidates)
                            {
                                bool migrate = true;

                                // Without automation the user is asked per candidate: Yes moves it
                                // and stops, Cancel stops, and No moves on to the next candidate.
                                DialogResult result = wg_auto || wg_automigrate ? DialogResult.Yes : MessageBox.Show("May i migrate folder '" + j + "' to '" + localpath + "' ?", "versioning system", MessageBoxButtons.YesNoCancel);

                                if (result == DialogResult.Cancel) {
                                    migrate = false;
                                } else if (result == DialogResult.Yes) {
                                    log("migrating " + j + " --> " + localpath);
                                    Directory.Move(j, localpath);
                                    migrate = false;
                                }

                                if (!migrate)
                                    break;
                            }
                        }
                    }
                }

                // --------------- check for custom install paths ---------------
                if (wg_override)
                    foreach (pwfile i in wg_server.files)
                    {
                        // With override management on, entries under "user\override\" are
                        // redirected into this profile's backup folder; the 14 characters of that
                        // prefix are cut off. The new absolute path no longer starts with "nwn2"
                        // or "user", so path_allowed checks it against the backup folder.
                        string localpath = i.pf_path;

                        // adjust localpath for user-override (nwn2-override will ALWAYS be ignored)
                        if (localpath.StartsWith("user\\override\\")) //                           this handles type 0 folder, and files
                            i.pf_path = wg_path + "override\\" + lb_pwlist.SelectedItem + "\\" + i.pf_path.Substring(14);
                    }

                // --------------- check all files and calculate the download size usw. ---------------
                log("counting files'n'bytes");
                foreach (pwfile i in wg_server.files)
                {
                    string localpath = i.pf_path;

                    // Server paths starting with "nwn2" or "user" are mapped onto the profile's
                    // base folders by replacing those four characters.
                    if (localpath.StartsWith("nwn2"))
                        localpath = wg_server.basefolder_nwn + i.pf_path.Substring(4);
                    else
                        if (localpath.StartsWith("user"))
                            localpath = wg_server.basefolder_user + i.pf_path.Substring(4);

                    // Entries whose local path would leave the folder their prefix names are
                    // skipped entirely and never downloaded.
                    if (!path_allowed(wg_server, i.pf_path, localpath))
                        continue;

                    switch (i.pf_type)
                    {
                        // folders
                        case 0:
                            status_step(i.pf_path, ls, 1);
                            break;

                        // files
                        case 1:
                            status_step(i.pf_path, ls, 1);

                            // A plain file is skipped only if its length matches and either its
                            // timestamp or its MD5 matches; the cheap timestamp test avoids
                            // hashing in the common case.
                            bool download = true;
                            if (File.Exists(localpath))
                            {
                                FileInfo fi = new FileInfo(localpath);
                                if (fi.Length == i.pf_filelength)
                                {
                                    if (fi.LastWriteTime == i.pf_filedate || MD5(localpath) == i.pf_filehash)
                                        download = false;
                                }
                            }

                            if (download)
                            {
                                downloads.Add(i);
                                ls += i.pf_filelength;
                                count++;
                            }
                            break;

                        // erf-files
                        case 2:
                            status_step(i.pf_path, ls, 1);

                            // An existing ERF archive is treated as current only if its last write
                            // time equals the listed date, which update_pw sets only after a fully
                            // successful rebuild.
                            download = true;
                            {
                                if (File.Exists(localpath))
                                {
                                    FileInfo fi = new FileInfo(localpath);

                                    if (fi.LastWriteTime == i.pf_filedate)
                                        download = false;
                                }
                                else
                                {
                                    // When the archive is missing, a neighbour named
                                    // "<stem>#*<ext>" in the same folder may be renamed into place
                                    // so its resources can be reused.
                                    string nLocal = "";

                                    string fName = Path.GetFileNameWithoutExtension(localpath);
                                    if (fName.Contains("#") && Directory.Exists(Path.GetDirectoryName(localpath)))
                                    {
                                        // === getting filenameless folder ===
                                        string nExt = Path.GetExtension(localpath);
                                        string nFolder = Path.GetDirectoryName(localpath);
                                        string nName = fName.Remove(fName.LastIndexOf("#"));

                                        // === searching neighbours ===
                                        foreach (string ni in Directory.GetFiles(nFolder, nName + "#*" + nExt))
                                        {
                                            bool allow = true;
                                            // Builds the server-side path the neighbour would
                                            // have; neighbours that are listed themselves are
                                            // excluded, since they are separate versions the
                                            // server still serves.
                                            string rPath = (i.pf_path.Remove(i.pf_path.LastIndexOf("#")) + ni.Substring(ni.LastIndexOf("#"))).ToLower();

                                            foreach (pwfile testifnotalreadyinexactlist in wg_server.files)
                                            {
                                                if (testifnotalreadyinexactlist.pf_path.ToLower() == rPath)
                                                {
                                                    allow = false;
                                                    break;
                                                }
                                            }

                                            // Of the allowed neighbours, the one with the newest
                                            // write time wins.
                                            if (allow && (nLocal == "" || File.GetLastWriteTime(nLocal) < File.GetLastWriteTime(ni)))
                                                nLocal = ni;
                                        }

                                        // === validating neighbour ===
                                        if (nLocal != "")
                                        {
                                            ERFFile neighbour = new ERFFile(nLocal, true);

                                            // Counts listed resources under this archive that
                                            // match a neighbour resource by name ending and size.
                                            int resCount = 0;
                                            foreach (pwfile r in wg_server.files)
                                                if (r.pf_type == 3 && r.pf_path.ToLower().StartsWith(i.pf_path.ToLower()))
                                                    foreach (ERFResource t in neighbour.Resources)
                                                        if (r.pf_path.ToLower().EndsWith(t.FullName.ToLower()) && r.pf_filelength == t.ResourceSize)
                                                        {
                                                            resCount++;
                                                            break;
                                                        }

                                            // The neighbour is accepted only if more than half its
                                            // resources match. Example: with 10 resources, 10 / 2
                                            // + 1 = 6 matches are required.
                                            if (resCount < neighbour.Resources.Count / 2 + 1)
                                                nLocal = "";

                                            neighbour.Dispose();
                                        }
                                    }

                                    // === migrate? ===
                                    if (nLocal != "")
                                    {
                                        // After the move, download stays true, so the moved
                                        // archive goes through the per-resource check below
                                        // instead of being trusted as a whole.
                                        if (wg_auto || wg_automigrate || MessageBox.Show("May I migrate '" + Path.GetFileName(nLocal) + "' to '" + Path.GetFileName(localpath) + "' ?", "versioning system", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        {
                                            log("migrating " + nLocal + " --> " + localpath);

                                            File.Move(nLocal, localpath);
                                        }
                                    }
                                }
                            }

                            // The archive entry is queued, then every type-3 entry under its path
                            // is queued too, even unchanged ones, because the rebuild later needs
                            // pf_download to decide which existing resources to keep.
                            if (download)
                            {
                                downloads.Add(i);
                                count++;

                                // Opened only to compare resources; it stays null when no local
                                // archive exists, and then every resource is marked for download.
                                ERFFile erf = null;
                                if (File.Exists(localpath))
                                    erf = new ERFFile(localpath, true);

                                foreach (pwfile j in wg_server.files)
                                    if (j.pf_type == 3 && j.pf_path.ToLower().StartsWith(i.pf_path.ToLower()))
                                    {
                                        status_step(i.pf_path, ls, 1);
                                        // Defaults to downloading; cleared below only when a local
                                        // resource of the same name has the listed size and MD5.
                                        j.pf_download = true;

                                        if (erf != null)
                                        {
                                            // due to backwards lookup, we're never having more ERFFiles than HTTP-files
                                            foreach (ERFResource k in erf.Resources)
                                                if (j.pf_path.ToLower().EndsWith("\\" + k.FullName.ToLower()))
                                                {
                                                    // Matching uses a backslash plus the resource's full
                                                    // name, so only whole names at the end of the path
                                                    // match.
                                                    if (k.ResourceSize == j.pf_filelength && MD5(k) == j.pf_filehash)
                                                        j.pf_download = false;

                                                    // free memory!
                                                    k.FlushData();

                                                    break;
                                                }
                                        }

                                        // Only resources still marked for download add to the byte
                                        // total and file count.
                                        downloads.Add(j);
                                        if (j.pf_download)
                                        {
                                            ls += j.pf_filelength;
                                            count++;
                                        }
                                    }

                                if (erf != null)
                                    erf.Dispose();
                            }

                            break;

                        // erf-resources
                        case 3:
                            break;
                    }

                    // Stops counting once the transfer object signals an abort.
                    if (ftp.flag_abort)
                        break;
                }

                log("found " + count + " files to download, " + ls + " bytes to transfer!");

                // The list may have more entries than steps taken, so the bar is forced to full
                // before the summary.
                ss_status_progress.Value = ss_status_progress.Maximum;
                status_step(count + " files to download", ls, 0);
                // Clears speed statistics so the download phase starts from zero.
                timing(-1, -1, -1, -1);

                // Resources opened during counting may hold data, so a collection is forced before
                // downloading.
                GC.Collect();

                if (ftp.flag_abort)
                {
                    // Nothing is downloaded when counting was aborted; the portrait and override
                    // phases below are also skipped by their own abort checks.
                    ss_status_progress.Value = 0;
                    ss_status_text.Text = "aborted.";
                }
                // safety first!
                else if (count > 0 && (wg_auto || MessageBox.Show("ready to update " + count + " files (up to " + sized(ls) + ") ?", "ready?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK))
                {
                    // --------------- downloads ---------------
                    status_prepare(downloads.Count);

                    // Reconnects, since the first connection was closed after the information
                    // file.
                    ftp.Show();
                    ftp.FtpConnect();
                    if (wg_server.client_ftpfolder != "")
                        ftp.FtpChangeWorkingDirectory(wg_server.client_ftpfolder);

                    // download and assign
                    foreach (pwfile i in downloads)
                    {
                        string localpath = i.pf_path;
                        FileStream fs;

                        // Same prefix mapping as in the counting loop, repeated because downloads
                        // only holds the server paths.
                        if (localpath.StartsWith("nwn2"))
                            localpath = wg_server.basefolder_nwn + i.pf_path.Substring(4);
                        else
                            if (localpath.StartsWith("user"))
                                localpath = wg_server.basefolder_user + i.pf_path.Substring(4);

                        // download shit
                        switch (i.pf_type)
                        {
                            case 0:
                                log("folder: " + localpath);
                                status_step(localpath, ls, 1);

                                // Folder entries only need the directory to exist.
                                if (!Directory.Exists(localpath))
                                    Directory.CreateDirectory(localpath);
                                break;

                            case 1:
                                log("file: " + localpath);
                                status_step(localpath, ls, 1);

                                // Everything before the last backslash is the containing folder,
                                // created if needed.
                                string folder = localpath.Remove(localpath.LastIndexOf("\\"));
                                if (!Directory.Exists(folder))
                                    Directory.CreateDirectory(folder);

                                // keeping it separate prevents false positives after failed downloads (doesn't exist, but md5-match!)
                                fs = File.OpenWrite(localpath + ".tmp");
                                // The server name is the hash plus suffix, passed through split;
                                // the length on the server is passed separately from the expected
                                // final length.
                                if (ftp.DownloadToStream(fs, i.pf_path, split(i.pf_filehash + wg_server.xdat, wg_server), i.pf_lengthonserver))
                                {
                                    fs.Close();
                                    
                                    FileInfo fi = new FileInfo(localpath + ".tmp");
                                    // The temporary file replaces the target only after its length
                                    // and MD5 both match; a mismatch deletes it and counts a
                                    // failure.
                                    if (fi.Length == i.pf_filelength)
                                    {
                                        if (MD5(localpath + ".tmp") == i.pf_filehash)
                                        {
                                            if (File.Exists(localpath)) File.Delete(localpath);
                                            File.Move(localpath + ".tmp", localpath);
                                            // The listed date is applied, so the next sync can
                                            // skip this file by timestamp alone.
                                            File.SetLastWriteTime(localpath, i.pf_filedate);
                                        }
                                        else 
                                        {
                                            if (!wg_auto)
                                                MessageBox.Show("Downloaded File '" + localpath + ".tmp' seems to be corrupted (MD5 mismatch)!");
                                            File.Delete(localpath + ".tmp");
                                            failed++;
                                        }
                                    }
                                    else
                                    {
                                        if (!wg_auto)
                                            MessageBox.Show("Downloaded File '" + localpath + ".tmp' seems to be corrupted (lenght mismatch)!");
                                        File.Delete(localpath + ".tmp");
                                        failed++;
                                    }
                                }
                                else
                                {
                                    fs.Close();
                                    File.Delete(localpath + ".tmp");
                                    failed++;

                                    log("^^^ failed ^^^");
                                }

                                // Counts down the remaining bytes shown in the status bar, whether
                                // or not the transfer succeeded.
                                ls -= i.pf_filelength;
                                break;

                            case 2:
                                log("erf: " + localpath);
                                status_step(localpath, ls, 1);

                                // Fresh resources are downloaded into a side folder and removed
                                // after the archive is rebuilt.
                                string localtemp = localpath + ".wgtmp";

                                // storage
                                // do we have the required folder?
                                if (!Directory.Exists(localpath.Remove(localpath.LastIndexOf("\\"))))
                                    Directory.CreateDirectory(localpath.Remove(localpath.LastIndexOf("\\")));

                                // on failure, this folder needs cleaning up
                                if (!Directory.Exists(localtemp))
                                    Directory.CreateDirectory(localtemp);

                                // Failures before and after this archive are compared to decide
                                // whether it earns the listed date.
                                int countbefore = failed;
                                
                                // do we have the base file?
                                if (!File.Exists(localpath))
                                {
                                    // A missing base archive is downloaded whole before resources
                                    // are merged into it.
                                    fs = new FileStream(localpath, FileMode.Create);
                                    bool base_ok = ftp.DownloadToStream(fs, i.pf_path, split(i.pf_filehash + wg_server.xdat, wg_server), i.pf_lengthonserver);
                                    fs.Close();

                                    // a broken base file would stay and block every later sync
                                    if (!base_ok)
                                    {
                                        File.Delete(localpath);
                                        Directory.Delete(localtemp, true);
                                        failed++;

                                        log("^^^ failed ^^^");
                                        break;
                                    }
                                }

                                // opening up for inspection
                                ERFFile erfdata = new ERFFile(localpath, true);

                                // removing existing files from downloads
                                List<ERFResource> remove = new List<ERFResource>();

                                // Builds the list of existing resources to drop: a resource is
                                // kept only if a queued entry under this archive names it and is
                                // marked unchanged, so anything unlisted or due for replacement is
                                // dropped.
                                foreach (ERFResource j in erfdata.Resources)
                                {
                                    bool do_remove = false;

                                    foreach (pwfile p in downloads)
                                        if (p.pf_type == 3 && p.pf_path.ToLower().StartsWith(i.pf_path.ToLower()) && p.pf_path.ToLower().EndsWith("\\" + j.FullName.ToLower()))
                                        {
                                            // Inverted meaning: true here means "keep", because
                                            // the matching entry needs no download.
                                            do_remove = !p.pf_download;
                                            break;
                                        }

                                    if (!do_remove)
                                        remove.Add(j);

                                    // checking for abort commands
                                    if (ftp.flag_abort) break;
                                }

                                // Removed in a second pass, since the resource collection cannot
                                // change while it is enumerated.
                                foreach (ERFResource j in remove)
                                    erfdata.Resources.Remove(j);

                                // download and process
                                foreach (pwfile p in downloads)
                                {
                                    if (ftp.flag_abort) break;

                                    // Unlike the counting loop, this prefix test compares with
                                    // case.
                                    if (p.pf_type == 3 && p.pf_path.StartsWith(i.pf_path))
                                    {
                                        bool resource_ok = false; // success on the fly!
                                        string p_file = p.pf_path.Substring(p.pf_path.LastIndexOf("\\") + 1);
                                        // The temporary file is named after the last path
                                        // component of the server path inside localtemp.
                                        string p_name = localtemp + "\\" + p_file;

                                        log("--> resource: " + p.pf_path + " (" + p.pf_filehash + wg_server.xdat + ")");
                                        status_step(p.pf_path, ls, 1);

                                        // Downloads only marked resources whose temporary file
                                        // resolves inside localtemp, so a name containing ".."
                                        // cannot write elsewhere.
                                        if (p.pf_download && path_inside(localtemp, p_name))
                                        {

                                            fs = new FileStream(p_name, FileMode.Create);
                                            if (ftp.DownloadToStream(fs, p.pf_path, split(p.pf_filehash + wg_server.xdat, wg_server), p.pf_lengthonserver))
                                            {
                                                // A wrong size or MD5 leaves resource_ok false, and
                                                // the file is not added to the archive.
                                                if (fs.Length != p.pf_filelength)
                                                {
                                                    if (!wg_auto)
                                                        MessageBox.Show("Downloaded Resource '" + p_file + "' (" + p.pf_filehash + ") seems to be corrupted (size mismatch)!");
                                                }
                                                else
                                                {
                                                    // The stream is rewound because the download left
                                                    // its position at the end.
                                                    fs.Seek(0, SeekOrigin.Begin);
                                                    if (MD5(fs) != p.pf_filehash)
                                                    {
                                                        if (!wg_auto)
                                                            MessageBox.Show("Downloaded Resource '" + p_file + "' (" + p.pf_filehash + ") seems to be corrupted (MD5 mismatch)!");
                                                    }
                                                    else
                                                    {
                                                        resource_ok = true;
                                                    }
                                                }
                                            }

                                            fs.Close();

                                            // === integrating new file ===
                                            if (resource_ok)
                                            {
                                                // Accepted resources are added by disk file name, to
                                                // be read from localtemp when the archive is saved.
                                                ERFResource er = new ERFResource();
                                                er.DiskFilename = p_name;
                                                erfdata.Resources.Add(er);
                                            }
                                            else
                                            {
                                                failed++;
                                                log("^^^ failed ^^^");
                                            }

                                            // Reduces the shown remaining bytes after each
                                            // attempted resource.
                                            ls -= p.pf_filelength;
                                        }
                                    }
                                }

                                if (!ftp.flag_abort)
                                {
                                    // The rebuilt archive goes to "<path>~" first and replaces the
                                    // original only after saving; on abort the original stays
                                    // untouched.
                                    fs = new FileStream(localpath + "~", FileMode.Create);  // keeping it separate to ensure the download worked
                                    erfdata.Save(fs);
                                    
                                    // erf version hack, do not use official one for NWN:EE
                                    if (erfdata.FileHeader.Has16CharResrefs)
                                    {
                                        // version
                                        fs.Seek(7, SeekOrigin.Begin);
                                        // Patches the byte at offset 7 of the saved header, with
                                        // one value for archives with 16-character resrefs and
                                        // another otherwise.
                                        fs.WriteByte(0x30);

                                        // 16-character swap
                                        fs.Seek(erfdata.FileHeader.OffsetToKeyList, SeekOrigin.Begin);

                                        // save data
                                        byte[] data = new byte[40 * erfdata.FileHeader.FileCount];
                                        // Reads FileCount key list entries of 40 bytes each into
                                        // memory before rewriting them in place.
                                        fs.Read(data, 0, 40 * (int)erfdata.FileHeader.FileCount);

                                        // rewind & reposition
                                        fs.Seek(erfdata.FileHeader.OffsetToKeyList, SeekOrigin.Begin);

                                        // Each 40-byte entry is written back as 24 bytes, bytes
                                        // 0-15 then bytes 32-39, so entry w ends up at offset w *
                                        // 24 of the key list.
                                        for (int w = 0; w < erfdata.FileHeader.FileCount; w++)
                                        {
                                            fs.Write(data, w * 40     , 16); // 16 bytes id name
                                            fs.Write(data, w * 40 + 32,  8); // 64 bit engine id
                                        }
                                    }
                                    else
                                    {
                                        // version
                                        fs.Seek(7, SeekOrigin.Begin);
                                        fs.WriteByte(0x31);
                                    }

                                    fs.Close();
                                    erfdata.Dispose();

                                    // integrating type 2
                                    File.Delete(localpath);
                                    // The original is deleted first because File.Move does not
                                    // overwrite.
                                    File.Move(localpath + "~", localpath);

                                    // file has not failed
                                    if (countbefore == failed)
                                        File.SetLastWriteTime(localpath, i.pf_filedate);
                                }

                                // The side folder is removed even after an abort.
                                if (Directory.Exists(localtemp))
                                    Directory.Delete(localtemp, true);

                                GC.Collect();
                                break;

                            case 3:
                                break;
                        }

                        if (ftp.flag_abort) break;
                    }

                    // done
                    try { ftp.FtpClose(); }
                    catch { }
                }
                
                // === from here on there's no abortion ===

                // portraits
                if (!ftp.flag_abort)
                {
                    // Runs after every non-aborted sync, also when nothing was downloaded or the
                    // user cancelled the update.
                    log("looking for portraits");
                    ss_status_text.Text = "retrieving portraits list...";
                    Application.DoEvents();

                    // The portrait phase runs without the transfer window shown.
                    ftp.Hide();
                    ftp.FtpConnect();
                    if (wg_server.client_ftpfolder != "")
                        ftp.FtpChangeWorkingDirectory(wg_server.client_ftpfolder);

                    try
                    {
                        MemoryStream ms = new MemoryStream();
                        // Any failure in this block, including a missing list, is swallowed by the
                        // empty catch, so portraits never mark the sync as stopped.
                        ftp.FtpDownloadStream(ms, "portraits/portraits.lst");
                        ms.Seek(0, SeekOrigin.Begin);
               
                        ss_status_bytes.Text = "n/a";
                        ss_status_progress.Value = 0;
                        // The progress bar tracks the read position within the list, in bytes.
                        ss_status_progress.Maximum = (int)ms.Length;

                        BinaryReader br = new BinaryReader(ms);
                        string portrait = br.ReadString();

                        // The list is a sequence of name, length and file time records ended by an
                        // empty name.
                        while (portrait.Length > 0)
                        {
                            ss_status_text.Text = portrait;

                            ss_status_progress.Value = (int)ms.Position;
                            Application.DoEvents();

                            // Both 64-bit values must be read to stay aligned with the next
                            // record.
                            br.ReadInt64(); // filelength on server, not needed here!
                            // The stored value is a Windows file time, converted to local time.
                            DateTime serverdate = DateTime.FromFileTime(br.ReadInt64());
                            string localpath = wg_server.basefolder_user + "\\ui\\custom\\images\\icons\\" + portrait;

                            // Fetched only when the target resolves inside the icons folder and is
                            // missing or older than the server date.
                            if (path_inside(wg_server.basefolder_user + "\\ui\\custom\\images\\icons", localpath) &&
                                (!File.Exists(localpath) || File.GetLastWriteTime(localpath) < serverdate))
                            {
                                if (!Directory.Exists(wg_server.basefolder_user + "\\ui\\custom\\images\\icons"))
                                    Directory.CreateDirectory(wg_server.basefolder_user + "\\ui\\custom\\images\\icons");

                                log("--> " + portrait);

                                FileStream fs2 = new FileStream(localpath, FileMode.Create);
                                // A failed transfer deletes the partial file, counts a failure and
                                // rethrows, which ends the portrait loop through the outer empty
                                // catch.
                                try { ftp.FtpDownloadStream(fs2, "portraits\\" + portrait); }
                                catch { fs2.Close(); File.Delete(localpath); failed++; throw; }
                                fs2.Close();

                                // Stamps the server date so the next run skips this portrait.
                                File.SetLastWriteTime(localpath, serverdate);
                            }

                            portrait = br.ReadString();
                        }

                        br.Close();
                        ms.Close();
                    }
                    catch { }
                }

                // Closing may fail when the connection is already gone, which is ignored.
                try { ftp.FtpClose(); }
                catch { }


                // override-backups?
                if (wg_override && wg_override_auto)
                {
                    // create sourcepath
                    string sourcepath = wg_server.basefolder_user + "\\override";
                    // Source and target names are swapped relative to fetch_override's parameters:
                    // the profile's backup is copied into the user override folder, replacing its
                    // contents.
                    string targetpath = wg_path + "override\\" + lb_pwlist.SelectedItem;

                    fetch_override(targetpath, sourcepath);
                }

                // abortion point ends here
                if (ftp.flag_abort)
                {
                    // The status priority is abort, then failure count, then success.
                    ss_status_text.Text = "stopped.";
                }
                else if (failed > 0)
                {
                    ss_status_text.Text = failed.ToString() + " files not transfered!";
                }
                else
                {
                    ss_status_text.Text = "done.";
                }

                ss_status_bytes.Text = "";
                ss_status_progress.Value = 0;

                log("done.\r\n");
            }
            catch (Exception e2)
            {
                // In autoupdate mode errors are only reflected in the status text.
                if (!wg_auto)
                    MessageBox.Show("error: " + e2.Message);

                ss_status_text.Text = "stopped.";
                ss_status_progress.Value = 0;
            }

            ftp.Close();
            lock_panel(false);
        }

        /// <summary>
        /// Both paths are made absolute, so ".." segments are resolved before comparing. The
        /// trailing separator stops "C:\a" from matching "C:\ab", and the comparison ignores case.
        /// </summary>
        private static bool path_inside(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        // a server's path has to stay inside the folder its prefix names, or else inside the pw's override backup
        private bool path_allowed(pw wg_server, string serverpath, string localpath)
        {
            // Paths with neither prefix must lie inside this profile's override backup, which is
            // where the override redirection puts them.
            string folder = wg_path + "override\\" + lb_pwlist.SelectedItem;

            if (serverpath.StartsWith("nwn2"))
                folder = wg_server.basefolder_nwn;
            else if (serverpath.StartsWith("user"))
                folder = wg_server.basefolder_user;

            // An empty base folder rejects the path instead of resolving against the current
            // directory.
            return folder != "" && path_inside(folder, localpath);
        }

        /// <summary>
        /// Scales a byte count by 1024 up to three times while it exceeds 2048. Example: 5000 gives
        /// "4 kb" and 3,000,000 gives "2 mb"; integer division drops the fraction.
        /// </summary>
        private string sized(long value)
        {
            string order = " b";

            if (value > 2048)
            {
                order = " kb";
                value /= 1024;
            }

            if (value > 2048)
            {
                order = " mb";
                value /= 1024;
            }

            if (value > 2048)
            {
                order = " gb";
                value /= 1024;
            }

            // Values still above 2048 after the gb step are replaced by a fixed 1 with their own
            // unit text.
            if (value > 2048)
            {
                order = " tani";
                value = 1;
            }

            return value.ToString() + order;
        }
        #endregion

        #region new "about" button
        /// <summary>
        /// Shows the about dialog modally and disposes it after it closes.
        /// </summary>
        private void btn_about_Click(object sender, EventArgs e)
        {
            about dialog = new about();
            dialog.ShowDialog();
            dialog.Dispose();
        }
        #endregion

        #region new override management with migration
        /// <summary>
        /// Switching on enlarges the form to show the override row and refreshes the backup list;
        /// switching off shrinks it. Both persist the flag, unless start-up is still parsing.
        /// </summary>
        private void cb_override_management_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_override_management.Checked)
            {
                this.Height = 149;
                this.wg_override = true;
                this.update_ini();

                update_override_list();
            }
            else
            {
                this.Height = 99;
                this.wg_override = false;
                this.update_ini();
            }
        }

        /// <summary>
        /// Only stores the flag; update_pw reads it to restore the backup after each sync.
        /// </summary>
        private void cb_override_automation_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_override_automation.Checked)
            {
                this.wg_override_auto = true;
                this.update_ini();
            }
            else
            {
                this.wg_override_auto = false;
                this.update_ini();
            }
        }
        #endregion

        #region override management & backup
        /// <summary>
        /// Lists the backup folder names under wg_path\override and preselects the one named after
        /// the selected profile, if present.
        /// </summary>
        private void update_override_list()
        {
            cbb_override_folders.Items.Clear();

            if(Directory.Exists(wg_path + "override"))
            {
                foreach(string path in Directory.GetDirectories(wg_path + "override"))
                    cbb_override_folders.Items.Add(Path.GetFileName(path));

                // Leaves the combo box without selection when no backup exists for this profile.
                if (lb_pwlist.SelectedItem != null && cbb_override_folders.Items.Contains(lb_pwlist.SelectedItem))
                    cbb_override_folders.SelectedItem = lb_pwlist.SelectedItem;
            }
        }

        /// <summary>
        /// Finds the user folder in three steps: the selected profile's basefolder_user, a fixed
        /// folder under the Personal folder, then a registry value named Location. Errors in any
        /// step fall through to the next, and an empty string means none was found.
        /// </summary>
        private string get_selected_userfolder()
        {
            pw wg_server;

            // determine userfolder from selected pw profile
            try
            {
                wg_server = new pw();
                // Needs both a loadable profile and an existing folder; otherwise the next source
                // is tried.
                if (File.Exists(wg_path + lb_pwlist.SelectedItem + ".pw") && wg_server.Load(wg_path + lb_pwlist.SelectedItem + ".pw"))
                    if (Directory.Exists(wg_server.basefolder_user))
                        return wg_server.basefolder_user;
            }
            catch { }

            // determine userfolder from nwn2 default location
            try
            {
                // Personal maps to the user's documents folder.
                string docfolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Neverwinter Nights 2";
                if (Directory.Exists(docfolder))
                    return docfolder;
            }
            catch { }


            // determine userfolder from nwn2 registry entries
            RegistryKey regkey;
            try
            {
                // A missing key gives null and is checked; a missing value throws and is swallowed
                // by the catch.
                regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\BioWare\\NWN\\Neverwinter");
                if (regkey != null && Directory.Exists(regkey.GetValue("Location").ToString()))
                    return regkey.GetValue("Location").ToString();
            }
            catch { }

            // Callers treat the empty string as "no user folder".
            return "";
        }

        /// <summary>
        /// Copies the user override folder into the backup named in the combo box text after a
        /// confirmation that warns when an existing backup will be replaced. The panel is disabled
        /// during the copy.
        /// </summary>
        private void bn_override_store_Click(object sender, EventArgs e)
        {
            // determine userfolder and build path
            pnl_selectpw.Enabled = false;

            string userfolder = get_selected_userfolder();
            // Only a found folder gets the override suffix, so an empty result stays empty and
            // fails the existence test below.
            if (userfolder != "") userfolder += "\\override";
            if (Directory.Exists(userfolder))
            {
                if (cbb_override_folders.Text != "")
                {
                    // set destination
                    string backupfolder = wg_path + "override\\" + cbb_override_folders.Text;

                    // The prompt differs only in warning that existing contents are removed;
                    // store_override deletes the destination either way.
                    if (Directory.Exists(backupfolder))
                    {
                        if (MessageBox.Show("do you really want to copy '" + userfolder + "' to '" + backupfolder + "', removing all previous contents?", "please confirm!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // user-override exists: copy it to the backup folder, overwriting there
                            store_override(userfolder, backupfolder);
                        }
                    }
                    else
                    {
                        if (MessageBox.Show("do you really want to copy '" + userfolder + "' to '" + backupfolder + "'?", "please confirm!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // user-override exists: copy it to the backup folder
                            store_override(userfolder, backupfolder);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("please select or enter your destination folder first!", "i'm sorry to tell you...");
                }
            }
            else
            {
                MessageBox.Show("i couldn't find your override-folder '" + userfolder + "'.", "i'm sorry to tell you...");
            }

            update_override_list();
            pnl_selectpw.Enabled = true;
        }

        /// <summary>
        /// Restores the selected backup into the user override folder after confirmation. Here the
        /// user folder must exist before the suffix is added, while the override folder itself may
        /// be missing and is created by the copy.
        /// </summary>
        private void bn_override_fetch_Click(object sender, EventArgs e)
        {
            // determine userfolder and build path
            pnl_selectpw.Enabled = false;

            string userfolder = get_selected_userfolder();

            if (Directory.Exists(userfolder))
            {
                userfolder += "\\override";

                // remove, create and copy
                if (cbb_override_folders.SelectedItem != null)
                {
                    // set soruce
                    string backupfolder = wg_path + "override\\" + cbb_override_folders.SelectedItem;

                    if (Directory.Exists(backupfolder))
                    {
                        if (MessageBox.Show("do you really want to copy '" + backupfolder + "' to '" + userfolder + "', removing all previous contents?", "please confirm!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // backup exists: copy it to the user-override, overwriting there
                            fetch_override(backupfolder, userfolder);
                        }
                    }
                    else
                    {
                        MessageBox.Show("there is no override-backup at '" + backupfolder + "'.", "i'm sorry to tell you...");
                    }
                }
                else
                {
                    MessageBox.Show("you have to select an existing override-backup first!", "i'm sorry to tell you...");
                }
            }
            else
            {
                MessageBox.Show("i couldn't find your user-folder '" + userfolder + "'.", "i'm sorry to tell you...");
            }


            update_override_list();
            pnl_selectpw.Enabled = true;
        }

        /// <summary>
        /// Copies backup folder of into user folder uf, deleting uf first; returns false when uf is
        /// empty, of is missing, or deleting or copying fails, showing the reason in the two
        /// failure cases.
        /// </summary>
        private bool fetch_override(string of, string uf)
        {
            // sanity checks
            if (uf == "" || !Directory.Exists(of))
                return false;

            // cleaning destination folder
            if (Directory.Exists(uf))
            {
                try
                {
                    // Deleted as a whole so no stale files stay in the destination; CopyFolder
                    // also relies on this because File.Copy there does not overwrite.
                    Directory.Delete(uf, true);
                }
                catch (Exception e)
                {
                    MessageBox.Show("i couldn't clean '" + uf + "', reason: " + e.Message, "i'm sorry to tell you...");
                    return false;
                }
            }

            // backing up + user-feedback
            try
            {
                ss_status_text.Text = "fetching override...";
                ss_status_progress.Value = 0;
                // The bar maximum is the total file count of the source tree, and CopyFolder adds
                // one step per copied file.
                ss_status_progress.Maximum = Directory.GetFiles(of, "*", SearchOption.AllDirectories).Length;

                CopyFolder(of, uf);

                ss_status_text.Text = "done.";
                ss_status_progress.Value = 0;

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("i couldn't copy '" + of + "' to '" + uf + "', reason: " + e.Message, "i'm sorry to tell you...");
                ss_status_text.Text = "stopped.";
                ss_status_progress.Value = 0;

                return false;
            }
        }

        /// <summary>
        /// Mirror of fetch_override: copies user folder uf into backup folder of, deleting of
        /// first, with the same return rules.
        /// </summary>
        private bool store_override(string uf, string of)
        {
            // sanity checks
            if (!Directory.Exists(uf) || of == "")
                return false;

            // cleaning destination folder
            if (Directory.Exists(of))
            {
                try
                {
                    Directory.Delete(of, true);
                }
                catch (Exception e)
                {
                    MessageBox.Show("i couldn't clean '" + of + "', reason: " + e.Message, "i'm sorry to tell you...");
                    return false;
                }
            }

            // backing up + user-feedback
            try
            {
                ss_status_text.Text = "storing override...";
                ss_status_progress.Value = 0;
                ss_status_progress.Maximum = Directory.GetFiles(uf, "*", SearchOption.AllDirectories).Length;

                CopyFolder(uf, of);

                ss_status_text.Text = "done.";
                ss_status_progress.Value = 0;

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("i couldn't copy '" + uf + "' to '" + of + "', reason: " + e.Message, "i'm sorry to tell you...");
                ss_status_text.Text = "stopped.";
                ss_status_progress.Value = 0;

                return false;
            }
        }

        /// <summary>
        /// Recursively copies all files and then all subfolders, creating folders on the way; any
        /// exception propagates to the caller, leaving a partial copy.
        /// </summary>
        private void CopyFolder(string sourceFolder, string destFolder)
        {
            // header
            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);

            // files
            string[] files = Directory.GetFiles(sourceFolder);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string dest = Path.Combine(destFolder, name);
                // The two-argument File.Copy throws if the target exists, so destinations must
                // start empty.
                File.Copy(file, dest);

                // Capped at Maximum, since the bar maximum can be set from a different count.
                if (ss_status_progress.Value < ss_status_progress.Maximum)
                    ss_status_progress.Value += 1;

                Application.DoEvents();
            }

            // subfolders
            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string dest = Path.Combine(destFolder, name);
                // Each subfolder is copied with the same progress bar, so the bar counts files
                // across the whole tree.
                CopyFolder(folder, dest);
            }
        }

        /// <summary>
        /// Empties the user override folder after confirmation, telling the user when no folder is
        /// found or it already holds no files.
        /// </summary>
        private void bn_override_clear_Click(object sender, EventArgs e)
        {

            pnl_selectpw.Enabled = false;

            string userfolder = get_selected_userfolder();
            if (userfolder != "") userfolder += "\\override";
            // Covers both an undetermined user folder and a missing override folder.
            if (userfolder == "" || !Directory.Exists(userfolder))
            {
                MessageBox.Show("i couldn't determine your NWN user-folder, thus there's nothing to clean...", "just to let you know:");
                pnl_selectpw.Enabled = true;
                return;
            }

            // Counts files in all subfolders, so a tree of empty folders counts as empty.
            long count = Directory.GetFiles(userfolder, "*", SearchOption.AllDirectories).Length;
            if (count == 0)
            {
                MessageBox.Show("your override folder '" + userfolder + "' is already empty!", "oi, what's this?");
                pnl_selectpw.Enabled = true;
                return;
            }

            if(MessageBox.Show("your override folder '" + userfolder + "' contains " + count.ToString() + " files. do you really want to remove them all?", "please confirm!", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                try
                {
                    // Recreated right away so the override folder still exists afterwards.
                    Directory.Delete(userfolder, true);
                    Directory.CreateDirectory(userfolder);
                }
                catch (Exception e2)
                {
                    MessageBox.Show("i couldn't clean '" + userfolder + "', reason: " + e2.Message, "i'm sorry to tell you...");
                }
            }

            pnl_selectpw.Enabled = true;        
        }

        /// <summary>
        /// Deletes the selected override backup and all its contents after confirmation, then
        /// refreshes the list.
        /// </summary>
        private void bn_override_delete_Click(object sender, EventArgs e)
        {
            pnl_selectpw.Enabled = false;
            if (cbb_override_folders.SelectedItem != null)
            {
                // set soruce
                string backupfolder = wg_path + "override\\" + cbb_override_folders.SelectedItem;

                if (Directory.Exists(backupfolder))
                {
                    // Any failure of this delete is not caught here.
                    if (MessageBox.Show("do you really want to remove '" + backupfolder + "' and all of its contents?", "please confirm!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        Directory.Delete(backupfolder, true);
                }
                else
                {
                    MessageBox.Show("there is no override-backup at '" + backupfolder + "'.", "i'm sorry to tell you...");
                }
            }
            else
            {
                MessageBox.Show("you have to select an existing override-backup first!", "i'm sorry to tell you...");
            }

            update_override_list();
            pnl_selectpw.Enabled = true;
        }
        #endregion
    }
}
