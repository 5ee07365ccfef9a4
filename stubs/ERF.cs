// Stand-in for the game toolset's ERF library (not served by a registry): reads and writes ERF V1.0
// (16-character resrefs, 24-byte keys) and V1.1 (32-character resrefs, 40-byte keys) archives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace OEIShared.IO.ERF
{
    public class ERFHeader
    {
        public bool Has16CharResrefs;    // the file was read as V1.0
        public uint FileCount;
        public uint OffsetToKeyList;
        internal string FileType = "ERF ";
        internal uint LanguageCount;
        internal uint LocalizedStringSize;
        internal uint OffsetToLocalizedString;
        internal uint OffsetToResourceList;
        internal uint BuildYear;
        internal uint BuildDay;
        internal uint DescriptionStrRef;
    }

    public class ERFResource
    {
        internal string ResRef = "";
        internal ushort ResType;
        internal Stream source;          // the archive it is read from, null for a new one
        internal long offset;
        internal long size;
        string disk;
        byte[] data;

        public string FullName { get { return ResRef + "." + ERFFile.Extension(ResType); } }

        public long ResourceSize { get { return size; } }

        public byte[] Data
        {
            get
            {
                if (data == null && disk != null)
                    data = File.ReadAllBytes(disk);
                else if (data == null && source != null)
                {
                    data = new byte[size];
                    source.Seek(offset, SeekOrigin.Begin);
                    for (int read = 0, n; read < size; read += n)
                        if ((n = source.Read(data, read, (int)size - read)) == 0) throw new EndOfStreamException();
                }
                return data ?? new byte[0];
            }
        }

        // frees the data; it is read again when needed
        public void FlushData()
        {
            if (disk != null || source != null) data = null;
        }

        // makes this a resource read from that file, named by the file's name
        public string DiskFilename
        {
            get { return disk; }
            set
            {
                disk = value;
                source = null;
                data = null;
                ResRef = Path.GetFileNameWithoutExtension(value);
                ResType = ERFFile.TypeOf(Path.GetExtension(value).TrimStart('.'));
                size = new FileInfo(value).Length;
            }
        }
    }

    public class ERFFile : IDisposable
    {
        const int header_size = 160;

        // the game's resource type numbers and their extensions
        static readonly string types = "1 bmp 2 mve 3 tga 4 wav 6 plt 7 ini 8 bmu 9 mpg 10 txt 2000 plh 2001 tex 2002 mdl 2003 thg 2005 fnt "
            + "2007 lua 2008 slt 2009 nss 2010 ncs 2011 mod 2012 are 2013 set 2014 ifo 2015 bic 2016 wok 2017 2da 2018 tlk 2022 txi "
            + "2023 git 2024 bti 2025 uti 2026 btc 2027 utc 2029 dlg 2030 itp 2031 btt 2032 utt 2033 dds 2034 bts 2035 uts 2036 ltr "
            + "2037 gff 2038 fac 2039 bte 2040 ute 2041 btd 2042 utd 2043 btp 2044 utp 2045 dft 2046 gic 2047 gui 2048 css 2049 ccs "
            + "2050 btm 2051 utm 2052 dwk 2053 pwk 2054 btg 2055 utg 2056 jrl 2057 sav 2058 utw 2059 4pc 2060 ssf 2061 hak 2062 nwm "
            + "2063 bik 2064 ndb 2065 ptm 2066 ptt 3000 osc 3001 usc 3002 trn 3003 utr 3004 uen 3005 ult 3006 sef 3007 pfx 3008 cam "
            + "3009 lfx 3010 bfx 3011 upe 3012 ros 3013 rst 3014 ifx 3015 pfb 3016 zip 3017 wmp 3018 bbx 3019 tfx 3020 wlk 3021 xml "
            + "3022 scc 3033 ptx 3034 ltx 3035 trx 4000 mdb 4001 mda 4002 spt 4003 gr2 4004 fxa 4005 fxe 4007 jpg 4008 pwc "
            + "9996 ids 9997 erf 9998 bif 9999 key";
        static readonly Dictionary<ushort, string> extensions = new Dictionary<ushort, string>();
        static readonly Dictionary<string, ushort> numbers = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase);

        static ERFFile()
        {
            string[] t = types.Split(' ');
            for (int i = 0; i < t.Length; i += 2)
            {
                extensions[ushort.Parse(t[i])] = t[i + 1];
                numbers[t[i + 1]] = ushort.Parse(t[i]);
            }
        }

        public static string Extension(ushort type)
        {
            string ext;
            return extensions.TryGetValue(type, out ext) ? ext : type.ToString();
        }

        public static ushort TypeOf(string extension)
        {
            ushort type;
            return numbers.TryGetValue(extension, out type) ? type : ushort.MaxValue;
        }

        public ERFHeader FileHeader = new ERFHeader();
        public List<ERFResource> Resources = new List<ERFResource>();
        byte[] strings = new byte[0];    // the localized string list, kept as read
        Stream file;

        // resource data is read from the open file when asked for, until Dispose
        public ERFFile(string path, bool readOnDemand)
        {
            file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            BinaryReader br = new BinaryReader(file);

            FileHeader.FileType = Encoding.ASCII.GetString(br.ReadBytes(4));
            string version = Encoding.ASCII.GetString(br.ReadBytes(4));
            if (version != "V1.0" && version != "V1.1")
                throw new InvalidDataException(path + " is no ERF V1.0 or V1.1 file");
            FileHeader.Has16CharResrefs = version == "V1.0";
            FileHeader.LanguageCount = br.ReadUInt32();
            FileHeader.LocalizedStringSize = br.ReadUInt32();
            FileHeader.FileCount = br.ReadUInt32();
            FileHeader.OffsetToLocalizedString = br.ReadUInt32();
            FileHeader.OffsetToKeyList = br.ReadUInt32();
            FileHeader.OffsetToResourceList = br.ReadUInt32();
            FileHeader.BuildYear = br.ReadUInt32();
            FileHeader.BuildDay = br.ReadUInt32();
            FileHeader.DescriptionStrRef = br.ReadUInt32();

            file.Seek(FileHeader.OffsetToLocalizedString, SeekOrigin.Begin);
            strings = br.ReadBytes((int)FileHeader.LocalizedStringSize);

            int resref = FileHeader.Has16CharResrefs ? 16 : 32;
            file.Seek(FileHeader.OffsetToKeyList, SeekOrigin.Begin);
            for (uint i = 0; i < FileHeader.FileCount; i++)
            {
                ERFResource r = new ERFResource();
                r.ResRef = Encoding.ASCII.GetString(br.ReadBytes(resref)).TrimEnd('\0');
                br.ReadUInt32();            // resource id
                r.ResType = br.ReadUInt16();
                br.ReadUInt16();            // unused
                r.source = file;
                Resources.Add(r);
            }

            file.Seek(FileHeader.OffsetToResourceList, SeekOrigin.Begin);
            foreach (ERFResource r in Resources)
            {
                r.offset = br.ReadUInt32();
                r.size = br.ReadUInt32();
            }
        }

        // writes the archive as V1.1 (40-byte keys); FileHeader then describes the written file
        public void Save(Stream s)
        {
            uint count = (uint)Resources.Count;
            FileHeader.FileCount = count;
            FileHeader.LocalizedStringSize = (uint)strings.Length;
            FileHeader.OffsetToLocalizedString = header_size;
            FileHeader.OffsetToKeyList = header_size + (uint)strings.Length;
            FileHeader.OffsetToResourceList = FileHeader.OffsetToKeyList + 40 * count;
            FileHeader.BuildYear = (uint)(DateTime.Now.Year - 1900);
            FileHeader.BuildDay = (uint)(DateTime.Now.DayOfYear - 1);

            BinaryWriter bw = new BinaryWriter(s);
            bw.Write(Encoding.ASCII.GetBytes(FileHeader.FileType.PadRight(4).Substring(0, 4) + "V1.1"));
            foreach (uint v in new uint[] { FileHeader.LanguageCount, FileHeader.LocalizedStringSize, FileHeader.FileCount,
                                            FileHeader.OffsetToLocalizedString, FileHeader.OffsetToKeyList, FileHeader.OffsetToResourceList,
                                            FileHeader.BuildYear, FileHeader.BuildDay, FileHeader.DescriptionStrRef })
                bw.Write(v);
            bw.Write(new byte[116]);
            bw.Write(strings);

            for (int i = 0; i < Resources.Count; i++)
            {
                byte[] name = new byte[32];
                Encoding.ASCII.GetBytes(Resources[i].ResRef, 0, Math.Min(32, Resources[i].ResRef.Length), name, 0);
                bw.Write(name);
                bw.Write((uint)i);
                bw.Write(Resources[i].ResType);
                bw.Write((ushort)0);
            }

            long offset = FileHeader.OffsetToResourceList + 8 * count;
            foreach (ERFResource r in Resources)
            {
                bw.Write((uint)offset);
                bw.Write((uint)r.ResourceSize);
                offset += r.ResourceSize;
            }

            foreach (ERFResource r in Resources)
            {
                bw.Write(r.Data);
                r.FlushData();
            }
            bw.Flush();
        }

        public void Dispose()
        {
            if (file != null) file.Close();
            file = null;
        }
    }
}
