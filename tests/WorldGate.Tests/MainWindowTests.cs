/*
 * Exercises the main window directly through H. Each test gets a fresh wg_client over its own
 * worldgate folder, with one listed profile named test, and a game folder with an empty user
 * override. Handlers are invoked by name, boxes are answered by H.Answer, and outcomes are checked
 * on disk and in worldgate.ini. Two tests go further: one starts the installed exe as a process,
 * and one shows a window so its load code reads a background image.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WorldGate;
using Xunit;

// the main window's start, settings, profile list, about and override backups
public class MainWindowTests
{
    /// <summary>
    /// xunit builds a new instance for each test, so every test has its own folders and window.
    /// </summary>
    readonly string wg = H.Temp(), game = H.Temp();
    readonly wg_client c;

    public MainWindowTests()
    {
        c = H.Client(wg);
        pw p = new pw();
        p.basefolder_user = game + "/user";
        // The profile only needs basefolder_user, which points the override buttons at
        // game/user/override.
        p.Save(wg + "/test.pw");
        Directory.CreateDirectory(game + "/user/override");
        H.Call(c, "wg_populate_pw_list");
    }

    string Ini(string key) { return new IniFile(wg + "/worldgate.ini").IniReadValue("settings", key); }
    ComboBox Backups() { return H.Get<ComboBox>(c, "cbb_override_folders"); }

    [Fact]
    public void StartReadsSettingsAndArgumentsAndWritesThemBack()
    {
        string app = H.Install();
        File.WriteAllText(app + "/worldgate/worldgate.ini", "; mine\n[settings]\nautomigrate=true\n");
        // Starts the installed exe with two arguments. It then polls worldgate.ini for up to 30
        // seconds (300 × 100 ms) until the last key written appears.
        Process p = Process.Start(new ProcessStartInfo("mono", app + "/WorldGate.exe donotnag override-management") { UseShellExecute = false });
        string ini = "";
        for (int i = 0; i < 300 && !ini.Contains("override-automatic"); i++, Thread.Sleep(100))
            ini = File.ReadAllText(app + "/worldgate/worldgate.ini");
        p.Kill();

        // The comment line survives, automigrate is rewritten as True, and the missing keys are
        // appended in the order donotnag, override-management, override-automatic.
        Assert.Equal("; mine\n[settings]\nautomigrate=True\ndonotnag=True\noverride-management=True\noverride-automatic=False\n", ini);
    }

    [Fact]
    public void StartShowsWorldgateJpgBehindTheWindow()
    {
        string dir = Application.StartupPath + "/worldgate";   // the start reads it beside the running exe, here the test host
        Directory.CreateDirectory(dir);
        try
        {
            using (Bitmap b = new Bitmap(40, 30)) b.Save(dir + "/worldgate.jpg", ImageFormat.Jpeg);
            // Any box shown during loading gets answered, and said() stays null only if none
            // appeared.
            Func<string> said = H.Answer("OK");
            wg_client w = new wg_client();
            w.Show();
            Assert.Null(said());
            // The 40×30 image is used at its own size, and the selection panel holds the very same
            // Image object.
            Assert.Equal(new Size(40, 30), w.BackgroundImage.Size);
            Assert.Same(w.BackgroundImage, H.Get<Panel>(w, "pnl_selectpw").BackgroundImage);
            w.Close();
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void DeleteRemovesTheProfileAndItsOverrideBackup()
    {
        new pw().Save(wg + "/other.pw");
        Directory.CreateDirectory(wg + "/override/test");
        H.Call(c, "wg_populate_pw_list");
        ComboBox list = H.Get<ComboBox>(c, "lb_pwlist");
        // Sorted because the listing order is not relied on.
        Assert.Equal(new[] { "other", "test" }, list.Items.Cast<string>().OrderBy(x => x));

        list.SelectedItem = "test";
        H.Click(c, "btn_pwremove_Click");

        Assert.Equal(new[] { "other" }, list.Items.Cast<string>());
        Assert.False(File.Exists(wg + "/test.pw"));
        Assert.False(Directory.Exists(wg + "/override/test"));
    }

    [Fact]
    public void AboutShowsTheVersion()
    {
        string shown = null;
        // The about box is read and closed from the timer, because the click does not return until
        // it closes.
        H.When("about", f => { shown = string.Join(" ", f.Controls.Cast<Control>().Select(x => x.Text)); f.Close(); });
        H.Click(c, "btn_about_Click");
        // Only the first three parts of the assembly version are expected.
        Assert.Contains("version " + typeof(wg_client).Assembly.GetName().Version.ToString(3), shown);
    }

    [Fact]
    public void CheckboxesAreSavedToTheIni()
    {
        // Setting Checked fires the box's handler, which writes the ini at once. The window is 149
        // high with override management on and 99 with it off.
        H.Get<CheckBox>(c, "cb_override_management").Checked = true;
        Assert.Equal("True", Ini("override-management"));
        Assert.Equal(149, c.Height);

        H.Get<CheckBox>(c, "cb_override_automation").Checked = true;
        Assert.Equal("True", Ini("override-automatic"));

        H.Get<CheckBox>(c, "cb_override_management").Checked = false;
        Assert.Equal("False", Ini("override-management"));
        Assert.Equal(99, c.Height);
    }

    [Fact]
    public void BackupCopiesTheUserOverride()
    {
        File.WriteAllText(game + "/user/override/a.txt", "A");
        // The destination is typed as combo box text, not picked from its items.
        Backups().Text = "saved";
        H.Answer("OK");
        H.Click(c, "bn_override_store_Click");
        Assert.Equal("A", File.ReadAllText(wg + "/override/saved/a.txt"));
        Assert.Contains("saved", Backups().Items.Cast<string>());
    }

    [Fact]
    public void BackupWithoutDestinationIsRefused()
    {
        Func<string> said = H.Answer("OK");
        H.Click(c, "bn_override_store_Click");
        Assert.Contains("select or enter your destination", said());
        // A refused backup creates no override folder at all.
        Assert.False(Directory.Exists(wg + "/override"));
    }

    [Fact]
    public void FetchReplacesTheUserOverrideWithTheBackup()
    {
        File.WriteAllText(game + "/user/override/old.txt", "old");
        H.Write(wg + "/override/test/sub/b.txt", "B", DateTime.Now);
        // Loads the backup list, where the backup test shares the name of the selected profile.
        H.Call(c, "update_override_list");
        H.Answer("OK");
        H.Click(c, "bn_override_fetch_Click");
        // Only sub remains: old.txt was removed rather than merged with the backup.
        Assert.Equal(new[] { "sub" }, Directory.GetFileSystemEntries(game + "/user/override").Select(Path.GetFileName));
        Assert.Equal("B", File.ReadAllText(game + "/user/override/sub/b.txt"));
    }

    [Fact]
    public void EmptyClearsTheUserOverride()
    {
        H.Write(game + "/user/override/sub/a.txt", "A", DateTime.Now);
        H.Answer("OK");
        H.Click(c, "bn_override_clear_Click");
        Assert.Empty(Directory.GetFileSystemEntries(game + "/user/override"));

        // A second Empty on the cleared folder only reports that it is empty.
        Func<string> said = H.Answer("OK");
        H.Click(c, "bn_override_clear_Click");
        Assert.Contains("is already empty", said());
    }

    [Fact]
    public void RemoveDeletesTheBackup()
    {
        Directory.CreateDirectory(wg + "/override/test");
        H.Call(c, "update_override_list");
        H.Answer("OK");
        H.Click(c, "bn_override_delete_Click");
        Assert.False(Directory.Exists(wg + "/override/test"));
        // The backup list is refreshed after the delete.
        Assert.Empty(Backups().Items);
    }

    [Fact]
    public void IniFileKeepsOtherLinesAndFindsKeysInTheirSection()
    {
        string path = wg + "/x.ini";
        IniFile ini = new IniFile(path);
        // A missing file reads as an empty string.
        Assert.Equal("", ini.IniReadValue("a", "k"));

        File.WriteAllText(path, "[a]\nk = 1\n\n[b]\nk=2\n");
        // Section and key match regardless of case, and spaces around the equals sign are trimmed.
        Assert.Equal("1", ini.IniReadValue("A", "K"));
        Assert.Equal("", ini.IniReadValue("b", "missing"));

        // Every other line is kept. A new key goes after its section's last entry and before the
        // blank line. An existing key is rewritten in place without its spaces. An unknown section
        // is appended at the end with its key.
        ini.IniWriteValue("a", "new", "3");
        ini.IniWriteValue("b", "k", "4");
        ini.IniWriteValue("c", "k", "5");
        Assert.Equal("[a]\nk = 1\nnew=3\n\n[b]\nk=4\n[c]\nk=5\n", File.ReadAllText(path));
    }
}
