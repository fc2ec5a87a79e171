/*
 * Builds the ordered list of disc entries to extract, and their total size, on a background
 * thread. The constructor reads two flags from the global settings, so Global.ReadConfigs has to
 * have run before it. DoWork scans the volume root, then descends recursively into every folder
 * with one shared scanner, filtering and renaming entries as it goes. Running counts are reported
 * per folder through Progress, and the sorted array reaches Finish when the work completes without
 * an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace XGDExtract.Core
{
    public class PrepareCopy : BackgroundWorker 
    {
        /// <summary>
        /// When false, any entry whose path or name contains $systemupdate, in any letter case, is
        /// left out.
        /// </summary>
        bool blnExtractSystemUpdate;
        /// <summary>
        /// When true, &amp;, + and = in entry names are replaced with underscores.
        /// </summary>
        bool blnChangeSpecialChars;
        XGDLib.XGD.XGDVolumeDescriptor clsVolDesc;

        List<XGDLib.XGD.XGDEntry> lstEntries;
        /// <summary>
        /// One scanner is shared by all recursion levels; each Scan call refills its entry lists.
        /// </summary>
        XGDLib.XGD.XGDScan clsXGDScan;
        long lngTotalSizeCounted;

        public event XGDExtract.Core.PrepareCopyEventHandlerProgress Progress;
        public event XGDExtract.Core.PrepareCopyEventHandlerFinish Finish;

        void OnProgress(PrepareEventArgs e)
        {
            if (Progress != null)
                Progress(this, e);
        }

        void OnFinish(XGDLib.XGD.XGDEntry[] ListFiles)
        {
            if (Finish != null)
                Finish(this, ListFiles);
        }


        public PrepareCopy(XGDLib.XGD.XGDVolumeDescriptor volDesc)
        {
            // Each setting counts as on only when it is exactly "1"; both keys must exist in the
            // Global section for the indexer to succeed.
            blnExtractSystemUpdate = Global.glvConfGlobal["$SystemUpdate"] == "1";
            blnChangeSpecialChars = Global.glvConfGlobal["SpecialChars"] == "1";
            clsVolDesc = volDesc;

            //configuracion por defecto
            this.WorkerReportsProgress = true;
            this.DoWork += new DoWorkEventHandler(PrepareCopy_DoWork);
            this.ProgressChanged += new ProgressChangedEventHandler(PrepareCopy_ProgressChanged);
            this.RunWorkerCompleted += new RunWorkerCompletedEventHandler(PrepareCopy_RunWorkerCompleted);
        }

        void PrepareCopy_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If DoWork threw, Finish is not raised, so subscribers receive no list.
            if (e.Error == null) OnFinish((XGDLib.XGD.XGDEntry[])e.Result);
        }
        void PrepareCopy_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnProgress((PrepareEventArgs)e.UserState);
        }
        void PrepareCopy_DoWork(object sender, DoWorkEventArgs e)
        {
            lngTotalSizeCounted = 0;
            lstEntries = new List<XGDLib.XGD.XGDEntry>();
            clsXGDScan = new XGDLib.XGD.XGDScan(clsVolDesc);
            // The root is scanned first, and its file and folder lists seed the recursion.
            clsXGDScan.Scan(false);
            Scan(clsXGDScan.ListFilesEntry, clsXGDScan.ListFoldersEntry);
            // Sorts ascending by disc sector.
            lstEntries.Sort(CompareXGDEntries);

            e.Result = lstEntries.ToArray();
        }

        void Scan(List<XGDLib.XGD.XGDEntry> Files, List<XGDLib.XGD.XGDEntry> Dirs)
        {
            
            foreach (XGDLib.XGD.XGDEntry entry in Files)
            {
                // Example: with the flag off, an entry whose Path contains \$SystemUpdate\ is
                // skipped, and its size is not counted.
                if (blnExtractSystemUpdate ||
                    (!entry.Path.ToLower().Contains("$systemupdate") && !entry.Name.ToLower().Contains("$systemupdate")))
                {
                    if (blnChangeSpecialChars)
                    {
                        XGDLib.XGD.XGDEntry _entry = entry;
                        // Example: "A&B+C=D.xex" becomes "A_B_C_D.xex".
                        _entry.Name = _entry.Name.Replace("&", "_");
                        _entry.Name = _entry.Name.Replace("+", "_");
                        _entry.Name = _entry.Name.Replace("=", "_");
                        lstEntries.Add(_entry);
                    }
                    else
                    {
                        lstEntries.Add(entry);
                    }
                    // The size comes from the entry as read; the renaming does not change it.
                    lngTotalSizeCounted += entry.Size;
                }
            }
            // Reported once per folder level, after its files, with running totals across all
            // levels so far.
            ReportProgress(0, new PrepareEventArgs() 
            { 
                totalFilesCounted = (uint)lstEntries.Count,
                totalSizeCounted = lngTotalSizeCounted
            });
            // Depth-first: each folder is scanned and handled fully before its next sibling.
            foreach (XGDLib.XGD.XGDEntry dir in Dirs)
            {
                clsXGDScan.Scan(dir, false);
                Scan(clsXGDScan.ListFilesEntry, clsXGDScan.ListFoldersEntry);
            }
        }

        /// <summary>
        /// Orders by sector only; equal sectors yield zero from either branch.
        /// </summary>
        int CompareXGDEntries(XGDLib.XGD.XGDEntry a, XGDLib.XGD.XGDEntry b)
        {
            int comparison = a.Sector.CompareTo(b.Sector);
            if (comparison != 0)
                return comparison;

            else
                return b.Sector.CompareTo(a.Sector);
        }
    }
}
