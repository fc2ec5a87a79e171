/*
 * Extracts a list of disc entries into an output folder on a background thread, while the caller
 * follows progress and can pause or cancel. The constructor stores the entries, the folder and the
 * expected total size, and wires up DoWork and ProgressChanged. RunWorkerAsync then takes each
 * entry through Prepare, repeated Extract calls and Close. Progress reports come back out as the
 * ExtractingName and Extracting events, and the worker checks a shared pause flag between chunks.
 */
using System.ComponentModel;
namespace XGDExtract.Core
{
    /// <summary>
    /// Clase que extrae archivos de un disco XGD
    /// </summary>
    public class Extract : BackgroundWorker
    {
        /// <summary>
        /// One extractor serves every entry: it is prepared again for each file, and its reader is
        /// closed once, after the loop.
        /// </summary>
        XGDLib.XGD.XGDExtract clsExtract;
        XGDLib.XGD.XGDEntry[] arrFiles;
        string strDirOut;
        /// <summary>
        /// Expected byte total supplied by the caller; currentPercent is divided by it.
        /// </summary>
        long lngTotalSize;
        long lngTotalBytesWritted;
        uint uintFilesExtracted;
        /// <summary>
        /// The worker thread reads this flag, and Pause flips it from the caller's thread.
        /// </summary>
        bool bPause;

        /// <summary>
        /// Evento que informa que el programa etsa trabajando sobre un archivo. 
        /// </summary>
        public event XGDExtract.Core.ExtractEventHandlerName ExtractingName;
        /// <summary>
        /// Evento que informa sobre la informacion de extraccion del fichero.
        /// </summary>
        public event XGDExtract.Core.ExtractEventHandler Extracting;

        void OnExtracting(ExtractEventArgs e)
        {
            if (Extracting != null) Extracting(this, e);
        }
        void OnExtractingName(string e)
        {
            if (ExtractingName != null) ExtractingName(this, e);
        }
        /// <summary>
        /// Pausa el proceso de escritura/extraccion
        /// </summary>
        public void Pause()
        {
            // This toggles the flag rather than setting it, so a second call resumes. While the
            // flag is set, the worker waits in 100 ms sleeps after each chunk.
            bPause = !bPause;
        }

        /// <summary>
        /// Clase que extrae archivos de un disco XGD
        /// </summary>
        /// <param name="volDesc">Volumen descriptor de disco</param>
        /// <param name="Files">Archivos seleccionados</param>
        /// <param name="dirOut">Directorio de salida</param>
        /// <param name="TotalSize">Tamaño total a extraer</param>
        public Extract(XGDLib.XGD.XGDVolumeDescriptor volDesc, XGDLib.XGD.XGDEntry[] Files, string dirOut, long TotalSize)
        {
            arrFiles = Files;
            strDirOut = dirOut;
            lngTotalSize = TotalSize;
            clsExtract = new XGDLib.XGD.XGDExtract(volDesc, XGDLib.XGD.XGDOutputType.Folder);

            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;

            // ProgressChanged is raised through the synchronization context captured when the
            // worker starts, so both public events reach handlers on that thread.
            DoWork += new DoWorkEventHandler(Extract_DoWork);
            ProgressChanged += new ProgressChangedEventHandler(Extract_ProgressChanged);

            bPause = false;
        }

        void Extract_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage is used as a message kind, not a percent: 0 carries the name of the
            // file being started, 1 carries an ExtractEventArgs with byte counters.
            switch (e.ProgressPercentage)
            {
                case 0: OnExtractingName((string)e.UserState); break;
                case 1: OnExtracting((ExtractEventArgs)e.UserState); break;
            }
        }

        void Extract_DoWork(object sender, DoWorkEventArgs e)
        {
            uintFilesExtracted = 0;
            lngTotalBytesWritted = 0;

            foreach (XGDLib.XGD.XGDEntry file in arrFiles)
            {
                // Output paths are built by appending a backslash to the chosen folder.
                clsExtract.Prepare(file, strDirOut + "\\");
                ReportProgress(0, file.Name);

                // Each true return means another chunk was written, and bufferCurrent holds its
                // size.
                while (clsExtract.Extract())
                {
                    // Cancellation is checked once per chunk; the pause wait after each report
                    // also ends as soon as a cancel is pending.
                    if (this.CancellationPending) break;
                    lngTotalBytesWritted += clsExtract.bufferCurrent;
                    // Example: with 50,000 bytes written of a 200,000 total, currentPercent is
                    // 5,000,000 / 200,000 = 25. Multiplying before dividing in long arithmetic
                    // keeps the integer division from dropping to zero.
                    ReportProgress(1, new ExtractEventArgs()
                    {
                        currentSizeExtracted = clsExtract.bufferCurrent,
                        totalFilesExtracted = uintFilesExtracted,
                        totalSizeExtracted = lngTotalBytesWritted,
                        currentPercent = (int)((lngTotalBytesWritted * 100) / lngTotalSize)
                    });
                    while (bPause && !this.CancellationPending) System.Threading.Thread.Sleep(100);
                }
                lngTotalBytesWritted += clsExtract.bufferCurrent;
                // The current file is closed even when cancelling, before the loop is left.
                clsExtract.Close();
                if (this.CancellationPending)
                {
                    // RunWorkerCompleted handlers can read this Result to tell a cancelled run
                    // apart; the cancelled file is not added to the extracted count.
                    e.Result = "Cancelling";
                    break;
                }
                uintFilesExtracted++;
            }
            // Runs after the loop, whether it finished or broke on cancel.
            clsExtract.CloseReader();
        }
    }
}
