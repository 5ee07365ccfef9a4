namespace WorldGate {
    partial class wg_pw_dialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            EnterpriseDT.Net.Ftp.PortRange portRange1 = new EnterpriseDT.Net.Ftp.PortRange();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(wg_pw_dialog));
            this.tb_pwname = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_client_host = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_client_port = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_client_pass = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_basefolder_nwn = new System.Windows.Forms.TextBox();
            this.btn_chose_basefolder_nwn = new System.Windows.Forms.Button();
            this.fbd_basefolder = new System.Windows.Forms.FolderBrowserDialog();
            this.btn_chose_basefolder_user = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.tb_basefolder_user = new System.Windows.Forms.TextBox();
            this.tb_client_acc = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tb_client_folder = new System.Windows.Forms.TextBox();
            this.ftp = new EnterpriseDT.Net.Ftp.FTPConnection(this.components);
            this.btn_fromurl = new System.Windows.Forms.Button();
            this.btn_fromfile = new System.Windows.Forms.Button();
            this.lbl_statusmsg = new System.Windows.Forms.Label();
            this.ofd_fromfile = new System.Windows.Forms.OpenFileDialog();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_nwn_main = new System.Windows.Forms.TextBox();
            this.tb_nwn_params = new System.Windows.Forms.TextBox();
            this.cb_nwn1mode = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.rb_clientmode_ftp = new System.Windows.Forms.RadioButton();
            this.rb_clientmode_http = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.tb_pwlabel = new System.Windows.Forms.TextBox();
            this.lb_override = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tb_xmsg = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tb_xdat = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.tb_xpwi = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tb_pwname
            // 
            this.tb_pwname.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tb_pwname.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_pwname.Location = new System.Drawing.Point(98, 5);
            this.tb_pwname.MaxLength = 64;
            this.tb_pwname.Name = "tb_pwname";
            this.tb_pwname.Size = new System.Drawing.Size(197, 13);
            this.tb_pwname.TabIndex = 0;
            this.tb_pwname.TextChanged += new System.EventHandler(this.tb_pwname_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "persistant world:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 109);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "worldgate host:";
            // 
            // tb_client_host
            // 
            this.tb_client_host.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tb_client_host.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_client_host.Location = new System.Drawing.Point(98, 109);
            this.tb_client_host.MaxLength = 128;
            this.tb_client_host.Name = "tb_client_host";
            this.tb_client_host.Size = new System.Drawing.Size(197, 13);
            this.tb_client_host.TabIndex = 6;
            this.tb_client_host.TextChanged += new System.EventHandler(this.tb_client_host_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(301, 109);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "port:";
            // 
            // tb_client_port
            // 
            this.tb_client_port.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_client_port.Location = new System.Drawing.Point(332, 109);
            this.tb_client_port.MaxLength = 6;
            this.tb_client_port.Name = "tb_client_port";
            this.tb_client_port.Size = new System.Drawing.Size(45, 13);
            this.tb_client_port.TabIndex = 7;
            this.tb_client_port.Text = "21";
            this.tb_client_port.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_client_port.TextChanged += new System.EventHandler(this.tb_client_port_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(95, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "username:";
            // 
            // tb_client_pass
            // 
            this.tb_client_pass.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tb_client_pass.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_client_pass.Location = new System.Drawing.Point(194, 143);
            this.tb_client_pass.MaxLength = 256;
            this.tb_client_pass.Name = "tb_client_pass";
            this.tb_client_pass.Size = new System.Drawing.Size(84, 13);
            this.tb_client_pass.TabIndex = 9;
            this.tb_client_pass.TextChanged += new System.EventHandler(this.tb_client_pass_TextChanged);
            // 
            // btn_ok
            // 
            this.btn_ok.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.btn_ok.Enabled = false;
            this.btn_ok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_ok.Location = new System.Drawing.Point(289, 235);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(88, 35);
            this.btn_ok.TabIndex = 16;
            this.btn_ok.Text = "test && exit";
            this.btn_ok.UseVisualStyleBackColor = false;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_cancel.Location = new System.Drawing.Point(194, 235);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(84, 35);
            this.btn_cancel.TabIndex = 15;
            this.btn_cancel.Text = "cancel";
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(1, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "nwn installation:";
            // 
            // tb_basefolder_nwn
            // 
            this.tb_basefolder_nwn.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tb_basefolder_nwn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_basefolder_nwn.Location = new System.Drawing.Point(98, 25);
            this.tb_basefolder_nwn.MaxLength = 256;
            this.tb_basefolder_nwn.Name = "tb_basefolder_nwn";
            this.tb_basefolder_nwn.Size = new System.Drawing.Size(231, 13);
            this.tb_basefolder_nwn.TabIndex = 2;
            this.tb_basefolder_nwn.TextChanged += new System.EventHandler(this.tb_basefolder_nwn_TextChanged);
            // 
            // btn_chose_basefolder_nwn
            // 
            this.btn_chose_basefolder_nwn.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btn_chose_basefolder_nwn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_chose_basefolder_nwn.Location = new System.Drawing.Point(335, 25);
            this.btn_chose_basefolder_nwn.Name = "btn_chose_basefolder_nwn";
            this.btn_chose_basefolder_nwn.Size = new System.Drawing.Size(41, 14);
            this.btn_chose_basefolder_nwn.TabIndex = 3;
            this.btn_chose_basefolder_nwn.Text = "°°°";
            this.btn_chose_basefolder_nwn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_chose_basefolder_nwn.UseVisualStyleBackColor = false;
            this.btn_chose_basefolder_nwn.Click += new System.EventHandler(this.btn_chose_basefolder_nwn_Click);
            // 
            // fbd_basefolder
            // 
            this.fbd_basefolder.ShowNewFolderButton = false;
            // 
            // btn_chose_basefolder_user
            // 
            this.btn_chose_basefolder_user.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btn_chose_basefolder_user.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_chose_basefolder_user.Location = new System.Drawing.Point(335, 44);
            this.btn_chose_basefolder_user.Name = "btn_chose_basefolder_user";
            this.btn_chose_basefolder_user.Size = new System.Drawing.Size(41, 14);
            this.btn_chose_basefolder_user.TabIndex = 5;
            this.btn_chose_basefolder_user.Text = "°°°";
            this.btn_chose_basefolder_user.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_chose_basefolder_user.UseVisualStyleBackColor = false;
            this.btn_chose_basefolder_user.Click += new System.EventHandler(this.btn_chose_basefolder_user_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1, 44);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "nwn user data:";
            // 
            // tb_basefolder_user
            // 
            this.tb_basefolder_user.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tb_basefolder_user.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_basefolder_user.Location = new System.Drawing.Point(98, 44);
            this.tb_basefolder_user.MaxLength = 256;
            this.tb_basefolder_user.Name = "tb_basefolder_user";
            this.tb_basefolder_user.Size = new System.Drawing.Size(231, 13);
            this.tb_basefolder_user.TabIndex = 4;
            this.tb_basefolder_user.TextChanged += new System.EventHandler(this.tb_basefolder_user_TextChanged);
            // 
            // tb_client_acc
            // 
            this.tb_client_acc.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tb_client_acc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_client_acc.Location = new System.Drawing.Point(98, 143);
            this.tb_client_acc.MaxLength = 256;
            this.tb_client_acc.Name = "tb_client_acc";
            this.tb_client_acc.Size = new System.Drawing.Size(84, 13);
            this.tb_client_acc.TabIndex = 8;
            this.tb_client_acc.TextChanged += new System.EventHandler(this.tb_client_acc_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(191, 126);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "password:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(286, 126);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 13);
            this.label9.TabIndex = 7;
            this.label9.Text = "directory:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1, 143);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "ftp-acc. (player)";
            // 
            // tb_client_folder
            // 
            this.tb_client_folder.BackColor = System.Drawing.SystemColors.Window;
            this.tb_client_folder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_client_folder.Location = new System.Drawing.Point(289, 142);
            this.tb_client_folder.MaxLength = 256;
            this.tb_client_folder.Name = "tb_client_folder";
            this.tb_client_folder.Size = new System.Drawing.Size(87, 13);
            this.tb_client_folder.TabIndex = 10;
            // 
            // ftp
            // 
            portRange1.HighPort = 5000;
            this.ftp.ActivePortRange = portRange1;
            this.ftp.FilePathEncoding = ((System.Text.Encoding)(resources.GetObject("ftp.FilePathEncoding")));
            this.ftp.ParsingCulture = new System.Globalization.CultureInfo("");
            this.ftp.PublicIPAddress = "192.168.1.20";
            this.ftp.TransferNotifyInterval = 4096;
            // 
            // btn_fromurl
            // 
            this.btn_fromurl.BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btn_fromurl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_fromurl.Location = new System.Drawing.Point(4, 235);
            this.btn_fromurl.Name = "btn_fromurl";
            this.btn_fromurl.Size = new System.Drawing.Size(84, 35);
            this.btn_fromurl.TabIndex = 13;
            this.btn_fromurl.Text = "from URL";
            this.btn_fromurl.UseVisualStyleBackColor = false;
            this.btn_fromurl.Click += new System.EventHandler(this.btn_fromurl_Click);
            // 
            // btn_fromfile
            // 
            this.btn_fromfile.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btn_fromfile.Enabled = false;
            this.btn_fromfile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_fromfile.Location = new System.Drawing.Point(98, 235);
            this.btn_fromfile.Name = "btn_fromfile";
            this.btn_fromfile.Size = new System.Drawing.Size(84, 35);
            this.btn_fromfile.TabIndex = 14;
            this.btn_fromfile.Text = "from FILE";
            this.btn_fromfile.UseVisualStyleBackColor = false;
            this.btn_fromfile.Click += new System.EventHandler(this.btn_fromfile_Click);
            // 
            // lbl_statusmsg
            // 
            this.lbl_statusmsg.Location = new System.Drawing.Point(3, 214);
            this.lbl_statusmsg.Name = "lbl_statusmsg";
            this.lbl_statusmsg.Size = new System.Drawing.Size(373, 21);
            this.lbl_statusmsg.TabIndex = 17;
            this.lbl_statusmsg.Text = "WorldGate Client";
            this.lbl_statusmsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(1, 168);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 13);
            this.label10.TabIndex = 18;
            this.label10.Text = "game-client start:";
            // 
            // tb_nwn_main
            // 
            this.tb_nwn_main.BackColor = System.Drawing.Color.White;
            this.tb_nwn_main.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_nwn_main.Enabled = false;
            this.tb_nwn_main.Location = new System.Drawing.Point(98, 168);
            this.tb_nwn_main.MaxLength = 128;
            this.tb_nwn_main.Name = "tb_nwn_main";
            this.tb_nwn_main.Size = new System.Drawing.Size(84, 13);
            this.tb_nwn_main.TabIndex = 11;
            this.tb_nwn_main.Text = "nwn2main.exe";
            this.tb_nwn_main.Visible = false;
            // 
            // tb_nwn_params
            // 
            this.tb_nwn_params.BackColor = System.Drawing.Color.White;
            this.tb_nwn_params.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_nwn_params.Enabled = false;
            this.tb_nwn_params.Location = new System.Drawing.Point(194, 168);
            this.tb_nwn_params.MaxLength = 128;
            this.tb_nwn_params.Name = "tb_nwn_params";
            this.tb_nwn_params.Size = new System.Drawing.Size(178, 13);
            this.tb_nwn_params.TabIndex = 12;
            this.tb_nwn_params.Text = "+connect <server>:<port>";
            this.tb_nwn_params.Visible = false;
            // 
            // cb_nwn1mode
            // 
            this.cb_nwn1mode.AutoSize = true;
            this.cb_nwn1mode.Location = new System.Drawing.Point(100, 64);
            this.cb_nwn1mode.Name = "cb_nwn1mode";
            this.cb_nwn1mode.Size = new System.Drawing.Size(247, 17);
            this.cb_nwn1mode.TabIndex = 19;
            this.cb_nwn1mode.Text = "(user data is stored inside the installation folder)";
            this.cb_nwn1mode.UseVisualStyleBackColor = true;
            this.cb_nwn1mode.CheckedChanged += new System.EventHandler(this.cb_nwn1mode_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "nwn 1 mode";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(1, 87);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(71, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "transfer mode";
            // 
            // rb_clientmode_ftp
            // 
            this.rb_clientmode_ftp.AutoSize = true;
            this.rb_clientmode_ftp.Checked = true;
            this.rb_clientmode_ftp.Location = new System.Drawing.Point(101, 86);
            this.rb_clientmode_ftp.Name = "rb_clientmode_ftp";
            this.rb_clientmode_ftp.Size = new System.Drawing.Size(45, 17);
            this.rb_clientmode_ftp.TabIndex = 23;
            this.rb_clientmode_ftp.TabStop = true;
            this.rb_clientmode_ftp.Text = "FTP";
            this.rb_clientmode_ftp.UseVisualStyleBackColor = true;
            this.rb_clientmode_ftp.CheckedChanged += new System.EventHandler(this.rb_clientmode_ftp_CheckedChanged);
            // 
            // rb_clientmode_http
            // 
            this.rb_clientmode_http.AutoSize = true;
            this.rb_clientmode_http.Location = new System.Drawing.Point(197, 87);
            this.rb_clientmode_http.Name = "rb_clientmode_http";
            this.rb_clientmode_http.Size = new System.Drawing.Size(83, 17);
            this.rb_clientmode_http.TabIndex = 24;
            this.rb_clientmode_http.Text = "HTTP (web)";
            this.rb_clientmode_http.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(301, 5);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(32, 13);
            this.label13.TabIndex = 25;
            this.label13.Text = "label:";
            // 
            // tb_pwlabel
            // 
            this.tb_pwlabel.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.tb_pwlabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_pwlabel.Location = new System.Drawing.Point(335, 5);
            this.tb_pwlabel.MaxLength = 16;
            this.tb_pwlabel.Name = "tb_pwlabel";
            this.tb_pwlabel.Size = new System.Drawing.Size(41, 13);
            this.tb_pwlabel.TabIndex = 1;
            this.tb_pwlabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_pwlabel.TextChanged += new System.EventHandler(this.tb_pwlabel_TextChanged);
            // 
            // lb_override
            // 
            this.lb_override.AutoSize = true;
            this.lb_override.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 2);
            this.lb_override.Location = new System.Drawing.Point(364, 67);
            this.lb_override.Name = "lb_override";
            this.lb_override.Size = new System.Drawing.Size(11, 13);
            this.lb_override.TabIndex = 38;
            this.lb_override.Text = "  ";
            this.lb_override.DoubleClick += new System.EventHandler(this.lb_override_DoubleClick);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(289, 188);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(41, 13);
            this.label25.TabIndex = 67;
            this.label25.Text = ".msg = ";
            // 
            // tb_xmsg
            // 
            this.tb_xmsg.BackColor = System.Drawing.Color.White;
            this.tb_xmsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_xmsg.Location = new System.Drawing.Point(330, 189);
            this.tb_xmsg.MaxLength = 4;
            this.tb_xmsg.Name = "tb_xmsg";
            this.tb_xmsg.Size = new System.Drawing.Size(47, 13);
            this.tb_xmsg.TabIndex = 66;
            this.tb_xmsg.Text = ".msg";
            this.tb_xmsg.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_xmsg.TextChanged += new System.EventHandler(this.tb_xmsg_TextChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(191, 187);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(37, 13);
            this.label24.TabIndex = 65;
            this.label24.Text = ".dat = ";
            // 
            // tb_xdat
            // 
            this.tb_xdat.BackColor = System.Drawing.Color.White;
            this.tb_xdat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_xdat.Location = new System.Drawing.Point(232, 188);
            this.tb_xdat.MaxLength = 4;
            this.tb_xdat.Name = "tb_xdat";
            this.tb_xdat.Size = new System.Drawing.Size(47, 13);
            this.tb_xdat.TabIndex = 64;
            this.tb_xdat.Text = ".dat";
            this.tb_xdat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_xdat.TextChanged += new System.EventHandler(this.tb_xdat_TextChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(94, 187);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(38, 13);
            this.label26.TabIndex = 63;
            this.label26.Text = ".pwi = ";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(1, 187);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(76, 13);
            this.label27.TabIndex = 62;
            this.label27.Text = "file-extensions:";
            // 
            // tb_xpwi
            // 
            this.tb_xpwi.BackColor = System.Drawing.Color.White;
            this.tb_xpwi.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_xpwi.Location = new System.Drawing.Point(135, 188);
            this.tb_xpwi.MaxLength = 4;
            this.tb_xpwi.Name = "tb_xpwi";
            this.tb_xpwi.Size = new System.Drawing.Size(47, 13);
            this.tb_xpwi.TabIndex = 61;
            this.tb_xpwi.Text = ".pwi";
            this.tb_xpwi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_xpwi.TextChanged += new System.EventHandler(this.tb_xpwi_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.label14.Location = new System.Drawing.Point(96, 168);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(276, 13);
            this.label14.TabIndex = 39;
            this.label14.Text = "this feature is disabled until obsidian fixes nwn2main.exe !";
            // 
            // wg_pw_dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.ClientSize = new System.Drawing.Size(381, 275);
            this.ControlBox = false;
            this.Controls.Add(this.label25);
            this.Controls.Add(this.tb_xmsg);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.tb_xdat);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.tb_xpwi);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.lb_override);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.tb_pwlabel);
            this.Controls.Add(this.rb_clientmode_http);
            this.Controls.Add(this.rb_clientmode_ftp);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cb_nwn1mode);
            this.Controls.Add(this.tb_nwn_params);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tb_nwn_main);
            this.Controls.Add(this.lbl_statusmsg);
            this.Controls.Add(this.btn_chose_basefolder_user);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tb_basefolder_user);
            this.Controls.Add(this.btn_chose_basefolder_nwn);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tb_basefolder_nwn);
            this.Controls.Add(this.btn_fromurl);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_fromfile);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tb_client_acc);
            this.Controls.Add(this.tb_client_folder);
            this.Controls.Add(this.tb_client_pass);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tb_client_port);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tb_client_host);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_pwname);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "wg_pw_dialog";
            this.Text = "new persistant world definition";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tb_pwname;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_client_host;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_client_port;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_client_pass;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_basefolder_nwn;
        private System.Windows.Forms.Button btn_chose_basefolder_nwn;
        private System.Windows.Forms.FolderBrowserDialog fbd_basefolder;
        private System.Windows.Forms.Button btn_chose_basefolder_user;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tb_basefolder_user;
        private System.Windows.Forms.TextBox tb_client_acc;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tb_client_folder;
        private EnterpriseDT.Net.Ftp.FTPConnection ftp;
        private System.Windows.Forms.Button btn_fromurl;
        private System.Windows.Forms.Button btn_fromfile;
        private System.Windows.Forms.Label lbl_statusmsg;
        private System.Windows.Forms.OpenFileDialog ofd_fromfile;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tb_nwn_main;
        private System.Windows.Forms.TextBox tb_nwn_params;
        private System.Windows.Forms.CheckBox cb_nwn1mode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RadioButton rb_clientmode_ftp;
        private System.Windows.Forms.RadioButton rb_clientmode_http;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tb_pwlabel;
        private System.Windows.Forms.Label lb_override;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tb_xmsg;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tb_xdat;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox tb_xpwi;
        private System.Windows.Forms.Label label14;
    }
}
