/*
 * Holds one world's client settings and, after a fetch, its file list. Save and Load keep the
 * settings as one flat BinaryWriter record in a fixed order (thirteen strings, two booleans, then
 * the port), so both methods must change together, and each returns false rather than throwing.
 * FromStream reads the server-side part: admin_ftpmode, split_after and the pwfile list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WorldGate
{
    // one entry of a pw's file list
    public class pwfile
    {
        public int pf_type;             // 0 folder, 1 file, 2 erf archive, 3 resource inside an erf, 10 versioned folder
        public string pf_path = "";
        public long pf_filelength;
        public long pf_lengthonserver;
        public DateTime pf_filedate;
        public string pf_filehash = "";  // upper-case hex md5 of the unpacked content
        public bool pf_download;
    }

    // a persistent world profile (<title>.pw) and, once fetched, the pw information from its server
    public class pw
    {
        public string title = "";
        public string label = "";
        public string basefolder_nwn = "";
        public string basefolder_user = "";
        public bool nwn1mode;
        public bool client_ftpmode = true;
        public string client_host = "";
        /// <summary>
        /// Port 21 is the standard FTP control port.
        /// </summary>
        public UInt16 client_port = 21;
        public string client_acc = "";
        public string client_pass = "";
        public string client_ftpfolder = "";
        public string nwn_client = "";
        public string nwn_client_params = "";
        public string xdat = ".dat";
        public string xpwi = ".pwi";
        public string xmsg = ".msg";

        // pw information
        public bool admin_ftpmode;
        public int split_after;
        public List<pwfile> files = new List<pwfile>();

        public bool Save(string path)
        {
            try
            {
                // FileMode.Create truncates an existing profile.
                using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
                {
                    foreach (string s in new string[] { title, label, basefolder_nwn, basefolder_user, client_host, client_acc, client_pass,
                                                        client_ftpfolder, nwn_client, nwn_client_params, xdat, xpwi, xmsg })
                        bw.Write(s);
                    bw.Write(nwn1mode);
                    bw.Write(client_ftpmode);
                    // Written as two bytes, which matches ReadUInt16 in Load.
                    bw.Write(client_port);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Load(string path)
        {
            try
            {
                using (BinaryReader br = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
                {
                    title = br.ReadString();
                    label = br.ReadString();
                    basefolder_nwn = br.ReadString();
                    basefolder_user = br.ReadString();
                    client_host = br.ReadString();
                    client_acc = br.ReadString();
                    client_pass = br.ReadString();
                    client_ftpfolder = br.ReadString();
                    nwn_client = br.ReadString();
                    nwn_client_params = br.ReadString();
                    xdat = br.ReadString();
                    xpwi = br.ReadString();
                    xmsg = br.ReadString();
                    nwn1mode = br.ReadBoolean();
                    client_ftpmode = br.ReadBoolean();
                    client_port = br.ReadUInt16();
                }
                return true;
            }
            catch
            {
                // Any error, such as a missing or short file, gives false. Fields read before the
                // error keep their new values.
                return false;
            }
        }

        // reads the unpacked pw information (<label><xpwi>)
        public void FromStream(Stream s)
        {
            // The reader is left undisposed, so s stays open for the caller.
            BinaryReader br = new BinaryReader(s);
            admin_ftpmode = br.ReadBoolean();
            split_after = br.ReadInt32();

            List<pwfile> list = new List<pwfile>();
            // The count is read once; zero or a negative count gives an empty list.
            for (int count = br.ReadInt32(); count > 0; count--)
            {
                pwfile f = new pwfile();
                f.pf_type = br.ReadInt32();
                f.pf_path = br.ReadString();
                f.pf_filelength = br.ReadInt64();
                f.pf_lengthonserver = br.ReadInt64();
                // FromFileTime turns the stored Windows file time into local time.
                f.pf_filedate = DateTime.FromFileTime(br.ReadInt64());
                f.pf_filehash = br.ReadString();
                list.Add(f);
            }
            // files is replaced only after the whole list is read, so a stream that ends early
            // keeps the old list. admin_ftpmode and split_after are already changed by then.
            files = list;
        }
    }
}
