/*
 * Collects and checks one persistent-world definition in a modal form, then copies the accepted
 * values into a pw object. NewPW or EditPW fills the name list and the fields, then blocks in
 * ShowDialog. Each field's TextChanged handler colours the field, posts a hint through status and
 * sets a flag; check_ok combines the flags to enable the test button. btn_ok_Click does a live FTP
 * or HTTP probe and sets exit_ok only when it succeeds, which is what the calling method checks
 * after the dialog closes. Fields can also be filled from an ini file, read from disk or
 * downloaded from a URL.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net;


namespace WorldGate
{
	public partial class wg_pw_dialog : Form
	{
		/// <summary>
		/// Tries the nwn2 registry lookup first and the nwn1 one only when the nwn2 key is absent.
		/// Setting the text boxes there fires their validation handlers, and setting
		/// cb_nwn1mode.Checked to true fires cb_nwn1mode_CheckedChanged, which greys out the
		/// user-data folder.
		/// </summary>
		public wg_pw_dialog()
		{
			// Must run first, because the path lookups below write into controls created here and
			// rely on the handlers it attaches.
			InitializeComponent();

			// get nwn1/2 base folders
			if ( !set_nwn2_paths() ) flag_nwn1mode = set_nwn1_paths();

			// When the flag is false and the box is already unchecked, no CheckedChanged event is
			// raised.
			cb_nwn1mode.Checked = flag_nwn1mode;
			
		}

		// set default paths to nwn1
		private bool set_nwn1_paths()
		{
			// Returns true when the nwn1 key exists, even if its folder is missing. Because user
			// data lives in the installation folder in this mode, both boxes get the same path. A
			// missing Location value throws inside the try, so the method returns false.
			bool ok = false;

			try
			{
				// get installation folder from registry
				RegistryKey nl = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\BioWare\NWN\Neverwinter");
				if ( nl != null )
				{
					string lp = nl.GetValue("Location").ToString();
					nl.Close();
					if ( Directory.Exists(lp) )
					{
						tb_basefolder_nwn.Text = lp;
						tb_basefolder_user.Text = lp;
					}
				}
				ok = nl != null;

			} catch {}

			return ok;
		}
		
		// set default paths to nwn2
		private bool set_nwn2_paths()
		{
			// Returns true only when the nwn2 key exists. The user folder under the Personal
			// special folder is filled independently of the key.
			bool ok = false;

			try
			{
				// get installation folder from registry, this is the prefered way
				RegistryKey nl = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Obsidian\NWN 2\Neverwinter");
				if ( nl != null )
				{
					string lp = nl.GetValue("Location").ToString();
					nl.Close();
					// A path that does not exist is ignored, leaving the box empty and
					// flag_folder_nwn false.
					if ( Directory.Exists(lp) ) tb_basefolder_nwn.Text = lp;
				}

				// get my documents folder
				string up = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Neverwinter Nights 2";
				if ( Directory.Exists(up) ) tb_basefolder_user.Text = up;

				ok = nl != null;

			} catch {}

			return ok;
		}
        
		// control vars
		private bool exit_ok;

		// flags
		private bool flag_title;
		private bool flag_label;
		private bool flag_folder_nwn;
		private bool flag_folder_user;
		/// <summary>
		/// Flags that start true match designer defaults: FTP mode is checked and the port and
		/// extension boxes already hold valid text. That text is set before their TextChanged
		/// handlers are attached, so the handlers never run to set these flags.
		/// </summary>
		private bool flag_client_ftpmode = true;
		private bool flag_nwn1mode;
		private bool flag_client_host;
		private bool flag_client_port = true;
		private bool flag_client_acc;
		private bool flag_client_pass;
        private bool flag_xpwi = true;
        private bool flag_xdat = true;
        private bool flag_xmsg = true;

		// list for all pw names
		private List<string> pwnames = new List<string>();

		// cut of trailing slaches in folders - is there a better way?
		private string StripSlash( string s )
		{
			// Removes every trailing slash or backslash, so a path ending in two backslashes loses
			// both, and an empty string comes back unchanged.
			for ( ; s.EndsWith(@"\") || s.EndsWith(@"/"); s = s.Remove(s.Length-1) ) {}
			return s;
		}

		// open dialog for a new pw definition
		public bool NewPW( pw wg, ComboBox pwlist )
		{
			// get all pw names
			foreach ( string s in pwlist.Items ) pwnames.Add(s.ToLower());

			// init dialog
			Text = "New PW Definition";
			// The name list must be filled before any text is set, because tb_pwname_TextChanged
			// checks new names against it.
			status("enter new pw definition details");
			tb_pwname.Enabled = true;
			tb_pwlabel.Enabled = true;
			cb_nwn1mode.Enabled = true;
			btn_fromfile.Enabled = true;
			btn_fromurl.Enabled = true;
			// Blocks until Close is called. exit_ok is true afterwards only if btn_ok_Click
			// finished its connection test.
			ShowDialog();

			// return values
			if ( exit_ok ) {
				wg.title = tb_pwname.Text;
				wg.label = tb_pwlabel.Text;
				// Folder paths and the host are stored lower-cased with trailing slashes removed.
				// The name, label, account and password keep their case.
				wg.basefolder_nwn = StripSlash(tb_basefolder_nwn.Text.ToLower());
				wg.basefolder_user = StripSlash(tb_basefolder_user.Text.ToLower());
				wg.nwn1mode = cb_nwn1mode.Checked;
				wg.client_ftpmode = rb_clientmode_ftp.Checked;
				wg.client_host = tb_client_host.Text.ToLower();
				// A port that does not parse is stored as 0, since TryParse writes 0 on failure.
				UInt16.TryParse(tb_client_port.Text, out wg.client_port);
				wg.client_acc = tb_client_acc.Text;
				wg.client_pass = tb_client_pass.Text;
                wg.client_ftpfolder = tb_client_folder.Text;
				wg.nwn_client = tb_nwn_main.Text;
				wg.nwn_client_params = tb_nwn_params.Text;
                wg.xdat = tb_xdat.Text;
                wg.xpwi = tb_xpwi.Text;
                wg.xmsg = tb_xmsg.Text;
				return true; // yepp, all ok
			} else {
				return false; // gosh, something went wrong, or user pressed cancel!
			}
		}

		// open dialog for editing pw definition
		public bool EditPW( pw wg, ComboBox pwlist )
		{
			// get all pw names (except current pw)
			foreach ( string s in pwlist.Items ) if (s != wg.title ) pwnames.Add(s.ToLower());

			// init dialog
			Text = "Edit PW Definition";
			// The current title is left out of the name list, so showing it unchanged does not
			// count as a duplicate.
			status("edit your pw's details");
			tb_pwname.Enabled = false;
			// Each assignment below fires that field's TextChanged handler, so every flag reflects
			// the stored values before the dialog appears.
			tb_pwname.Text = wg.title;
			tb_pwlabel.Enabled = false;
			tb_pwlabel.Text = wg.label;
			cb_nwn1mode.Enabled = false;
			// Set before the user folder, so tb_basefolder_user_TextChanged sees the right
			// flag_nwn1mode.
			cb_nwn1mode.Checked = wg.nwn1mode;
			btn_fromfile.Enabled = true;
			btn_fromurl.Enabled = true;
			tb_basefolder_nwn.Text = wg.basefolder_nwn;
			tb_basefolder_user.Text = wg.basefolder_user;
			// The HTTP button has no handler of its own. Checking it unchecks the FTP button,
			// whose CheckedChanged handler updates flag_client_ftpmode.
			if ( wg.client_ftpmode ) rb_clientmode_ftp.Checked = true; else rb_clientmode_http.Checked = true;
			tb_client_host.Text = wg.client_host;
			tb_client_port.Text = wg.client_port.ToString();
			tb_client_acc.Text = wg.client_acc;
			tb_client_pass.Text = wg.client_pass;
            tb_client_folder.Text = wg.client_ftpfolder;
			tb_nwn_main.Text = wg.nwn_client;
			tb_nwn_params.Text = wg.nwn_client_params;
            tb_xdat.Text = wg.xdat;
            tb_xpwi.Text = wg.xpwi;
            tb_xmsg.Text = wg.xmsg;
            ShowDialog();

			// return values
			if ( exit_ok ) {
				wg.title = tb_pwname.Text;
				wg.label = tb_pwlabel.Text;
				wg.basefolder_nwn = StripSlash(tb_basefolder_nwn.Text.ToLower());
				wg.basefolder_user = StripSlash(tb_basefolder_user.Text.ToLower());
				wg.nwn1mode = cb_nwn1mode.Checked;
				wg.client_ftpmode = rb_clientmode_ftp.Checked;
				wg.client_host = tb_client_host.Text.ToLower();
				UInt16.TryParse(tb_client_port.Text, out wg.client_port);
				wg.client_acc = tb_client_acc.Text;
				wg.client_pass = tb_client_pass.Text;
                wg.client_ftpfolder = tb_client_folder.Text;
				wg.nwn_client = tb_nwn_main.Text;
				wg.nwn_client_params = tb_nwn_params.Text;
                wg.xdat = tb_xdat.Text;
                wg.xpwi = tb_xpwi.Text;
                wg.xmsg = tb_xmsg.Text;
                return true; // yepp, all ok
			} else {
				return false; // gosh, something went wrong, or user pressed cancel!
			}
		}

		// flash status message
		private void status( string msg )
		{
			lbl_statusmsg.Text = msg;
			// Pumps pending messages so the label repaints while btn_ok_Click is blocked on
			// network calls.
			Application.DoEvents();
		}

		// press test & close
		private void btn_ok_Click( object sender, EventArgs e )
		{
			// Updated before each network step, so the catch message names the stage that failed.
			string whatsgoingon = "";

			try
			{
				// Locks the form while the test runs, because status lets other input events
				// through.
				Enabled = false;

				if ( flag_client_ftpmode ) // test ftp access
				{
					ftp.UserName = tb_client_acc.Text;
					ftp.Password = tb_client_pass.Text;
					ftp.ServerAddress = tb_client_host.Text.ToLower();

					UInt16 p;
					// Text that cannot be parsed gives port 0. check_ok normally prevents this,
					// since the port flag needs a value of 20 or more.
					UInt16.TryParse(tb_client_port.Text, out p);
					ftp.ServerPort = p;

					ftp.Timeout = 5000;

					// connect
					whatsgoingon = "cannot connect to ftp-server: ";
					status("connecting to ftp-server...");
					ftp.Connect();

					// if defined any folder, try to cwd
					if ( tb_client_folder.Text != "" ) {
						whatsgoingon = "cannot change into folder '" + tb_client_folder.Text + "': ";
						status("accessing ftp-folder...");
						ftp.ChangeWorkingDirectory(tb_client_folder.Text);

						// try to access pwi file in folder
						whatsgoingon = "cannot access pwi-file on server: ";
						status("looking for information-file...");
						// Only a size query on the label plus extension, for example "abc" plus
						// ".pwi" gives "abc.pwi". It fails if the file is missing, and it runs
						// only when a folder was given.
						ftp.GetSize(tb_pwlabel.Text + tb_xpwi.Text);
					}

					// close connection
					status("closing ftp-connection...");
					ftp.Close();

				} else { // test http access

					string url = tb_client_host.Text;
					if ( !url.ToLower().StartsWith(@"http://") ) url = "http://" + url;
					if ( url.EndsWith(@"/") ) url += tb_pwlabel.Text + tb_xpwi.Text; else url += "/" + tb_pwlabel.Text + tb_xpwi.Text;

					whatsgoingon = "cannot connect to web-server: ";
					status("connecting to web-server...");
					WebRequest req = WebRequest.Create(url);
					WebResponse resp = req.GetResponse();

					// close connection
					status("closing web-connection...");
					resp.Close();
				}

				exit_ok = true;
				Enabled = true; // mono does not close a disabled dialog
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Ooops! " + whatsgoingon + " " + ex.Message);
				// The connection may never have opened, so any error from closing it is swallowed.
				// exit_ok stays false and the dialog remains open for corrections.
				try { ftp.Close(true); } catch {}
				Enabled = true;
			}
		}
		
		// press close
		private void btn_cancel_Click( object sender, EventArgs e )
		{
			// Makes sure the caller sees a cancel even after an earlier failed test.
			exit_ok = false;
			Close();
		}

		// set OK button if all checks passed
		private void check_ok()
		{
			bool ok = true;

			if ( !flag_title ) ok = false;
			if ( !flag_label ) ok = false;
			if ( !flag_folder_nwn ) ok = false;
			// In nwn1 mode the user folder is never checked, because its flag is not updated while
			// that mode is on.
			if ( !flag_nwn1mode && !flag_folder_user ) ok = false;
			if ( !flag_client_host ) ok = false;
			
			// In HTTP mode the port, account and password are not required. A blank account still
			// allows the OK button there.
			if ( flag_client_ftpmode ) {
				if ( !flag_client_port ) ok = false;
				if ( !flag_client_acc ) ok = false;
				if ( !flag_client_pass ) ok = false;
			}

            if (!flag_xdat || !flag_xmsg || !flag_xpwi)
                ok = false;

			btn_ok.Enabled = ok;
		}
		
		// pw name changed
		private void tb_pwname_TextChanged(object sender, EventArgs e)
		{
			// Duplicates are matched case-insensitively because pwnames holds lower-case names.
			// "MyPW" is rejected when "mypw" exists.
			if ( tb_pwname.Text == "" || pwnames.Contains(tb_pwname.Text.ToLower()) ) {
				tb_pwname.BackColor = btn_cancel.BackColor;
				if ( tb_pwname.Text == "" ) status("enter your pw's name"); else status("pw name already exists!");
				flag_title = false;
			} else {
				tb_pwname.BackColor = Color.White;
				status("");
				flag_title = true;
			}
			check_ok();
		}

		// pw label changed
		private void tb_pwlabel_TextChanged(object sender, EventArgs e)
		{
			if ( tb_pwlabel.Text == "" ) {
				tb_pwlabel.BackColor = btn_cancel.BackColor;
				status("enter this pw's label");
				flag_label = false;
			} else {
				tb_pwlabel.BackColor = Color.White;
				status("");
				flag_label = true;
			}
			check_ok();
		}
		
		// wgclient host changed
		private void tb_client_host_TextChanged(object sender, EventArgs e)
		{
			if ( tb_client_host.Text == "" ) {
				tb_client_host.BackColor = btn_cancel.BackColor;
				status("enter ftp-server ip or hostname");
				flag_client_host = false;
			} else {
				tb_client_host.BackColor = Color.White;
				status("");
				flag_client_host = true;
			}
			check_ok();
		}
	
		// wgclient port changed
		private void tb_client_port_TextChanged(object sender, EventArgs e)
		{
			if ( flag_client_ftpmode ) {
				UInt16 p;
				UInt16.TryParse(tb_client_port.Text, out p);
				// Also catches text that does not parse, such as letters, an empty box or values
				// above 65535, since all of these give 0. "21" passes and "8" fails.
				if ( p < 20 ) {
					tb_client_port.BackColor = btn_cancel.BackColor;
					if ( flag_client_ftpmode ) status("enter your ftp-port (usually 21)"); else status("enter your http-port (usually 80)");
					flag_client_port = false;
				} else {
					tb_client_port.BackColor = Color.White;
					status("");
					flag_client_port = true;
				}
			} else {
				tb_client_port.BackColor = Color.LightGray;
			}
			check_ok();
		}
		
		// nwn folder changed
		private void tb_basefolder_nwn_TextChanged(object sender, EventArgs e)
		{
			if ( tb_basefolder_nwn.Text == "" || !Directory.Exists(tb_basefolder_nwn.Text) ) {
				tb_basefolder_nwn.BackColor = btn_cancel.BackColor;
				if ( tb_basefolder_nwn.Text == "" ) status("enter nwn2 installation folder"); else status("folder does not exist!");
				flag_folder_nwn = false;
			} else {
				tb_basefolder_nwn.BackColor = Color.White;
				status("");
				flag_folder_nwn = true;
			}
			check_ok();
		}
		
		// chose basefolhder
		private void btn_chose_basefolder_nwn_Click(object sender, EventArgs e)
		{
			try
			{
				fbd_basefolder.Description = "select your NWN installation-folder, that is where your nwn(2)main.exe resides!";
				if ( fbd_basefolder.ShowDialog() == DialogResult.OK ) tb_basefolder_nwn.Text = fbd_basefolder.SelectedPath;
			}
			catch {}
		}
		
		// nwn user data folder changed
		private void tb_basefolder_user_TextChanged(object sender, EventArgs e)
		{
			// While nwn1 mode is on, the box is only greyed and flag_folder_user keeps its last
			// value.
			if ( flag_nwn1mode ) {
				tb_basefolder_user.BackColor = Color.LightGray;
			} else {
				if ( tb_basefolder_user.Text == "" || !Directory.Exists(tb_basefolder_user.Text) ) {
					tb_basefolder_user.BackColor = btn_cancel.BackColor;
					if ( tb_basefolder_user.Text == "" ) status("enter nwn2 folder in 'my documents'"); else status("folder does not exist!");
					flag_folder_user = false;
				} else {
					tb_basefolder_user.BackColor = Color.White;
					status("");
					flag_folder_user = true;
				}
			}
			check_ok();
		}
		
		// chose user data folhder
		private void btn_chose_basefolder_user_Click(object sender, EventArgs e)
		{
			try
			{
				fbd_basefolder.Description = "select your NWN user-folder, this is usually 'my documents\\Neverwinter Nights 2'";
				if ( fbd_basefolder.ShowDialog() == DialogResult.OK ) tb_basefolder_user.Text = fbd_basefolder.SelectedPath;
			}
			catch {}
		}
		
		// set defaults when checkbox changed
		private void cb_nwn1mode_CheckedChanged(object sender, EventArgs e)
		{
			flag_nwn1mode = cb_nwn1mode.Checked;

			if ( flag_nwn1mode ) {
				tb_basefolder_user.Enabled = false;
				btn_chose_basefolder_user.Enabled = false;
				btn_chose_basefolder_user.BackColor = Color.LightGray;
			} else {
				tb_basefolder_user.Enabled = true;
				btn_chose_basefolder_user.Enabled = true;
				btn_chose_basefolder_user.BackColor = btn_chose_basefolder_nwn.BackColor;
			}

			// Re-validates the user folder, so switching nwn1 mode off re-checks the folder text.
			tb_basefolder_user_TextChanged(sender, e);
			check_ok();
		}

		// enable/disable ftp client mode
		private void rb_clientmode_ftp_CheckedChanged(object sender, EventArgs e)
		{
			flag_client_ftpmode = rb_clientmode_ftp.Checked;

			if ( flag_client_ftpmode ) {
				tb_client_port.Enabled = true;
				tb_client_acc.Enabled = true;
				tb_client_pass.Enabled = true;
                tb_client_folder.Enabled = true;
                tb_client_folder.BackColor = Color.White;
			} else {
				tb_client_port.Enabled = false;
				tb_client_acc.Enabled = false;
				tb_client_pass.Enabled = false;
                tb_client_folder.Enabled = false;
                tb_client_folder.BackColor = Color.LightGray;
			}

			// Re-runs the dependent handlers so their colours and flags follow the new mode. In
			// HTTP mode they only grey the boxes and leave the flags unchanged.
			tb_client_port_TextChanged(sender, e);
			tb_client_host_TextChanged(sender, e);
			tb_client_acc_TextChanged(sender, e);
			tb_client_pass_TextChanged(sender, e);
			check_ok();
		}
	
		// wg acc changed
		private void tb_client_acc_TextChanged(object sender, EventArgs e)
		{
			if ( flag_client_ftpmode ) {
				if ( tb_client_acc.Text == "" ) {
					tb_client_acc.BackColor = btn_cancel.BackColor;
					status("enter player's ftp-account");
					flag_client_acc = false;
				} else {
					tb_client_acc.BackColor = Color.White;
					status("");
					flag_client_acc = true;
				}
			} else {
				tb_client_acc.BackColor = Color.LightGray;
			}
			check_ok();
		}
		
		// wg pass changed
		private void tb_client_pass_TextChanged(object sender, EventArgs e)
		{
			if ( flag_client_ftpmode ) {
				if ( tb_client_pass.Text == "" ) {
					tb_client_pass.BackColor = btn_cancel.BackColor;
					status("enter player's ftp-password");
					flag_client_pass = false;
				} else {
					tb_client_pass.BackColor = Color.White;
					status("");
					flag_client_pass = true;
				}
			} else {
				tb_client_pass.BackColor = Color.LightGray;
			}
			check_ok();
		}

		// load ini-file from url
		private void btn_fromurl_Click( object sender, EventArgs e )
		{
			string url = InputBox("please enter your pw's worldgate url (the place where i can download 'worldgate.ini'):", "where to find your worldgate.ini?", "");
			if ( url != "") {
				// was there a point ini-file at the end?
				if ( !url.ToLower().EndsWith(".ini") ) {
					// A URL without an .ini ending is treated as a folder, and "worldgate.ini" is
					// appended with exactly one slash.
					if ( url.EndsWith(@"/") ) url += "worldgate.ini"; else url += "/worldgate.ini";
				}
				// is there a http://?
				if ( !url.ToLower().StartsWith(@"http://") ) url = "http://" + url;

				// try to download
				try
				{
					WebRequest req = WebRequest.Create(url);
					WebResponse resp = req.GetResponse();

					StreamReader r = new StreamReader(resp.GetResponseStream());

					// The download goes through a temporary file because ReadIniFile takes a file
					// name. The temporary file is removed once reading finishes.
					string tmp = Path.GetTempFileName();
					File.WriteAllText(tmp, r.ReadToEnd());
					r.Close();
					resp.Close();
					ReadIniFile(tmp);
					File.Delete(tmp);

				}
				catch (Exception ex)
				{
					MessageBox.Show("couldn't finish reading from web: " + ex.Message);
				}
			}
				
		}

		// ask the user for a single line of text
		public static string InputBox( string prompt, string title, string defaultValue )
		{
			// Shows a modal text prompt and returns whatever response the box holds after it
			// closes.
			DocuTrackProSE.InputBoxDialog ib = new DocuTrackProSE.InputBoxDialog();
			ib.FormPrompt = prompt;
			ib.FormCaption = title;
			ib.DefaultValue = defaultValue;
			ib.ShowDialog();
			string s = ib.InputResponse;
			ib.Close();
			return s;
		}
		
		// load ini-file from file
		private void btn_fromfile_Click( object sender, EventArgs e )
		{
			if ( ofd_fromfile.ShowDialog() == DialogResult.OK ) ReadIniFile(ofd_fromfile.FileName);
		}

		// read worldgate.ini from file
		private void ReadIniFile( string filename )
		{
			// Every value assigned below fires the matching validation handler, as if typed.
			IniFile ini = new IniFile(filename);

			// get and check workdgate version
			string tmp = ini.IniReadValue("worldgate","version");
			// Only the exact strings "1" to "6" are accepted. Anything else, including a missing
			// key, stops the import with no field changed.
			if ( tmp != "1" && tmp != "2" && tmp != "3" && tmp != "4" && tmp != "5" && tmp != "6" ) { MessageBox.Show("i can not understand this file, it's either no valid pw ini-file, or wrong version!","hmm, that's weird?"); return; }

			// below version 3, this was all avaliable:
			if ( tmp == "1" || tmp == "2" ) {

				// pw title
				if ( (tmp = ini.IniReadValue("worldgate", "pw name")) != "" ) tb_pwname.Text = tmp;

				// ftp host
				if ( (tmp = ini.IniReadValue("worldgate", "ftp-host")) != "" ) tb_client_host.Text = tmp;

				// ftp port
				if ( (tmp = ini.IniReadValue("worldgate", "ftp-port")) != "" ) tb_client_port.Text = tmp;

				// ftp user
				if ( (tmp = ini.IniReadValue("worldgate", "ftp-user")) != "" ) tb_client_acc.Text = tmp;

				// ftp pass
				if ( (tmp = ini.IniReadValue("worldgate", "ftp-pass")) != "" ) tb_client_pass.Text = tmp;

				// ftp folder
				if ( (tmp = ini.IniReadValue("worldgate", "ftp-folder")) != "" ) tb_client_folder.Text = tmp;

				// nwn client executable
				if ( (tmp = ini.IniReadValue("game-client", "executable")) != "" ) tb_nwn_main.Text = tmp;

				// nwn client params
				if ( (tmp = ini.IniReadValue("game-client", "parameter")) != "" ) tb_nwn_params.Text = tmp;

			} else {

				// pw title
				if ( (tmp = ini.IniReadValue("worldgate", "pw name")) != "" ) tb_pwname.Text = tmp;

				// pw label
				if ( (tmp = ini.IniReadValue("worldgate", "pw label")) != "" ) tb_pwlabel.Text = tmp;

				// pw client mode
				if ( (tmp = ini.IniReadValue("worldgate", "nwn mode")) != "" ) cb_nwn1mode.Checked = (tmp == "nwn1");

				// force transfer mode
				if ( (tmp = ini.IniReadValue("worldgate", "ftp mode")) != "" ) { if ( tmp == "ftp" ) rb_clientmode_ftp.Checked = true; else rb_clientmode_http.Checked = true; }

				// depending on worldgate client mode
				if ( flag_client_ftpmode ) {

					// ftp host
					if ( (tmp = ini.IniReadValue("ftp", "host")) != "" ) tb_client_host.Text = tmp;

					// ftp port
					if ( (tmp = ini.IniReadValue("ftp", "port")) != "" ) tb_client_port.Text = tmp;

					// ftp user
					if ( (tmp = ini.IniReadValue("ftp", "user")) != "" ) tb_client_acc.Text = tmp;
	
					// ftp pass
					if ( (tmp = ini.IniReadValue("ftp", "pass")) != "" ) tb_client_pass.Text = tmp;

					// ftp folder
					tb_client_folder.Text = ini.IniReadValue("ftp", "folder");

				} else {

					// http host
					if ( (tmp = ini.IniReadValue("http", "host")) != "" ) tb_client_host.Text = tmp;

					// http port
					if ( (tmp = ini.IniReadValue("http", "port")) != "" ) tb_client_port.Text = tmp;

					// http user
					if ( (tmp = ini.IniReadValue("http", "user")) != "" ) tb_client_acc.Text = tmp;
	
					// http pass
					if ( (tmp = ini.IniReadValue("http", "pass")) != "" ) tb_client_pass.Text = tmp;

					// http folder
					tb_client_folder.Text = ini.IniReadValue("http", "folder");

				}

				// nwn client executable
				if ( (tmp = ini.IniReadValue("game-client", "executable")) != "" ) tb_nwn_main.Text = tmp;

				// nwn client params
				if ( (tmp = ini.IniReadValue("game-client", "parameter")) != "" ) tb_nwn_params.Text = tmp;

				// pwi
				if ( (tmp = ini.IniReadValue("worldgate", "pwi")) != "" ) tb_xpwi.Text = tmp;

				// dat
				if ( (tmp = ini.IniReadValue("worldgate", "dat")) != "" ) tb_xdat.Text = tmp;

				// msg
				if ( (tmp = ini.IniReadValue("worldgate", "msg")) != "" ) tb_xmsg.Text = tmp;

			}
		}

		// double-click me, to get the override dialog... never trust the users :-P
		private void lb_override_DoubleClick( object sender, EventArgs e )
		{
			// Re-enables the controls that EditPW locks, so a stored definition's name, label and
			// nwn mode can be changed again.
			tb_pwlabel.Enabled = true;
			tb_pwname.Enabled = true;
			cb_nwn1mode.Enabled = true;
			btn_fromfile.Enabled = true;
			btn_fromurl.Enabled = true;
		}

		// define file-extensions
        private void tb_xdat_TextChanged(object sender, EventArgs e)
        {
            // An extension must be exactly four characters starting with a dot: ".dat" passes,
            // while "dat", ".da" and "d.at" fail. MaxLength 4 keeps longer text out.
            if (tb_xdat.Text.StartsWith(".") && tb_xdat.Text.Length == 4)
            {
                tb_xdat.BackColor = Color.White;
                status("");
                flag_xdat = true;
            }
            else
            {
                tb_xdat.BackColor = btn_cancel.BackColor;
                status("in doubt: enter '.dat' !");
                flag_xdat = false;
            }
            check_ok();
        }

        private void tb_xmsg_TextChanged(object sender, EventArgs e)
        {
            if (tb_xmsg.Text.StartsWith(".") && tb_xmsg.Text.Length == 4)
            {
                tb_xmsg.BackColor = Color.White;
                status("");
                flag_xmsg = true;
            }
            else
            {
                tb_xmsg.BackColor = btn_cancel.BackColor;
                status("in doubt: enter '.msg' !");
                flag_xmsg = false;
            }
            check_ok();
        }

        private void tb_xpwi_TextChanged(object sender, EventArgs e)
        {
            if (tb_xpwi.Text.StartsWith(".") && tb_xpwi.Text.Length == 4)
            {
                tb_xpwi.BackColor = Color.White;
                status("");
                flag_xpwi = true;
            }
            else
            {
                tb_xpwi.BackColor = btn_cancel.BackColor;
                status("in doubt: enter '.pwi' !");
                flag_xpwi = false;
            }
            check_ok();
        }
	}
}
