/*
 * Runs full syncs of the client against a sample that wg_publish.exe publishes into a fresh folder
 * on the shared servers. Sync saves a profile named test for that folder, lists it, runs the
 * client's sync method and returns the status bar text. The log in the worldgate folder tells how
 * many files were found. Pwi and Data read and rewrite the published pw.pwi and data files
 * directly to present damaged or stray server content. Republish changes one sample file and
 * publishes again.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using WorldGate;
using Xunit;

// "check for new files" and autoupdate, from a published sample on the test servers
[Collection("servers")]
public class SyncTests
{
    readonly Servers s;
    /// <summary>
    /// Each test publishes its own sample into a fresh server folder.
    /// </summary>
    readonly string wg = H.Temp(), game = H.Temp(), sample = H.Sample(), folder = "pw" + Guid.NewGuid().ToString("N").Substring(0, 6);
    readonly wg_client c;

    public SyncTests(Servers s)
    {
        this.s = s;
        H.Publish(sample, s.Root + "/" + folder);
        c = H.Client(wg);
        // Lets the sync run without the update question. The migration tests clear it and answer
        // that box instead.
        H.Set(c, "wg_auto", true);
    }

    string Sync(bool ftpmode)
    {
        s.Profile(folder, ftpmode, game).Save(wg + "/test.pw");
        H.Call(c, "wg_populate_pw_list");
        // Runs the sync to the end. Its outcome is the status bar text, "done." or a count of
        // files not transferred.
        H.Call(c, "btn_pwsync_methode");
        return H.Get<ToolStripStatusLabel>(c, "ss_status_text").Text;
    }

    /// <summary>
    /// Single fails the test unless exactly one log exists. The checks search its whole text, so
    /// earlier syncs' lines are included.
    /// </summary>
    string Log() { return File.ReadAllText(Directory.GetFiles(wg, "worldgate_*.log").Single()); }

    // the published pw information, read and written as a server could change it
    pw Pwi()
    {
        MemoryStream ms = new MemoryStream();
        // pw.pwi is gzip-compressed and is inflated into memory before FromStream reads it.
        using (GZipStream gz = new GZipStream(File.OpenRead(s.Root + "/" + folder + "/pw.pwi"), CompressionMode.Decompress)) gz.CopyTo(ms);
        pw p = new pw();
        p.FromStream(new MemoryStream(ms.ToArray()));
        return p;
    }

    void Pwi(pw p)
    {
        using (BinaryWriter w = new BinaryWriter(new GZipStream(File.Create(s.Root + "/" + folder + "/pw.pwi"), CompressionMode.Compress)))
        {
            // The fields are written in this order, with the date as a Windows file time. The
            // client reads the edited file list from this layout.
            w.Write(p.admin_ftpmode); w.Write(p.split_after); w.Write(p.files.Count);
            foreach (pwfile f in p.files)
            { w.Write(f.pf_type); w.Write(f.pf_path); w.Write(f.pf_filelength); w.Write(f.pf_lengthonserver); w.Write(f.pf_filedate.ToFileTime()); w.Write(f.pf_filehash); }
        }
    }

    // the data file that holds the content of that hash
    string Data(string hash) { return s.Root + "/" + folder + "/" + hash.Substring(0, 2) + "/" + hash.Substring(2) + ".dat"; }

    void Republish(string file, string text)
    {
        H.Write(sample + file, text, DateTime.Now);
        H.Publish(sample, s.Root + "/" + folder);
    }

    [Fact]
    public void FtpSyncFetchesEverythingThenOnlyWhatChanged()
    {
        Assert.Equal("done.", Sync(true));
        Assert.Equal("hello world", File.ReadAllText(game + "/nwn2/readme.txt"));
        Assert.Equal("tune", File.ReadAllText(game + "/user/music#2/a.txt"));
        Assert.Equal(new[] { "script_with_a_long_name.2009=void main(){}", "table.2017=2DA V2.0" }, H.Resources(game + "/nwn2/hak/test.hak"));
        Assert.Equal(new[] { "oldscript.2009=void main(){int i;}", "creature.2027=UTC V3.2" }, H.Resources(game + "/nwn2/hak/old.hak"));
        Assert.Equal("HAK V1.0", File.ReadAllText(game + "/nwn2/hak/old.hak").Substring(0, 8));
        // The portrait lands under the user folder's ui/custom/images/icons, and the message
        // becomes pw.rtf in the worldgate folder.
        Assert.Equal("PORTRAIT", File.ReadAllText(game + "/user/ui/custom/images/icons/po_a_.tga"));
        Assert.Contains("Hello players!", File.ReadAllText(wg + "/pw.rtf"));
        Assert.Contains("found 9 files to download", Log());

        Republish("/nwn2/readme.txt", "hello again");
        // old.hak is rebuilt with one resource changed and is still V1.0.
        H.Erf(sample + "/nwn2/hak/old.hak", true, H.R("oldscript", 2009, "void main(){int j;}"), H.R("creature", 2027, "UTC V3.2"));
        H.Publish(sample, s.Root + "/" + folder);

        Assert.Equal("done.", Sync(true));
        Assert.Contains("found 3 files to download", Log());   // readme, old.hak and its changed resource
        Assert.Equal("hello again", File.ReadAllText(game + "/nwn2/readme.txt"));
        // In the patched archive the unchanged resource comes first and the changed one after it,
        // still V1.0.
        Assert.Equal(new[] { "creature.2027=UTC V3.2", "oldscript.2009=void main(){int j;}" }, H.Resources(game + "/nwn2/hak/old.hak"));
        Assert.Equal("HAK V1.0", File.ReadAllText(game + "/nwn2/hak/old.hak").Substring(0, 8));
    }

    [Fact]
    public void HttpSyncFetchesEverything()
    {
        Assert.Equal("done.", Sync(false));
        Assert.Equal("override file", File.ReadAllText(game + "/user/override/x.2da"));
        Assert.Equal(new[] { "oldscript.2009=void main(){int i;}", "creature.2027=UTC V3.2" }, H.Resources(game + "/nwn2/hak/old.hak"));
        Assert.Equal("PORTRAIT", File.ReadAllText(game + "/user/ui/custom/images/icons/po_a_.tga"));
        // A second sync with nothing changed finds 0 files.
        Assert.Equal("done.", Sync(false));
        Assert.Contains("found 0 files to download", Log());
    }

    [Fact]
    public void DamagedDataFileCountsAsNotTransferredAndKeepsTheOldFile()
    {
        Sync(false);
        Republish("/nwn2/readme.txt", "hello again");
        // The new readme's data file is located through the MD5 of its content.
        string hash = c.MD5(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("hello again")));
        File.WriteAllText(Data(hash), "not gzip at all");

        // Data that isn't gzip fails that file alone, and the old readme stays.
        Assert.Equal("1 files not transfered!", Sync(false));
        Assert.Equal("hello world", File.ReadAllText(game + "/nwn2/readme.txt"));

        using (GZipStream gz = new GZipStream(File.Create(Data(hash)), CompressionMode.Compress))
            gz.Write(System.Text.Encoding.ASCII.GetBytes("hello there"), 0, 11);   // same length, other MD5
        // Valid gzip with the wrong content is caught by its hash, and the old file is again kept.
        Assert.Equal("1 files not transfered!", Sync(false));
        Assert.Equal("hello world", File.ReadAllText(game + "/nwn2/readme.txt"));
    }

    [Fact]
    public void FailedErfBaseIsCountedRemovedAndFetchedNextTime()
    {
        // Damages the data file named by test.hak's own entry in pw.pwi.
        string data = Data(Pwi().files.Single(f => f.pf_path == "nwn2\\hak\\test.hak").pf_filehash);
        byte[] good = File.ReadAllBytes(data);
        File.WriteAllText(data, "not gzip at all");

        Assert.Equal("1 files not transfered!", Sync(false));
        // The failed erf is removed, not left behind, while other files still arrive.
        Assert.False(File.Exists(game + "/nwn2/hak/test.hak"));
        Assert.Equal("hello world", File.ReadAllText(game + "/nwn2/readme.txt"));

        File.WriteAllBytes(data, good);
        // With the data restored, the next sync fetches the missing erf.
        Assert.Equal("done.", Sync(false));
        Assert.Equal(new[] { "script_with_a_long_name.2009=void main(){}", "table.2017=2DA V2.0" }, H.Resources(game + "/nwn2/hak/test.hak"));
    }

    [Fact]
    public void ServerPathsStayInsideTheirFolders()
    {
        pw p = Pwi();
        pwfile readme = p.files.Single(f => f.pf_path == "nwn2\\readme.txt");
        // Adds four entries with readme's length, date and hash. Their paths leave their folder by
        // "..", by an absolute path, through an erf resource name and through a moved#2 folder.
        foreach (var e in new[] { Tuple.Create(1, "nwn2\\..\\up.txt"), Tuple.Create(1, game + "\\absolute.txt"), Tuple.Create(3, "nwn2\\hak\\test.hak\\../../../resource.txt"), Tuple.Create(10, "nwn2\\..\\moved#2") })
            p.files.Add(new pwfile { pf_type = e.Item1, pf_path = e.Item2, pf_filelength = readme.pf_filelength, pf_filedate = readme.pf_filedate, pf_filehash = readme.pf_filehash });
        Pwi(p);
        // An existing moved#1 folder at the game root must come through the sync untouched.
        Directory.CreateDirectory(game + "/moved#1");

        // The sync still ends as done. No added entry writes a file at the game root or adds a
        // folder there.
        Assert.Equal("done.", Sync(false));
        Assert.Equal("hello world", File.ReadAllText(game + "/nwn2/readme.txt"));
        Assert.Equal(new[] { "script_with_a_long_name.2009=void main(){}", "table.2017=2DA V2.0" }, H.Resources(game + "/nwn2/hak/test.hak"));
        Assert.Empty(Directory.GetFiles(game));
        Assert.Equal(new[] { "moved#1", "nwn2", "user" }, Directory.GetDirectories(game).Select(Path.GetFileName).OrderBy(x => x));
    }

    [Fact]
    public void VersionedErfIsMigratedWithAutomigrate()
    {
        // The server has set#2.hak; the user has only set#1.hak, with an older b.
        H.Erf(sample + "/nwn2/hak/set#2.hak", false, H.R("a", 2009, "A"), H.R("b", 2009, "B2"), H.R("c", 2009, "C"));
        H.Publish(sample, s.Root + "/" + folder);
        H.Erf(game + "/nwn2/hak/set#1.hak", false, H.R("a", 2009, "A"), H.R("b", 2009, "B1"));
        H.Set(c, "wg_auto", false);
        H.Set(c, "wg_automigrate", true);
        H.Answer("OK");   // "ready to update ... ?"

        Assert.Equal("done.", Sync(false));
        Assert.False(File.Exists(game + "/nwn2/hak/set#1.hak"));
        // After migration set#1 is gone, and set#2 holds the server's three resources.
        Assert.Equal(new[] { "a.2009=A", "b.2009=B2", "c.2009=C" }, H.Resources(game + "/nwn2/hak/set#2.hak"));
        Assert.Contains("migrating", Log());
    }

    [Fact]
    public void VersionedFolderIsMigratedWithAutomigrate()
    {
        H.Write(sample + "/nwn2/modules/world#2/module.ifo", "IFO", DateTime.Now);
        H.Publish(sample, s.Root + "/" + folder);
        // A user file in the old folder version.
        H.Write(game + "/nwn2/modules/world#1/notes.txt", "mine", DateTime.Now);
        H.Set(c, "wg_auto", false);
        H.Set(c, "wg_automigrate", true);
        H.Answer("OK");   // "ready to update ... ?"

        Assert.Equal("done.", Sync(false));
        Assert.False(Directory.Exists(game + "/nwn2/modules/world#1"));
        // The user file moved with the folder into world#2, beside the fetched module.ifo.
        Assert.Equal("mine", File.ReadAllText(game + "/nwn2/modules/world#2/notes.txt"));
        Assert.Equal("IFO", File.ReadAllText(game + "/nwn2/modules/world#2/module.ifo"));
    }

    [Fact]
    public void OverrideManagementPutsUserOverrideFilesIntoTheBackup()
    {
        // With override management on, the user override's files move into the backup named after
        // the profile.
        H.Set(c, "wg_override", true);
        Sync(false);
        Assert.Equal("override file", File.ReadAllText(wg + "/override/test/x.2da"));
        Assert.False(File.Exists(game + "/user/override/x.2da"));
    }

    [Fact]
    public void AutoFetchCopiesTheBackupIntoTheUserOverride()
    {
        H.Set(c, "wg_override", true);
        H.Set(c, "wg_override_auto", true);
        Sync(false);
        // With automatic fetch as well, the file is back in the user override after the sync.
        Assert.Equal("override file", File.ReadAllText(game + "/user/override/x.2da"));
    }

    [Fact]
    public void AutoupdateArgumentSyncsAndExits()
    {
        string app = H.Install();
        s.Profile(folder, false, game).Save(app + "/worldgate/test.pw");
        // The installed exe syncs profile test from its worldgate folder and must exit with code 0
        // within 120 seconds.
        H.Run("mono", app + "/WorldGate.exe autoupdate test", 120);
        Assert.Equal("hello world", File.ReadAllText(game + "/nwn2/readme.txt"));
        Assert.Equal(new[] { "script_with_a_long_name.2009=void main(){}", "table.2017=2DA V2.0" }, H.Resources(game + "/nwn2/hak/test.hak"));
    }
}
