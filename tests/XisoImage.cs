/*
 * Lays a tree out as an XDVDFS image. Sectors are handed out upward from 33, with a folder's table
 * before its contents, children in sorted name order and folders depth first. Each block is kept
 * as a sector and its bytes, then written at the partition start plus sector times 2048, after the
 * descriptor at sector 32. RunPrepare runs PrepareCopy with given [Global] settings and waits for
 * its list. Tests run one at a time because RunPrepare replaces the static Global.glvConfGlobal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using XGDExtract.Core;
using XGDLib.XGD;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XGDExtract.Tests
{
    /// <summary>
    /// Builds small XDVDFS images for the tests: a tree is a dictionary whose values are
    /// byte[] (a file) or another dictionary (a folder).
    /// </summary>
    static class XisoImage
    {
        const int S = 2048;
        /// <summary>
        /// XGDVolumeDescriptor looks for this text at offsets 0 and 0x7EC of sector 32.
        /// </summary>
        const string MEDIA = "MICROSOFT*XBOX*MEDIA";

        public static string TempDir()
        {
            // A new Guid-named folder per call keeps the tests apart, and nothing deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "xgd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static byte[] Bytes(int count, int seed)
        {
            byte[] data = new byte[count];
            new Random(seed).NextBytes(data);
            return data;
        }

        /// <summary>Writes the tree as an image whose game partition starts at partition (0: a plain XISO).</summary>
        public static void Write(string path, Dictionary<string, object> tree, long partition = 0)
        {
            var blocks = new List<KeyValuePair<uint, byte[]>>();
            // Sector 32 holds the descriptor, so data starts at 33 and sectors 0 to 31 stay zero.
            uint next = 33, rootSector, rootSize;
            Table(tree, blocks, ref next, out rootSector, out rootSize);
            byte[] descriptor = new byte[S];
            Encoding.ASCII.GetBytes(MEDIA).CopyTo(descriptor, 0);
            BitConverter.GetBytes(rootSector).CopyTo(descriptor, 0x14);
            BitConverter.GetBytes(rootSize).CopyTo(descriptor, 0x18);
            Encoding.ASCII.GetBytes(MEDIA).CopyTo(descriptor, 0x7EC);
            blocks.Add(new KeyValuePair<uint, byte[]>(32, descriptor));
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                // Setting the length first covers every reserved sector, including the unwritten
                // tail of the last block, and leaves zeros before the partition.
                fs.SetLength(partition + (long)next * S);
                foreach (var block in blocks)
                {
                    fs.Position = partition + (long)block.Key * S;
                    fs.Write(block.Value, 0, block.Value.Length);
                }
            }
        }

        static void Table(Dictionary<string, object> dir, List<KeyValuePair<uint, byte[]>> blocks, ref uint next, out uint sector, out uint size)
        {
            // The binary tree keeps names in upper-case ordinal order, with smaller names on the
            // left, e.g. "$SystemUpdate" before "a&b+c=d.txt" before "audio".
            List<string> names = dir.Keys.OrderBy(n => n.ToUpperInvariant(), StringComparer.Ordinal).ToList();
            // Each entry is 14 header bytes plus the name, rounded up to 4. "audio" takes 20, and
            // the root's six entries take 148.
            int used = names.Sum(n => (14 + n.Length + 3) & ~3);
            // 148 rounds up to one 2048-byte sector. An empty folder gets size 0 and sector 0.
            size = names.Count == 0 ? 0 : (uint)((used + S - 1) / S * S);
            sector = size == 0 ? 0 : next;
            next += size / S;
            var entries = new List<byte[]>();
            foreach (string name in names)
            {
                uint childSector, childSize;
                byte[] data = dir[name] as byte[];
                if (data != null)
                {
                    childSector = next;
                    childSize = (uint)data.Length;
                    // 1500000 bytes reserve 733 sectors. An empty file reserves none and shares
                    // its sector with the next block.
                    next += (childSize + S - 1) / S;
                    blocks.Add(new KeyValuePair<uint, byte[]>(childSector, data));
                }
                else
                {
                    Table((Dictionary<string, object>)dir[name], blocks, ref next, out childSector, out childSize);
                }
                // The 0xFF fill stands in the child offsets until Node writes them, and also pads
                // the bytes after the name.
                byte[] entry = Enumerable.Repeat((byte)0xFF, (14 + name.Length + 3) & ~3).ToArray();
                BitConverter.GetBytes(childSector).CopyTo(entry, 4);
                BitConverter.GetBytes(childSize).CopyTo(entry, 8);
                // 0x10 marks a folder; it is the bit XGDScan tests.
                entry[12] = (byte)(data == null ? 0x10 : 0x20);
                entry[13] = (byte)name.Length;
                Encoding.ASCII.GetBytes(name).CopyTo(entry, 14);
                entries.Add(entry);
            }
            if (size == 0) return;
            // Bytes after the last entry stay 0xFF.
            byte[] table = Enumerable.Repeat((byte)0xFF, (int)size).ToArray();
            int offset = 0;
            Node(entries, 0, entries.Count - 1, table, ref offset);
            blocks.Add(new KeyValuePair<uint, byte[]>(sector, table));
        }

        /// <summary>Lays entries[lo..hi] out as a balanced binary tree; returns the subtree's offset, 0 for none.</summary>
        static int Node(List<byte[]> entries, int lo, int hi, byte[] table, ref int offset)
        {
            // Offset 0 can mean no child because only the table's root is placed there.
            if (lo > hi) return 0;
            // Entries are laid parent first, then the left subtree, then the right. Every entry
            // length is a multiple of 4, so offsets divide by 4 exactly and XGDScan multiplies
            // them back.
            int mid = (lo + hi) / 2, at = offset;
            entries[mid].CopyTo(table, at);
            offset += entries[mid].Length;
            // Child offsets are known only after their subtrees are placed. For the root's six
            // entries: audio sits at 0, $SystemUpdate at 20 with a&b+c=d.txt at 48 to its right,
            // then empty.bin at 76, so audio's right offset is 19.
            BitConverter.GetBytes((ushort)(Node(entries, lo, mid - 1, table, ref offset) / 4)).CopyTo(table, at);
            BitConverter.GetBytes((ushort)(Node(entries, mid + 1, hi, table, ref offset) / 4)).CopyTo(table, at + 2);
            return at;
        }

        /// <summary>Runs PrepareCopy with these [Global] settings, its events in order on its own thread.</summary>
        public static XGDEntry[] RunPrepare(XGDVolumeDescriptor volDesc, string systemUpdate, string specialChars, out PrepareEventArgs lastProgress)
        {
            Global.glvConfGlobal = new Dictionary<string, string> { { "$SystemUpdate", systemUpdate }, { "SpecialChars", specialChars } };
            PrepareCopy prepare = new PrepareCopy(volDesc);
            PrepareEventArgs last = null;
            XGDEntry[] files = null;
            ManualResetEvent finished = new ManualResetEvent(false);
            // Each Progress replaces the last, so after Finish the variable holds the final
            // counts.
            prepare.Progress += (sender, e) => last = e;
            prepare.Finish += (sender, list) => { files = list; finished.Set(); };
            SynchronizationContext old = SynchronizationContext.Current;
            // InlineContext is current only while RunWorkerAsync starts. A context captured there
            // runs posted callbacks at once, without the message loop these tests lack, and the
            // caller's context is restored right after.
            SynchronizationContext.SetSynchronizationContext(new InlineContext());
            prepare.RunWorkerAsync();
            SynchronizationContext.SetSynchronizationContext(old);
            Assert.True(finished.WaitOne(30000), "PrepareCopy did not finish");
            lastProgress = last;
            return files;
        }

        class InlineContext : SynchronizationContext
        {
            /// <summary>
            /// Runs the callback at once, on the thread that posts it.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { d(state); }
        }
    }
}
