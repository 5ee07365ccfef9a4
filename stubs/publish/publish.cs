// Stand-in for the server side's publishing tool (not part of this project): from a folder holding nwn2/, user/,
// an optional portraits/ and an optional message .rtf it writes what the client downloads over FTP or HTTP.
// usage: wg_publish SOURCE TARGET [--label L] [--pwi .pwi] [--dat .dat] [--msg .msg] [--split N]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using OEIShared.IO.ERF;

static class publish
{
    static string target, xdat = ".dat";
    static int split_after;
    static List<object[]> entries = new List<object[]>();   // type, path, length, length on server, date, hash

    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: wg_publish SOURCE TARGET [--label L] [--pwi .pwi] [--dat .dat] [--msg .msg] [--split N]");
            return 2;
        }
        string source = args[0], label = "pw", xpwi = ".pwi", xmsg = ".msg";
        target = args[1];
        for (int i = 2; i + 1 < args.Length; i += 2)
            switch (args[i])
            {
                case "--label": label = args[i + 1]; break;
                case "--pwi": xpwi = args[i + 1]; break;
                case "--dat": xdat = args[i + 1]; break;
                case "--msg": xmsg = args[i + 1]; break;
                case "--split": split_after = int.Parse(args[i + 1]); break;
            }
        Directory.CreateDirectory(target);

        foreach (string root in new string[] { "nwn2", "user" })
            if (Directory.Exists(Path.Combine(source, root)))
                walk(Path.Combine(source, root), root);

        MemoryStream pwi = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(pwi);
        bw.Write(false);            // admin_ftpmode
        bw.Write(split_after);
        bw.Write(entries.Count);
        foreach (object[] e in entries)
        {
            bw.Write((int)e[0]);
            bw.Write((string)e[1]);
            bw.Write((long)e[2]);
            bw.Write((long)e[3]);
            bw.Write(((DateTime)e[4]).ToFileTime());
            bw.Write((string)e[5]);
        }
        bw.Flush();
        gzip(pwi.ToArray(), Path.Combine(target, label + xpwi));

        string[] rtf = Directory.GetFiles(source, "*.rtf");
        if (rtf.Length > 0)
            using (BinaryWriter msg = new BinaryWriter(File.Create(Path.Combine(target, label + xmsg))))
                msg.Write(File.ReadAllText(rtf[0]));

        string portraits = Path.Combine(source, "portraits");
        if (Directory.Exists(portraits))
        {
            Directory.CreateDirectory(Path.Combine(target, "portraits"));
            using (BinaryWriter lst = new BinaryWriter(File.Create(Path.Combine(target, "portraits", "portraits.lst"))))
            {
                foreach (string f in Directory.GetFiles(portraits))
                {
                    string name = Path.GetFileName(f);
                    if (name == "portraits.lst") continue;
                    File.Copy(f, Path.Combine(target, "portraits", name), true);
                    lst.Write(name);
                    lst.Write(new FileInfo(f).Length);
                    lst.Write(seconds(File.GetLastWriteTime(f)).ToFileTime());
                }
                lst.Write("");
            }
        }

        Console.WriteLine(entries.Count + " entries published to " + target);
        return 0;
    }

    static void walk(string folder, string path)
    {
        foreach (string d in Directory.GetDirectories(folder))
        {
            string p = path + "\\" + Path.GetFileName(d);
            add(0, p, 0, 0, DateTime.Now, "");
            if (p.Contains("#")) add(10, p, 0, 0, DateTime.Now, "");
            walk(d, p);
        }

        foreach (string f in Directory.GetFiles(folder))
        {
            string p = path + "\\" + Path.GetFileName(f);
            DateTime date = seconds(File.GetLastWriteTime(f));
            string ext = Path.GetExtension(f).ToLower();

            if (ext != ".hak" && ext != ".mod" && ext != ".erf")
            {
                byte[] data = File.ReadAllBytes(f);
                add(1, p, data.Length, publish_data(data), date, md5(data));
                continue;
            }

            // the erf: its base (no resources) as type 2, each resource as type 3
            using (ERFFile erf = new ERFFile(f, true))
            {
                List<object[]> resources = new List<object[]>();
                foreach (ERFResource r in erf.Resources)
                {
                    byte[] data = r.Data;
                    resources.Add(new object[] { 3, p + "\\" + r.FullName, (long)data.Length, publish_data(data), date, md5(data) });
                }

                erf.Resources.Clear();
                MemoryStream ms = new MemoryStream();
                erf.Save(ms);
                byte[] erfbase = ms.ToArray();
                if (erf.FileHeader.Has16CharResrefs) erfbase[7] = (byte)'0';

                add(2, p, erfbase.Length, publish_data(erfbase), date, md5(erfbase));
                entries.AddRange(resources);
            }
        }
    }

    static void add(int type, string path, long length, long lengthonserver, DateTime date, string hash)
    {
        entries.Add(new object[] { type, path, length, lengthonserver, date, hash });
    }

    // writes the data file <MD5><xdat> (in a folder of its first two characters with split_after > 0), returns its length
    static long publish_data(byte[] data)
    {
        string hash = md5(data);
        string file = Path.Combine(target, hash + xdat);
        if (split_after > 0)
        {
            Directory.CreateDirectory(Path.Combine(target, hash.Substring(0, 2)));
            file = Path.Combine(target, hash.Substring(0, 2), hash.Substring(2) + xdat);
        }
        gzip(data, file);
        return new FileInfo(file).Length;
    }

    static void gzip(byte[] data, string file)
    {
        using (GZipStream gz = new GZipStream(File.Create(file), CompressionMode.Compress))
            gz.Write(data, 0, data.Length);
    }

    static string md5(byte[] data)
    {
        return BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "");
    }

    // mono keeps a file's time only to the microsecond, and the client compares dates exactly
    static DateTime seconds(DateTime t)
    {
        return new DateTime(t.Ticks - t.Ticks % TimeSpan.TicksPerSecond, t.Kind);
    }
}
