/*
 * Tests wg_pw_dialog and the pw profiles it writes, against the shared local FTP and HTTP servers.
 * Each test gets its own server folder holding pw.pwi, which lets the dialog's connection test for
 * label pw succeed. Each test also gets empty install and user folders. Some tests drive the
 * dialog that the main window opens, through H.When. Others work on the field d directly. Results
 * are read from saved .pw files, from control state, and from the boxes the dialog shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using WorldGate;
using Xunit;

// the profile dialog and the profiles it fills
[Collection("servers")]
public class ProfileTests
{
    readonly Servers s;
    /// <summary>
    /// A random folder name per test keeps tests apart on servers shared by the whole collection.
    /// </summary>
    readonly string wg = H.Temp(), game = H.Temp(), folder = "pw" + Guid.NewGuid().ToString("N").Substring(0, 6);
    readonly wg_client c;
    readonly wg_pw_dialog d = new wg_pw_dialog();

    public ProfileTests(Servers s)
    {
        this.s = s;
        // The connection test for label pw finds this file in the folder; with label other it
        // finds nothing.
        H.Write(s.Root + "/" + folder + "/pw.pwi", "pwi", DateTime.Now);
        Directory.CreateDirectory(game + "/nwn2");
        Directory.CreateDirectory(game + "/user");
        c = H.Client(wg);
    }

    void Fill(Form f, bool ftpmode, string pass)
    {
        H.Text(f, "tb_pwname", "MyWorld");
        H.Text(f, "tb_pwlabel", "pw");
        H.Text(f, "tb_basefolder_nwn", game + "/nwn2");
        H.Text(f, "tb_basefolder_user", game + "/user");
        H.Get<RadioButton>(f, ftpmode ? "rb_clientmode_ftp" : "rb_clientmode_http").Checked = true;
        // The HTTP host carries port and folder in one address; the FTP host is the address alone.
        H.Text(f, "tb_client_host", ftpmode ? "127.0.0.1" : "127.0.0.1:" + s.Http + "/" + folder);
        H.Text(f, "tb_client_port", s.Ftp.ToString());
        H.Text(f, "tb_client_acc", "player");
        H.Text(f, "tb_client_pass", pass);
        H.Text(f, "tb_client_folder", folder);
    }

    bool Ok() { return H.Get<Button>(d, "btn_ok").Enabled; }

    // "test && exit" on the shown dialog: the error it showed, or null where it closed with the profile
    string Test()
    {
        // Shown modelessly so the test goes on after the click. DoEvents lets the dialog finish
        // closing before its visibility is read.
        d.Show();
        Func<string> said = H.Answer("OK");
        H.Click(d, "btn_ok_Click");
        Application.DoEvents();
        // A passing check sets exit_ok and hides the dialog; a failing one keeps it open with a
        // message.
        Assert.Equal(said() == null, H.Get<bool>(d, "exit_ok"));
        Assert.Equal(said() == null, !d.Visible);
        return said();
    }

    [Fact]
    public void NewProfileIsTestedSavedAndListed()
    {
        // The dialog opened by New is filled and confirmed from the timer, since the click does
        // not return until it closes.
        H.When("wg_pw_dialog", f => { Fill(f, true, "secret"); H.Click(f, "btn_ok_Click"); });
        H.Click(c, "btn_newpw_Click");

        Assert.Equal(new[] { "MyWorld" }, H.Get<ComboBox>(c, "lb_pwlist").Items.Cast<string>());
        pw p = new pw();
        Assert.True(p.Load(wg + "/MyWorld.pw"));
        // Fields left unfilled keep their defaults, the extensions .dat, .pwi and .msg among them.
        Assert.Equal(new object[] { "MyWorld", "pw", game + "/user", true, "127.0.0.1", (ushort)s.Ftp, "player", "secret", folder, ".dat", ".pwi", ".msg" },
                     new object[] { p.title, p.label, p.basefolder_user, p.client_ftpmode, p.client_host, p.client_port, p.client_acc, p.client_pass, p.client_ftpfolder, p.xdat, p.xpwi, p.xmsg });
    }

    [Fact]
    public void EditProfileIsSaved()
    {
        pw p = s.Profile(folder, false, game);
        p.Save(wg + "/test.pw");
        H.Call(c, "wg_populate_pw_list");
        H.When("wg_pw_dialog", f =>
        {
            // The name is locked while an existing profile is edited.
            Assert.False(H.Get<TextBox>(f, "tb_pwname").Enabled);
            H.Text(f, "tb_client_host", "127.0.0.1:" + s.Http + "/" + folder);
            H.Click(f, "btn_ok_Click");
        });
        H.Click(c, "btn_pwedit_Click");

        Assert.True(p.Load(wg + "/test.pw"));
        Assert.Equal("127.0.0.1:" + s.Http + "/" + folder, p.client_host);
        // Saving keeps the HTTP mode of the loaded profile.
        Assert.False(p.client_ftpmode);
    }

    [Fact]
    public void CancelSavesNothing()
    {
        H.When("wg_pw_dialog", f => { Fill(f, true, "secret"); H.Click(f, "btn_cancel_Click"); });
        H.Click(c, "btn_newpw_Click");
        Assert.Empty(Directory.GetFiles(wg, "*.pw"));
    }

    [Fact]
    public void DoubleClickOnTheHiddenLabelUnlocksNameLabelAndMode()
    {
        bool[] locked = null, unlocked = null;
        H.When("wg_pw_dialog", f =>
        {
            Func<bool[]> state = () => new[] { "tb_pwname", "tb_pwlabel", "cb_nwn1mode" }.Select(x => H.Get<Control>(f, x).Enabled).ToArray();
            locked = state();
            // The double-click on lb_override enables name, label and the nwn1 mode box, which
            // start disabled when editing.
            H.Click(f, "lb_override_DoubleClick");
            unlocked = state();
            H.Click(f, "btn_cancel_Click");
        });
        // EditPW gives false when the dialog is cancelled.
        Assert.False(d.EditPW(s.Profile(folder, true, game), new ComboBox()));
        Assert.Equal(new[] { false, false, false }, locked);
        Assert.Equal(new[] { true, true, true }, unlocked);
    }

    [Fact]
    public void OnlyTheOlderGameInstalledGivesNwn1ModeAndItsFolder()
    {
        // The new dialog's constructor reads this key. The finally removes it so that later
        // dialogs don't see it.
        RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BioWare\NWN\Neverwinter");
        k.SetValue("Location", game + "/nwn2");
        k.Close();
        try
        {
            wg_pw_dialog old = new wg_pw_dialog();
            Assert.True(H.Get<CheckBox>(old, "cb_nwn1mode").Checked);
            Assert.Equal(game + "/nwn2", H.Get<TextBox>(old, "tb_basefolder_nwn").Text);
        }
        finally { Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\BioWare\NWN\Neverwinter"); }
    }

    [Fact]
    public void FieldChecksFollowWhatIsFilledIn()
    {
        Fill(d, true, "secret");
        Assert.True(Ok());

        // An extension without its leading dot disables OK and shows the hint.
        H.Text(d, "tb_xdat", "dat");
        Assert.False(Ok());
        Assert.Equal("in doubt: enter '.dat' !", H.Get<Label>(d, "lbl_statusmsg").Text);
        H.Text(d, "tb_xdat", ".dat");

        // An empty password blocks FTP mode only; HTTP mode accepts it.
        H.Text(d, "tb_client_pass", "");
        Assert.False(Ok());
        H.Get<RadioButton>(d, "rb_clientmode_http").Checked = true;
        Assert.True(Ok());

        // A user folder that doesn't exist blocks OK, except when the nwn1 mode box is checked.
        H.Text(d, "tb_basefolder_user", game + "/missing");
        Assert.False(Ok());
        H.Get<CheckBox>(d, "cb_nwn1mode").Checked = true;
        Assert.True(Ok());

        // Names clash regardless of case: "Taken" collides with the listed "taken".
        H.Get<System.Collections.Generic.List<string>>(d, "pwnames").Add("taken");
        H.Text(d, "tb_pwname", "Taken");
        Assert.False(Ok());
        Assert.Equal("pw name already exists!", H.Get<Label>(d, "lbl_statusmsg").Text);
    }

    [Fact]
    public void TestOverFtpShowsWhatFailed()
    {
        // Each failure is reported at the step that meets it. A wrong password fails the
        // connection, a missing folder fails the change of folder, and label other finds no pwi.
        // The right label then passes.
        Fill(d, true, "wrong");
        Assert.StartsWith("Ooops! cannot connect to ftp-server", Test());
        Fill(d, true, "secret");
        H.Text(d, "tb_client_folder", "missing");
        Assert.StartsWith("Ooops! cannot change into folder 'missing'", Test());
        H.Text(d, "tb_pwlabel", "other");
        H.Text(d, "tb_client_folder", folder);
        Assert.StartsWith("Ooops! cannot access pwi-file on server", Test());
        H.Text(d, "tb_pwlabel", "pw");
        Assert.Null(Test());
    }

    [Fact]
    public void TestOverHttpFetchesThePwi()
    {
        Fill(d, false, "");
        // Over HTTP a missing pwi for label other is reported as a failed connection to the web
        // server.
        H.Text(d, "tb_pwlabel", "other");
        Assert.StartsWith("Ooops! cannot connect to web-server", Test());
        H.Text(d, "tb_pwlabel", "pw");
        Assert.Null(Test());
    }

    [Fact]
    public void FromFileReadsOldAndNewIniVersions()
    {
        string ini = wg + "/worldgate.ini";
        // Version 2 keeps everything flat in [worldgate], with the executable in [game-client].
        File.WriteAllText(ini, "[worldgate]\nversion=2\npw name=Old World\nftp-host=old.host\nftp-port=2100\nftp-user=u\nftp-pass=p\nftp-folder=f\n[game-client]\nexecutable=nwn.exe\n");
        H.Call(d, "ReadIniFile", ini);
        Assert.Equal(new[] { "Old World", "old.host", "2100", "u", "p", "f", "nwn.exe" },
                     new[] { "tb_pwname", "tb_client_host", "tb_client_port", "tb_client_acc", "tb_client_pass", "tb_client_folder", "tb_nwn_main" }.Select(x => H.Get<Control>(d, x).Text));

        // Version 6 splits hosts into [ftp] and [http]. Here ftp mode=http picks the [http] host
        // and folder, and nwn mode=nwn1 checks the nwn1 mode box.
        File.WriteAllText(ini, "[worldgate]\nversion=6\npw name=New World\npw label=nw\nnwn mode=nwn1\nftp mode=http\ndat=.daz\n[ftp]\nhost=ftp.host\n[http]\nhost=web.host\nfolder=w\n");
        H.Call(d, "ReadIniFile", ini);
        Assert.Equal(new[] { "New World", "nw", "web.host", "w", ".daz" },
                     new[] { "tb_pwname", "tb_pwlabel", "tb_client_host", "tb_client_folder", "tb_xdat" }.Select(x => H.Get<Control>(d, x).Text));
        Assert.True(H.Get<CheckBox>(d, "cb_nwn1mode").Checked);
        Assert.True(H.Get<RadioButton>(d, "rb_clientmode_http").Checked);

        // A version the reader doesn't know is refused with a message.
        File.WriteAllText(ini, "[worldgate]\nversion=7\n");
        Func<string> said = H.Answer("OK");
        H.Call(d, "ReadIniFile", ini);
        Assert.StartsWith("i can not understand this file", said());
    }

    [Fact]
    public void FromUrlDownloadsTheIni()
    {
        // Version 3 with ftp mode=ftp, so the [ftp] host is taken.
        File.WriteAllText(s.Root + "/" + folder + "/worldgate.ini", "[worldgate]\nversion=3\npw name=Web World\nftp mode=ftp\n[ftp]\nhost=from.web\n");
        H.When("InputBox", f =>
        {
            // The address is entered without a scheme and names the folder holding worldgate.ini
            // on the HTTP server.
            f.Controls.OfType<TextBox>().Single().Text = "127.0.0.1:" + s.Http + "/" + folder;
            H.Press(f, "OK");
        });
        H.Click(d, "btn_fromurl_Click");
        Assert.Equal("Web World", H.Get<TextBox>(d, "tb_pwname").Text);
        Assert.Equal("from.web", H.Get<TextBox>(d, "tb_client_host").Text);
    }

    [Fact]
    public void FolderChooserFillsTheInstallFolder()
    {
        H.Get<FolderBrowserDialog>(d, "fbd_basefolder").SelectedPath = game + "/nwn2";
        // The folder dialog's form is answered with OK, which keeps the preset SelectedPath.
        H.When("DialogForm", f => H.Press(f, "OK"));
        H.Click(d, "btn_chose_basefolder_nwn_Click");
        Assert.Equal(game + "/nwn2", H.Get<TextBox>(d, "tb_basefolder_nwn").Text);
    }

    [Fact]
    public void ProfileLoadRefusesMissingOrDamagedFiles()
    {
        pw p = new pw();
        // Both a missing file and a one-byte file give false without throwing.
        Assert.False(p.Load(wg + "/missing.pw"));
        File.WriteAllText(wg + "/bad.pw", "x");
        Assert.False(p.Load(wg + "/bad.pw"));
    }
}
