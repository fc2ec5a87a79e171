/*
 * Builds images from one tree with XisoImage and checks the whole path. It covers finding the
 * volume descriptor at each start offset, PrepareCopy's list, order and counts under both
 * settings, and Extract's cancel and read failure. It also runs the program itself under Mono to
 * check that it extracts, answers No and stops on errors.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using XGDExtract.Core;
using XGDLib.XGD;
using Xunit;

namespace XGDExtract.Tests
{
    public class XGDTests
    {
        /// <summary>
        /// Fixed seeds give equal bytes on every call, so a tree built again compares equal to the
        /// one written. default.xbe spans 733 sectors, empty.bin has no data, and one name holds
        /// &amp;, + and =.
        /// </summary>
        static Dictionary<string, object> GameTree()
        {
            return new Dictionary<string, object>
            {
                { "default.xbe", XisoImage.Bytes(1500000, 1) },
                { "a&b+c=d.txt", XisoImage.Bytes(10, 2) },
                { "empty.bin", new byte[0] },
                { "$SystemUpdate", new Dictionary<string, object> { { "update.xbe", XisoImage.Bytes(100, 3) } } },
                { "audio", new Dictionary<string, object>
                    {
                        { "intro.wav", XisoImage.Bytes(3000, 4) },
                        { "music", new Dictionary<string, object> { { "track.wma", XisoImage.Bytes(5000, 5) } } },
                    } },
                { "media", new Dictionary<string, object> { { "readme.txt", XisoImage.Bytes(6, 6) } } },
            };
        }

        /// <summary>
        /// Flattens the tree into relative paths with backslashes, the same form as an entry's Path
        /// plus Name, e.g. "audio\music\track.wma".
        /// </summary>
        static IEnumerable<KeyValuePair<string, byte[]>> Files(Dictionary<string, object> tree, string path)
        {
            foreach (var item in tree)
            {
                if (item.Value is byte[]) yield return new KeyValuePair<string, byte[]>(path + item.Key, (byte[])item.Value);
                else foreach (var file in Files((Dictionary<string, object>)item.Value, path + item.Key + "\\")) yield return file;
            }
        }

        [Fact]
        public void ProgramExtractsEveryFileOfTheImageAndExits()
        {
            // Both the image name and the output folder contain '=', so each argument value
            // carries a second '=' after the option's own.
            string dir = XisoImage.TempDir(), outDir = Path.Combine(dir, "out", "game=1");
            Dictionary<string, object> tree = GameTree();
            XisoImage.Write(Path.Combine(dir, "game=1.iso"), tree);

            Program.RunMono("XGDExtract.exe", "--iso-file=" + Path.Combine(dir, "game=1.iso") + " --out-dir=" + outDir + " --force");

            // The expectation leaves out $SystemUpdate files. Equal counts show that nothing else
            // was written, and each file must match byte for byte, with backslashes turned into
            // the platform separator.
            var expected = Files(tree, "").Where(f => !f.Key.StartsWith("$SystemUpdate")).ToList();
            Assert.Equal(expected.Count, Directory.GetFiles(outDir, "*", SearchOption.AllDirectories).Length);
            foreach (var file in expected)
                Assert.Equal(file.Value, File.ReadAllBytes(Path.Combine(outDir, file.Key.Replace('\\', Path.DirectorySeparatorChar))));
        }

        [Fact]
        public void ProgramAnsweredNoOrStoppedByAnErrorSaysSoAndExits()
        {
            string dir = XisoImage.TempDir(), iso = Path.Combine(dir, "game.iso"), damaged = Path.Combine(dir, "damaged.iso");
            XisoImage.Write(iso, GameTree());
            byte[] image = File.ReadAllBytes(iso);
            // Sector 33 holds the root table, and its entry at offset 0 is the tree's root node.
            // Bytes 2 and 3 are that node's right offset: 0xFFFF times 4 is 262140, far past the
            // 2048-byte table.
            image[33 * 2048 + 2] = image[33 * 2048 + 3] = 0xFF;
            File.WriteAllBytes(damaged, image);
            // The kept folder already has a default.xbe and gets no --force. The blocked folder
            // has a folder where default.xbe would be written.
            Directory.CreateDirectory(Path.Combine(dir, "kept"));
            File.WriteAllText(Path.Combine(dir, "kept", "default.xbe"), "old");
            Directory.CreateDirectory(Path.Combine(dir, "blocked", "default.xbe"));

            // The test program answers No to each question, so the old file must stay and be the
            // folder's only entry.
            Program.RunMono("XGDExtract.Tests.exe", "--iso-file=" + iso + " --out-dir=" + Path.Combine(dir, "kept"));
            Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "kept", "default.xbe")));
            Assert.Single(Directory.GetFileSystemEntries(Path.Combine(dir, "kept")));

            Program.RunMono("XGDExtract.Tests.exe", "--iso-file=" + damaged + " --out-dir=" + Path.Combine(dir, "new") + " --force");
            // GetFileSystemEntries throws on a missing folder, so the output folder must exist and
            // still be empty.
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(dir, "new")));

            // The only check here is RunMono's own, that the program exits by itself with 0.
            Program.RunMono("XGDExtract.Tests.exe", "--iso-file=" + iso + " --out-dir=" + Path.Combine(dir, "blocked") + " --force");
        }

        [Fact]
        public void VolumeDescriptorFindsPlainAndWholeDiscImagesOnly()
        {
            string dir = XisoImage.TempDir();
            XisoImage.Write(Path.Combine(dir, "plain.iso"), GameTree());
            // 0x2080000 is the last start tried. This image is far shorter than the two larger
            // starts, so the length check skips them, and its sector 32 read from offset 0 is all
            // zeros.
            XisoImage.Write(Path.Combine(dir, "xgd3.iso"), GameTree(), 0x2080000);
            // Forty sectors of random data are long enough to be read at start 0, but the data
            // lacks the markers.
            File.WriteAllBytes(Path.Combine(dir, "other.iso"), XisoImage.Bytes(40 * 2048, 7));

            Assert.True(new XGDVolumeDescriptor(Path.Combine(dir, "plain.iso"), XGDInputType.ISO).isXbox);
            Assert.False(new XGDVolumeDescriptor(Path.Combine(dir, "other.iso"), XGDInputType.ISO).isXbox);
            XGDVolumeDescriptor wholeDisc = new XGDVolumeDescriptor(Path.Combine(dir, "xgd3.iso"), XGDInputType.ISO);
            Assert.True(wholeDisc.isXbox);
            PrepareEventArgs last;
            // Finding a nested file with its path shows that the tables are read relative to the
            // partition start.
            Assert.Contains(XisoImage.RunPrepare(wholeDisc, "0", "0", out last), f => f.Path == "audio\\music\\" && f.Name == "track.wma");
        }

        [Fact]
        public void PrepareCopyListsEveryFileOnceSortedBySectorFollowingTheSettings()
        {
            string iso = Path.Combine(XisoImage.TempDir(), "game.iso");
            XisoImage.Write(iso, GameTree());
            XGDVolumeDescriptor volDesc = new XGDVolumeDescriptor(iso, XGDInputType.ISO);
            PrepareEventArgs last;
            XGDEntry[] files = XisoImage.RunPrepare(volDesc, "0", "0", out last);

            var expected = Files(GameTree(), "").Where(f => !f.Key.StartsWith("$SystemUpdate")).ToList();
            Assert.Equal(expected.Select(f => f.Key).OrderBy(k => k), files.Select(f => f.Path + f.Name).OrderBy(k => k));
            // OrderBy is stable, so this holds only when the list is already in non-decreasing
            // sector order. Ties are allowed because empty.bin shares its sector with the next
            // block.
            Assert.Equal(files.OrderBy(f => f.Sector).Select(f => f.Sector), files.Select(f => f.Sector));
            Assert.Equal((uint)expected.Count, last.totalFilesCounted);
            Assert.Equal(expected.Sum(f => (long)f.Value.Length), last.totalSizeCounted);

            // With "1" and "1", the $SystemUpdate file is listed and "a&b+c=d.txt" comes out as
            // "a_b_c_d.txt". All seven files are counted.
            var names = XisoImage.RunPrepare(volDesc, "1", "1", out last).Select(f => f.Path + f.Name).ToList();
            Assert.Contains("$SystemUpdate\\update.xbe", names);
            Assert.Contains("a_b_c_d.txt", names);
            Assert.Equal((uint)Files(GameTree(), "").Count(), last.totalFilesCounted);
        }

        [Fact]
        public void ExtractCancelledWhilePausedStopsBeforeTheLastFileAndFailsOnACutImage()
        {
            string dir = XisoImage.TempDir(), iso = Path.Combine(dir, "game.iso");
            XisoImage.Write(iso, GameTree());
            XGDVolumeDescriptor volDesc = new XGDVolumeDescriptor(iso, XGDInputType.ISO);
            PrepareEventArgs last;
            XGDEntry[] files = XisoImage.RunPrepare(volDesc, "0", "0", out last);

            Extract extract = new Extract(volDesc, files, Path.Combine(dir, "out"), last.totalSizeCounted);
            object result = null;
            System.Exception error = null;
            ManualResetEvent completed = new ManualResetEvent(false), paused = new ManualResetEvent(false);
            // Result is read only when there is no error, since reading it after a failure throws.
            extract.RunWorkerCompleted += (sender, e) => { error = e.Error; if (error == null) result = e.Result; completed.Set(); };
            // The first Extracting event sets paused, showing that a write has started.
            extract.Extracting += (sender, e) => paused.Set();
            extract.Pause();
            extract.RunWorkerAsync();
            Assert.True(paused.WaitOne(30000), "Extract did not write");
            // Cancelling after that first event must end the run before media\readme.txt, which is
            // laid out last and so sits at the highest sector.
            extract.CancelAsync();

            Assert.True(completed.WaitOne(30000), "Extract did not end");
            Assert.Equal("Cancelling", result);
            XGDEntry lastFile = files[files.Length - 1];
            Assert.False(File.Exists(Path.Combine(dir, "out", lastFile.Path.Replace('\\', Path.DirectorySeparatorChar) + lastFile.Name)));

            // Removing one sector cuts away the data of media\readme.txt, the block at the end of
            // the image.
            using (FileStream fs = new FileStream(iso, FileMode.Open)) fs.SetLength(fs.Length - 2048);
            // Resetting the event lets the wait below see the second run's end instead of the
            // first run's signal.
            completed.Reset();
            extract.Pause();
            extract.RunWorkerAsync();
            Assert.True(completed.WaitOne(30000), "Extract did not end");
            Assert.IsType<EndOfStreamException>(error);
        }
    }
}
