namespace WorldGate
{
    partial class wg_client
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(wg_client));
            this.lb_pwlist = new System.Windows.Forms.ComboBox();
            this.btn_pwsync = new System.Windows.Forms.Button();
            this.ofd_pwfiles_server = new System.Windows.Forms.OpenFileDialog();
            this.btn_pwnew = new System.Windows.Forms.Button();
            this.btn_pwremove = new System.Windows.Forms.Button();
            this.pnl_selectpw = new System.Windows.Forms.Panel();
            this.bn_override_clear = new System.Windows.Forms.Button();
            this.cb_override_automation = new System.Windows.Forms.CheckBox();
            this.cbb_override_folders = new System.Windows.Forms.ComboBox();
            this.bn_override_store = new System.Windows.Forms.Button();
            this.bn_override_fetch = new System.Windows.Forms.Button();
            this.cb_override_management = new System.Windows.Forms.CheckBox();
            this.btn_pwedit = new System.Windows.Forms.Button();
            this.btn_about = new System.Windows.Forms.Button();
            this.ss_status = new System.Windows.Forms.StatusStrip();
            this.ss_status_text = new System.Windows.Forms.ToolStripStatusLabel();
            this.ss_status_bytes = new System.Windows.Forms.ToolStripStatusLabel();
            this.ss_status_progress = new System.Windows.Forms.ToolStripProgressBar();
            this.ofd_pwfiles_user = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_up = new System.Windows.Forms.Label();
            this.lbl_tf = new System.Windows.Forms.Label();
            this.lbl_es = new System.Windows.Forms.Label();
            this.lbl_as = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.bn_override_delete = new System.Windows.Forms.Button();
            this.pnl_selectpw.SuspendLayout();
            this.ss_status.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_pwlist
            // 
            this.lb_pwlist.BackColor = System.Drawing.Color.White;
            this.lb_pwlist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lb_pwlist.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lb_pwlist.ForeColor = System.Drawing.Color.Black;
            this.lb_pwlist.FormattingEnabled = true;
            this.lb_pwlist.Location = new System.Drawing.Point(4, 4);
            this.lb_pwlist.Name = "lb_pwlist";
            this.lb_pwlist.Size = new System.Drawing.Size(193, 21);
            this.lb_pwlist.TabIndex = 0;
            // 
            // btn_pwsync
            // 
            this.btn_pwsync.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.btn_pwsync.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_pwsync.Location = new System.Drawing.Point(203, 3);
            this.btn_pwsync.Margin = new System.Windows.Forms.Padding(1);
            this.btn_pwsync.Name = "btn_pwsync";
            this.btn_pwsync.Size = new System.Drawing.Size(115, 22);
            this.btn_pwsync.TabIndex = 1;
            this.btn_pwsync.Text = "check for new files";
            this.btn_pwsync.UseVisualStyleBackColor = false;
            this.btn_pwsync.Click += new System.EventHandler(this.btn_pwsync_Click);
            // 
            // ofd_pwfiles_server
            // 
            this.ofd_pwfiles_server.Multiselect = true;
            // 
            // btn_pwnew
            // 
            this.btn_pwnew.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btn_pwnew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_pwnew.Location = new System.Drawing.Point(319, 3);
            this.btn_pwnew.Name = "btn_pwnew";
            this.btn_pwnew.Size = new System.Drawing.Size(39, 22);
            this.btn_pwnew.TabIndex = 3;
            this.btn_pwnew.Text = "new";
            this.btn_pwnew.UseVisualStyleBackColor = false;
            this.btn_pwnew.Click += new System.EventHandler(this.btn_newpw_Click);
            // 
            // btn_pwremove
            // 
            this.btn_pwremove.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.btn_pwremove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_pwremove.Location = new System.Drawing.Point(319, 25);
            this.btn_pwremove.Name = "btn_pwremove";
            this.btn_pwremove.Size = new System.Drawing.Size(79, 22);
            this.btn_pwremove.TabIndex = 5;
            this.btn_pwremove.Text = "delete";
            this.btn_pwremove.UseVisualStyleBackColor = false;
            this.btn_pwremove.Click += new System.EventHandler(this.btn_pwremove_Click);
            // 
            // pnl_selectpw
            // 
            this.pnl_selectpw.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnl_selectpw.BackColor = System.Drawing.Color.Transparent;
            this.pnl_selectpw.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_selectpw.BackgroundImage")));
            this.pnl_selectpw.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnl_selectpw.Controls.Add(this.bn_override_delete);
            this.pnl_selectpw.Controls.Add(this.bn_override_clear);
            this.pnl_selectpw.Controls.Add(this.cb_override_automation);
            this.pnl_selectpw.Controls.Add(this.cbb_override_folders);
            this.pnl_selectpw.Controls.Add(this.bn_override_store);
            this.pnl_selectpw.Controls.Add(this.bn_override_fetch);
            this.pnl_selectpw.Controls.Add(this.cb_override_management);
            this.pnl_selectpw.Controls.Add(this.btn_pwremove);
            this.pnl_selectpw.Controls.Add(this.btn_pwedit);
            this.pnl_selectpw.Controls.Add(this.btn_pwnew);
            this.pnl_selectpw.Controls.Add(this.btn_about);
            this.pnl_selectpw.Controls.Add(this.btn_pwsync);
            this.pnl_selectpw.Controls.Add(this.lb_pwlist);
            this.pnl_selectpw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_selectpw.Location = new System.Drawing.Point(0, 0);
            this.pnl_selectpw.Name = "pnl_selectpw";
            this.pnl_selectpw.Size = new System.Drawing.Size(400, 49);
            this.pnl_selectpw.TabIndex = 8;
            // 
            // bn_override_clear
            // 
            this.bn_override_clear.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.bn_override_clear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bn_override_clear.ForeColor = System.Drawing.Color.Black;
            this.bn_override_clear.Location = new System.Drawing.Point(4, 53);
            this.bn_override_clear.Margin = new System.Windows.Forms.Padding(0);
            this.bn_override_clear.Name = "bn_override_clear";
            this.bn_override_clear.Size = new System.Drawing.Size(56, 43);
            this.bn_override_clear.TabIndex = 11;
            this.bn_override_clear.Text = "empty override";
            this.bn_override_clear.UseVisualStyleBackColor = false;
            this.bn_override_clear.Click += new System.EventHandler(this.bn_override_clear_Click);
            // 
            // cb_override_automation
            // 
            this.cb_override_automation.AutoSize = true;
            this.cb_override_automation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.cb_override_automation.ForeColor = System.Drawing.Color.White;
            this.cb_override_automation.Location = new System.Drawing.Point(203, 56);
            this.cb_override_automation.Name = "cb_override_automation";
            this.cb_override_automation.Size = new System.Drawing.Size(201, 20);
            this.cb_override_automation.TabIndex = 10;
            this.cb_override_automation.Text = "auto-fetch after download";
            this.cb_override_automation.UseVisualStyleBackColor = true;
            this.cb_override_automation.CheckedChanged += new System.EventHandler(this.cb_override_automation_CheckedChanged);
            // 
            // cbb_override_folders
            // 
            this.cbb_override_folders.BackColor = System.Drawing.Color.White;
            this.cbb_override_folders.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbb_override_folders.ForeColor = System.Drawing.Color.Black;
            this.cbb_override_folders.FormattingEnabled = true;
            this.cbb_override_folders.Location = new System.Drawing.Point(203, 74);
            this.cbb_override_folders.Name = "cbb_override_folders";
            this.cbb_override_folders.Size = new System.Drawing.Size(115, 21);
            this.cbb_override_folders.TabIndex = 9;
            // 
            // bn_override_store
            // 
            this.bn_override_store.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.bn_override_store.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bn_override_store.ForeColor = System.Drawing.Color.Black;
            this.bn_override_store.Location = new System.Drawing.Point(61, 74);
            this.bn_override_store.Margin = new System.Windows.Forms.Padding(1);
            this.bn_override_store.Name = "bn_override_store";
            this.bn_override_store.Size = new System.Drawing.Size(136, 22);
            this.bn_override_store.TabIndex = 8;
            this.bn_override_store.Text = " backup override to   ==>";
            this.bn_override_store.UseVisualStyleBackColor = false;
            this.bn_override_store.Click += new System.EventHandler(this.bn_override_store_Click);
            // 
            // bn_override_fetch
            // 
            this.bn_override_fetch.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.bn_override_fetch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bn_override_fetch.ForeColor = System.Drawing.Color.Black;
            this.bn_override_fetch.Location = new System.Drawing.Point(61, 53);
            this.bn_override_fetch.Margin = new System.Windows.Forms.Padding(1);
            this.bn_override_fetch.Name = "bn_override_fetch";
            this.bn_override_fetch.Size = new System.Drawing.Size(136, 22);
            this.bn_override_fetch.TabIndex = 7;
            this.bn_override_fetch.Text = "fetch override from  <==";
            this.bn_override_fetch.UseVisualStyleBackColor = false;
            this.bn_override_fetch.Click += new System.EventHandler(this.bn_override_fetch_Click);
            // 
            // cb_override_management
            // 
            this.cb_override_management.AutoSize = true;
            this.cb_override_management.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.cb_override_management.ForeColor = System.Drawing.Color.White;
            this.cb_override_management.Location = new System.Drawing.Point(4, 28);
            this.cb_override_management.Name = "cb_override_management";
            this.cb_override_management.Size = new System.Drawing.Size(178, 20);
            this.cb_override_management.TabIndex = 6;
            this.cb_override_management.Text = "override management";
            this.cb_override_management.UseVisualStyleBackColor = true;
            this.cb_override_management.CheckedChanged += new System.EventHandler(this.cb_override_management_CheckedChanged);
            // 
            // btn_pwedit
            // 
            this.btn_pwedit.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btn_pwedit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_pwedit.Location = new System.Drawing.Point(359, 3);
            this.btn_pwedit.Name = "btn_pwedit";
            this.btn_pwedit.Size = new System.Drawing.Size(39, 22);
            this.btn_pwedit.TabIndex = 4;
            this.btn_pwedit.Text = "edit";
            this.btn_pwedit.UseVisualStyleBackColor = false;
            this.btn_pwedit.Click += new System.EventHandler(this.btn_pwedit_Click);
            // 
            // btn_about
            // 
            this.btn_about.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btn_about.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_about.Location = new System.Drawing.Point(203, 25);
            this.btn_about.Name = "btn_about";
            this.btn_about.Size = new System.Drawing.Size(115, 22);
            this.btn_about.TabIndex = 2;
            this.btn_about.Text = "about worldgate";
            this.btn_about.UseVisualStyleBackColor = false;
            this.btn_about.Click += new System.EventHandler(this.btn_about_Click);
            // 
            // ss_status
            // 
            this.ss_status.GripMargin = new System.Windows.Forms.Padding(0);
            this.ss_status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ss_status_text,
            this.ss_status_bytes,
            this.ss_status_progress});
            this.ss_status.Location = new System.Drawing.Point(0, 49);
            this.ss_status.Name = "ss_status";
            this.ss_status.Size = new System.Drawing.Size(400, 22);
            this.ss_status.SizingGrip = false;
            this.ss_status.TabIndex = 10;
            // 
            // ss_status_text
            // 
            this.ss_status_text.AutoSize = false;
            this.ss_status_text.Name = "ss_status_text";
            this.ss_status_text.Size = new System.Drawing.Size(248, 17);
            this.ss_status_text.Text = "Braravia's WorldGate";
            this.ss_status_text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ss_status_bytes
            // 
            this.ss_status_bytes.AutoSize = false;
            this.ss_status_bytes.Name = "ss_status_bytes";
            this.ss_status_bytes.Size = new System.Drawing.Size(60, 17);
            this.ss_status_bytes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ss_status_progress
            // 
            this.ss_status_progress.Name = "ss_status_progress";
            this.ss_status_progress.Size = new System.Drawing.Size(90, 16);
            // 
            // ofd_pwfiles_user
            // 
            this.ofd_pwfiles_user.Multiselect = true;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(12, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 22);
            this.label1.TabIndex = 11;
            this.label1.Text = "bytes transfered:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(12, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 22);
            this.label2.TabIndex = 12;
            this.label2.Text = "bytes unpacked:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_up
            // 
            this.lbl_up.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.lbl_up.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_up.Location = new System.Drawing.Point(115, 25);
            this.lbl_up.Name = "lbl_up";
            this.lbl_up.Size = new System.Drawing.Size(65, 22);
            this.lbl_up.TabIndex = 14;
            this.lbl_up.Text = "0 b";
            this.lbl_up.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_tf
            // 
            this.lbl_tf.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lbl_tf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_tf.Location = new System.Drawing.Point(115, 3);
            this.lbl_tf.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_tf.Name = "lbl_tf";
            this.lbl_tf.Size = new System.Drawing.Size(65, 22);
            this.lbl_tf.TabIndex = 13;
            this.lbl_tf.Text = "0 b";
            this.lbl_tf.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_es
            // 
            this.lbl_es.BackColor = System.Drawing.Color.FromArgb(255, 192, 255);
            this.lbl_es.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_es.Location = new System.Drawing.Point(306, 25);
            this.lbl_es.Name = "lbl_es";
            this.lbl_es.Size = new System.Drawing.Size(82, 22);
            this.lbl_es.TabIndex = 18;
            this.lbl_es.Text = "unknown";
            this.lbl_es.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_as
            // 
            this.lbl_as.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.lbl_as.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_as.Location = new System.Drawing.Point(306, 3);
            this.lbl_as.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_as.Name = "lbl_as";
            this.lbl_as.Size = new System.Drawing.Size(82, 22);
            this.lbl_as.TabIndex = 17;
            this.lbl_as.Text = "unknown";
            this.lbl_as.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(255, 192, 255);
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label7.Location = new System.Drawing.Point(203, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 22);
            this.label7.TabIndex = 16;
            this.label7.Text = "effective speed:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Location = new System.Drawing.Point(203, 3);
            this.label8.Margin = new System.Windows.Forms.Padding(1);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 22);
            this.label8.TabIndex = 15;
            this.label8.Text = "actual speed:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bn_override_delete
            // 
            this.bn_override_delete.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.bn_override_delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bn_override_delete.Location = new System.Drawing.Point(319, 74);
            this.bn_override_delete.Name = "bn_override_delete";
            this.bn_override_delete.Size = new System.Drawing.Size(79, 22);
            this.bn_override_delete.TabIndex = 12;
            this.bn_override_delete.Text = "<== remove";
            this.bn_override_delete.UseVisualStyleBackColor = false;
            this.bn_override_delete.Click += new System.EventHandler(this.bn_override_delete_Click);
            // 
            // wg_client
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::WorldGate.Properties.Resources.wt_banner_50x400_2;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(400, 71);
            this.Controls.Add(this.pnl_selectpw);
            this.Controls.Add(this.lbl_es);
            this.Controls.Add(this.lbl_as);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lbl_up);
            this.Controls.Add(this.lbl_tf);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ss_status);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wg_client";
            this.Text = "Braravia's WorldGate Client";
            this.Load += new System.EventHandler(this.wg_client_Load);
            this.pnl_selectpw.ResumeLayout(false);
            this.pnl_selectpw.PerformLayout();
            this.ss_status.ResumeLayout(false);
            this.ss_status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox lb_pwlist;
        private System.Windows.Forms.Button btn_pwsync;
        private System.Windows.Forms.OpenFileDialog ofd_pwfiles_server;
        private System.Windows.Forms.Button btn_pwnew;
        private System.Windows.Forms.Button btn_pwremove;
        private System.Windows.Forms.Panel pnl_selectpw;
        private System.Windows.Forms.StatusStrip ss_status;
        private System.Windows.Forms.ToolStripStatusLabel ss_status_text;
        private System.Windows.Forms.ToolStripProgressBar ss_status_progress;
        private System.Windows.Forms.OpenFileDialog ofd_pwfiles_user;
        private System.Windows.Forms.Button btn_pwedit;
        private System.Windows.Forms.ToolStripStatusLabel ss_status_bytes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_up;
        private System.Windows.Forms.Label lbl_tf;
        private System.Windows.Forms.Label lbl_es;
        private System.Windows.Forms.Label lbl_as;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btn_about;
        private System.Windows.Forms.CheckBox cb_override_management;
        private System.Windows.Forms.Button bn_override_fetch;
        private System.Windows.Forms.Button bn_override_store;
        private System.Windows.Forms.ComboBox cbb_override_folders;
        private System.Windows.Forms.CheckBox cb_override_automation;
        private System.Windows.Forms.Button bn_override_clear;
        private System.Windows.Forms.Button bn_override_delete;
    }
}
