/*
 * Shared scaffolding for the WorldGate tests. The static H class drives the program's windows by
 * reflection on private members, and it answers modal boxes from a Windows Forms timer. It also
 * builds sample content, plain files and erf archives, that wg_publish.exe turns into a server
 * folder. Servers starts a local FTP server (pyftpdlib) and an HTTP server (http.server) over one
 * temporary root. xunit creates one Servers instance for the "servers" collection and disposes it
 * after the last test. The assembly attribute runs tests one at a time, because the timers search
 * every open form of the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WorldGate;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// reaches the windows' private members, answers their dialogs and builds sample pw data
static class H
{
    /// <summary>
    /// Lets Call, Get and Set reach private and static members as well as public ones.
    /// </summary>
    const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static object Call(object o, string name, params object[] args)
    {
        // Unwraps the reflection wrapper, so a test sees and can assert on the exception the
        // called method itself threw.
        try { return o.GetType().GetMethod(name, all).Invoke(o, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    public static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, all).GetValue(o); }
    public static void Set(object o, string name, object v) { o.GetType().GetField(name, all).SetValue(o, v); }
    public static void Text(object o, string name, string v) { Get<Control>(o, name).Text = v; }
    /// <summary>
    /// Handlers are called directly with a null sender and empty arguments, whether or not the
    /// control is shown or enabled.
    /// </summary>
    public static void Click(object o, string name) { Call(o, name, null, EventArgs.Empty); }

    public static string Temp()
    {
        // Each call makes a new folder named with ten hex digits of a fresh GUID, so tests don't
        // share files.
        string dir = Path.Combine(Path.GetTempPath(), "wgtest" + Guid.NewGuid().ToString("N").Substring(0, 10));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // once a window whose type name holds `type` is open: act on it
    public static Timer When(string type, Action<Form> act)
    {
        // A Windows Forms timer ticks on the UI thread even while a modal dialog runs its own
        // message loop. So the action reaches that dialog while the call that opened it is still
        // blocked.
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += delegate
        {
            // Only visible forms count. The timer stops before the action runs, so the action runs
            // once even if it pumps messages itself.
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name.Contains(type) && x.Visible);
            if (f == null) return;
            t.Stop();
            act(f);
        };
        t.Start();
        // Returned so that a caller can stop a watcher whose window never appeared.
        return t;
    }

    // answers the next message box with that button and returns what it said
    public static Func<string> Answer(string button)
    {
        // Stays null when no box has appeared by the time the returned function is called.
        string said = null;
        Timer t = When("MessageBox", f =>
        {
            said = (string)f.GetType().GetField("msgbox_text", all).GetValue(f);
            Press(f, button);
        });
        // Stops the watcher so an unanswered wait can't catch a box from a later step, then gives
        // the box's text, or null if none was shown.
        return () => { t.Stop(); return said; };
    }

    /// <summary>
    /// Searches the whole control tree, since buttons may sit inside panels; First throws when no
    /// button has exactly that text.
    /// </summary>
    public static void Press(Form f, string button) { All(f).OfType<Button>().First(x => x.Text == button).PerformClick(); }

    static Control[] All(Control c) { return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray(); }

    // a main window working in a worldgate folder of its own
    public static wg_client Client(string wgpath)
    {
        // The window is built but not shown, and its folder and ini are pointed into wgpath before
        // any handler runs.
        wg_client c = new wg_client();
        Set(c, "wg_path", wgpath + "/");
        Set(c, "wg_ini", new IniFile(wgpath + "/worldgate.ini"));
        Set(c, "wg_parsing", false);
        return c;
    }

    public static void Run(string file, string args, int seconds)
    {
        Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false });
        // Fails the test when the process outlives the limit or exits with a code other than 0.
        Assert.True(p.WaitForExit(seconds * 1000), file + " " + args + " did not finish");
        Assert.Equal(0, p.ExitCode);
    }

    // a copy of the program, as a user installs it
    public static string Install()
    {
        string app = Temp();
        // Copies only the assemblies, WorldGate.exe and its config from the test output folder.
        // The worldgate subfolder is where the installed program's ini and profiles are placed by
        // the tests that start it.
        foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            if (f.EndsWith(".dll") || f.EndsWith("WorldGate.exe") || f.EndsWith("WorldGate.exe.config"))
                File.Copy(f, Path.Combine(app, Path.GetFileName(f)));
        Directory.CreateDirectory(app + "/worldgate");
        return app;
    }

    // an erf archive with resources (resref, type, data)
    public static void Erf(string path, bool v10, params Tuple<string, ushort, string>[] res)
    {
        // Keys start after the 160-byte header, and each key takes rl+8 bytes. The list follows
        // with 8 bytes per resource, then the data. For two V1.1 resources: rl 32, list 160+40·2 =
        // 240, data 240+16 = 256.
        int rl = v10 ? 16 : 32, n = res.Length, keys = 160, list = keys + (rl + 8) * n, data = list + 8 * n;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        BinaryWriter w = new BinaryWriter(File.Create(path));
        w.Write(Encoding.ASCII.GetBytes(v10 ? "HAK V1.0" : "HAK V1.1"));
        // These nine ints follow the 8-byte signature, so the entry count lands at offset 16, the
        // key offset at 24 and the list offset at 28, where Resources reads them. The 116 zero
        // bytes then fill the header to 160.
        foreach (int v in new[] { 0, 0, n, 160, keys, list, 120, 0, -1 }) w.Write(v);
        w.Write(new byte[116]);
        for (int i = 0; i < n; i++)
        {
            byte[] name = new byte[rl];
            // CopyTo throws when a resref is longer than rl, so V1.0 names must fit in 16 bytes.
            Encoding.ASCII.GetBytes(res[i].Item1).CopyTo(name, 0);
            // Each key entry is the padded resref, the resource id i, the type, then two zero
            // bytes.
            w.Write(name); w.Write(i); w.Write(res[i].Item2); w.Write((short)0);
        }
        // Each list entry holds the running data offset and the length, for example 256 and 13 for
        // "void main(){}". The ASCII text of each resource then follows in the same order.
        foreach (var r in res) { w.Write(data); w.Write(r.Item3.Length); data += r.Item3.Length; }
        foreach (var r in res) w.Write(Encoding.ASCII.GetBytes(r.Item3));
        w.Close();
    }

    public static Tuple<string, ushort, string> R(string name, ushort type, string data) { return Tuple.Create(name, type, data); }

    public static void Write(string path, string text, DateTime date)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        File.SetLastWriteTime(path, date);
    }

    // the server side's source: install files, user files, two erfs (V1.1 and V1.0), a portrait and a message
    public static string Sample()
    {
        string s = Temp();
        // One fixed write time for every sample file.
        DateTime d = new DateTime(2020, 1, 1, 12, 0, 0);
        Write(s + "/nwn2/readme.txt", "hello world", d);
        Write(s + "/user/override/x.2da", "override file", d);
        Write(s + "/user/music#2/a.txt", "tune", d);
        Write(s + "/portraits/po_a_.tga", "PORTRAIT", d);
        Write(s + "/message.rtf", @"{\rtf1\ansi Hello players!\par}", d);
        Erf(s + "/nwn2/hak/test.hak", false, R("script_with_a_long_name", 2009, "void main(){}"), R("table", 2017, "2DA V2.0"));
        Erf(s + "/nwn2/hak/old.hak", true, R("oldscript", 2009, "void main(){int i;}"), R("creature", 2027, "UTC V3.2"));
        // Set again because Erf writes with the current time.
        File.SetLastWriteTime(s + "/nwn2/hak/test.hak", d);
        File.SetLastWriteTime(s + "/nwn2/hak/old.hak", d);
        return s;
    }

    public static void Publish(string sample, string target)
    {
        // Runs the publisher under mono with the sample and target folders. The label pw matches
        // Servers.Profile and the pw.pwi the sync tests read.
        Run("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wg_publish.exe") + " " + sample + " " + target + " --label pw --split 1", 60);
    }

    // resources of an erf: "resref.type=data"
    public static string[] Resources(string path)
    {
        byte[] b = File.ReadAllBytes(path);
        // b[7] is the last signature character, '0' for V1.0 with 16-byte resrefs. Offsets 16, 24
        // and 28 are the fields Erf wrote.
        int rl = b[7] == '0' ? 16 : 32, n = BitConverter.ToInt32(b, 16), keys = BitConverter.ToInt32(b, 24), list = BitConverter.ToInt32(b, 28);
        // For key i, this gives the resref without padding, the type found after the 4-byte id,
        // and the data at list entry i's offset and length, e.g. "table.2017=2DA V2.0".
        return Enumerable.Range(0, n).Select(i =>
            Encoding.ASCII.GetString(b, keys + i * (rl + 8), rl).TrimEnd('\0') + "." + BitConverter.ToUInt16(b, keys + i * (rl + 8) + rl + 4) + "="
            + Encoding.ASCII.GetString(b, BitConverter.ToInt32(b, list + 8 * i), BitConverter.ToInt32(b, list + 8 * i + 4))).ToArray();
    }
}

// the FTP and HTTP servers that the tests talk to, on this machine
public class Servers : IDisposable
{
    public readonly string Root = H.Temp();
    /// <summary>
    /// Ports are chosen once per instance, so every test in the collection uses the same two.
    /// </summary>
    public readonly int Ftp = Free(), Http = Free();
    readonly Process ftp, http;

    public Servers()
    {
        // Both servers serve Root on loopback. FTP requires the account and password that Profile
        // fills in.
        ftp = Start("-m pyftpdlib -i 127.0.0.1 -p " + Ftp + " -u player -P secret -d " + Root, Ftp);
        http = Start("-m http.server " + Http + " --bind 127.0.0.1 --directory " + Root, Http);
    }

    static int Free()
    {
        // Binding to port 0 lets the system choose an unused port, which is read back before the
        // listener is released.
        TcpListener l = new TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static Process Start(string args, int port)
    {
        // Both outputs are redirected and drained asynchronously, so a full pipe doesn't stall the
        // server.
        Process p = Process.Start(new ProcessStartInfo("/usr/bin/python3", args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        p.ErrorDataReceived += delegate { };
        p.BeginErrorReadLine();
        p.BeginOutputReadLine();
        // Polls for a connection up to 100 times at 100 ms, about ten seconds, before giving up.
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return p; }
            catch (SocketException) { System.Threading.Thread.Sleep(100); }
        }
        throw new Exception("server did not start: " + args);
    }

    // a profile for a folder on these servers
    public pw Profile(string folder, bool ftpmode, string game)
    {
        pw p = new pw();
        p.title = "test";
        p.label = "pw";
        p.basefolder_nwn = game + "/nwn2";
        p.basefolder_user = game + "/user";
        p.client_ftpmode = ftpmode;
        // In FTP mode the port goes in client_port. In HTTP mode it is part of the host. The
        // folder always goes in client_ftpfolder.
        p.client_host = ftpmode ? "127.0.0.1" : "127.0.0.1:" + Http;
        p.client_port = (ushort)Ftp;
        p.client_acc = "player";
        p.client_pass = "secret";
        p.client_ftpfolder = folder;
        return p;
    }

    public void Dispose()
    {
        // Kills both processes when xunit disposes the shared fixture.
        ftp.Kill();
        http.Kill();
    }
}

[CollectionDefinition("servers")]
public class ServersCollection : ICollectionFixture<Servers> { }
