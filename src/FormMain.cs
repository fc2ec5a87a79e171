/*
 * Drives a command-line extraction of an Xbox ISO image into a folder and shows its progress. When
 * the form is first shown it validates the --iso-file and --out-dir arguments. It then runs a
 * PrepareCopy background worker that counts files and bytes, and its Finish event starts an
 * Extract worker with the resulting entry list. Progress events update shared counters that two
 * timers read: one computes speed and remaining work every two seconds, the other blinks the pause
 * label. Errors, completion and cancellation all end in Application.Exit.
 */
namespace XGDExtract
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using Microsoft.WindowsAPICodePack.Taskbar;
    using XGDExtract.Core;
    using XGDLib.XGD;

    public class FormMain : KryptonForm
    {
        /// <summary>
        /// Raw command-line arguments, kept by the constructor and parsed only in FormMain_Shown.
        /// </summary>
        private string[] astrArgs;
        /// <summary>
        /// True while the UI is showing the paused state; BtnStartPause_Click flips it on each
        /// click.
        /// </summary>
        private bool bPause;
        private IContainer components = null;
        /// <summary>
        /// Set by --force; makes ValidArgDirOut reuse an existing output folder without asking.
        /// </summary>
        private bool blnForce;
        private KryptonButton BtnCancel;
        private KryptonButton BtnStartPause;
        private KryptonManager kryptonManager;
        private KryptonPanel kryptonPanel;
        private KryptonPanel kryptonPanel1;
        private KryptonPanel kryptonPanel2;
        private KryptonPanel kryptonPanel3;
        private KryptonPanel kryptonPanel4;
        private KryptonPanel kryptonPanel5;
        private KryptonPanel kryptonPanel6;
        private Label labelPause;
        private KryptonLabel LblTitle;
        private Label LblFrom;
        private Label LblFromRes;
        private Label LblName;
        private Label LblNameRes;
        private Label LblRemaining;
        private Label LblRemainingRes;
        private Label LblSpeed;
        private Label LblSpeedRes;
        private Label LblTo;
        private Label LblToRes;
        private ProgressBar progressBar1;
        private PrepareCopy clsPrepare;
        private Extract clsExtract;
        /// <summary>
        /// Counters copied from PrepareCopy progress; they are the totals that the remaining-work
        /// figures are subtracted from.
        /// </summary>
        private uint uintTotalFilesCounted;
        private long lngTotalSizeCounted;
        /// <summary>
        /// Bytes reported since the last timerSpeed tick; the tick reads it and resets it to zero.
        /// </summary>
        private long lngCurrentSizeExtracted;
        /// <summary>
        /// Cumulative bytes extracted, taken as reported by the latest Extracting event rather than
        /// summed here.
        /// </summary>
        private long lngTotalBytesReaded;
        private uint uintTotalFilesExtracted;
        private Timer timerPause;
        private Timer timerSpeed;
        private string strIsoIn;
        private string strDirOut;
        /// <summary>
        /// Set by ValidArgIsoIn and then passed to both PrepareCopy and Extract, so it must be
        /// valid before either is built.
        /// </summary>
        private XGDVolumeDescriptor clsVolDesc;
        /// <summary>
        /// Per-user folder under roaming AppData where window position is loaded from and saved to
        /// forms.ini.
        /// </summary>
        private string strUserApp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\XGD\";

        /// <summary>
        /// Keeps the form hidden and minimized so that nothing appears if argument validation fails
        /// in FormMain_Shown.
        /// </summary>
        public FormMain(string[] Args)
        {
            this.InitializeComponent();
            Global.ReadConfigs();
            Global.InitGUI(this);
            this.astrArgs = Args;

            this.Visible = false;
            this.WindowState = FormWindowState.Minimized;
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            bool blnIsoIn = false;
            bool blnDirOut = false;
            string strDirOutArg = "";
            string strReason = "Usage:";

            // Matching is a case-insensitive substring test, so arguments may come in any order.
            // If --iso-file appears more than once, the last one decides blnIsoIn.
            foreach (string strArg in this.astrArgs)
            {
                if (strArg.ToLower().Contains("--iso-file="))
                {
                    blnIsoIn = this.ValidArgIsoIn(strArg, out strReason);
                }
                if (strArg.ToLower().Contains("--out-dir="))
                {
                    strDirOutArg = strArg;
                }
                if (strArg.ToLower().Contains("--force"))
                {
                    this.blnForce = true;
                }
            }

            // With no --iso-file argument, strReason is still "Usage:". The output folder is
            // checked only after the loop, so --force is already known whatever its position.
            if (!blnIsoIn)
            {
                KryptonMessageBox.Show(strReason, "XGDExtract", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Application.Exit();
                return;
            }
            else
            {
                // An absent --out-dir leaves strDirOutArg empty, so the Split inside yields one
                // element and indexing [1] throws; the catch turns that into the reason text.
                blnDirOut = this.ValidArgDirOut(strDirOutArg, out strReason);
            }
            
            if (!blnDirOut)
            {
                KryptonMessageBox.Show(strReason, "XGDExtract", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Application.Exit();
                return;
            }

            this.WindowState = FormWindowState.Normal;

            user.forms.LoadPosition(strUserApp + @"forms.ini", this, true);
            this.Visible = true;

            // PrepareCopy is a background worker; only Progress and Finish carry data, and
            // RunWorkerCompleted is used just for errors.
            this.clsPrepare = new PrepareCopy(this.clsVolDesc);
            this.clsPrepare.Progress += new PrepareCopyEventHandlerProgress(this.clsPrepare_Progress);
            this.clsPrepare.Finish += new PrepareCopyEventHandlerFinish(this.clsPrepare_Finish);
            this.clsPrepare.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.clsPrepare_RunWorkerCompleted);

            this.LblToRes.Text = this.strDirOut;
            this.LblFromRes.Text = new FileInfo(this.strIsoIn).Name;

            this.clsPrepare.RunWorkerAsync();
            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Indeterminate);
            }
            // Hidden until Finish creates clsExtract, because its click handler calls
            // clsExtract.Pause.
            this.BtnStartPause.Visible = false;
        }

        private void clsPrepare_Finish(object sender, XGDEntry[] ListFiles)
        {
            // Switches from the marquee used while counting to a real percentage bar.
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal);
            }
            this.LblRemainingRes.Text = string.Format(Global.glvLang["LblRemainingWorking"], this.uintTotalFilesCounted.ToString(), user.tools.FormatSizeBinary(this.lngTotalSizeCounted, 2));
            // lngTotalSizeCounted holds the last value PrepareCopy reported, which serves as the
            // total for percentage and remaining size.
            this.clsExtract = new Extract(clsVolDesc, ListFiles, strDirOut, lngTotalSizeCounted);
            this.clsExtract.Extracting += new ExtractEventHandler(this.clsExtract_Extracting);
            this.clsExtract.ExtractingName += new ExtractEventHandlerName(this.clsExtract_ExtractingName);
            this.clsExtract.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.clsExtract_RunWorkerCompleted);
            this.clsExtract.RunWorkerAsync();

            this.timerSpeed.Start();
            this.BtnStartPause.Visible = true;
        }

        /// <summary>
        /// The success path is handled by the Finish event, so only a failure is acted on here.
        /// </summary>
        private void clsPrepare_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                KryptonMessageBox.Show(e.Error.Message, "XGDExtract", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Application.Exit();
            }
        }

        private void clsPrepare_Progress(object sender, PrepareEventArgs e)
        {
            this.uintTotalFilesCounted = e.totalFilesCounted;
            this.lngTotalSizeCounted = e.totalSizeCounted;

            this.LblTitle.Text = string.Format(Global.glvLang["LblTitleWorking"], e.totalFilesCounted.ToString(), user.tools.FormatSizeBinary(this.lngTotalSizeCounted, 2));
        }

        /// <summary>
        /// Reached after a normal finish, an error or a cancel request. A non-null Result shows
        /// Message01, and every path exits the application.
        /// </summary>
        private void clsExtract_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                KryptonMessageBox.Show(e.Error.Message, "XGDExtract", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (e.Result != null)
            {
                KryptonMessageBox.Show(Global.glvLang["Message01"], "XGDExtract", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            Application.Exit();
        }

        private void clsExtract_ExtractingName(object sender, string Name)
        {
            this.LblNameRes.Text = Name;
        }

        private void clsExtract_Extracting(object sender, ExtractEventArgs e)
        {
            this.progressBar1.Value = e.currentPercent;
            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetProgressValue(e.currentPercent, 100);
            }
            // Accumulates rather than assigns, because timerSpeed needs all bytes since its last
            // tick; for example, two events of 3 MiB give 6 MiB for that window.
            this.lngCurrentSizeExtracted = this.lngCurrentSizeExtracted + e.currentSizeExtracted;
            this.uintTotalFilesExtracted = e.totalFilesExtracted;
            this.lngTotalBytesReaded = e.totalSizeExtracted;
        }

        private bool ValidArgIsoIn(string arg, out string reason)
        {
            reason = "";
            try
            {
                // Splitting with a count of 2 keeps any later '=' in the path, so
                // "--iso-file=C:\a=b.iso" yields "C:\a=b.iso".
                string strFilePath = arg.Split(new char[] { '=' }, 2)[1];
                strFilePath = strFilePath.Replace("\n", "").Replace("\r", "");

                FileInfo FileIn = new FileInfo(strFilePath);

                // A missing file returns false with reason still empty.
                if (!FileIn.Exists)
                {
                    return false;
                }

                if (FileIn.Extension.ToLower() != ".iso")
                {
                    reason = Global.glvLang["Message02"];
                    return false;
                }

                // clsVolDesc is assigned before the Xbox check, so it stays set even when this
                // returns false.
                clsVolDesc = new XGDVolumeDescriptor(strFilePath, XGDInputType.ISO);
                if (!clsVolDesc.isXbox)
                {
                    reason = Global.glvLang["Message03"];
                    return false;
                }

                this.strIsoIn = strFilePath;

                return true;
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
        }

        private bool ValidArgDirOut(string arg, out string reason)
        {
            reason = "";
            try
            {
                string strDirPath = arg.Split(new char[] { '=' }, 2)[1];
                strDirPath = strDirPath.Replace("\n", "").Replace("\r", "");

                // A missing folder is created, and a failure to create it is ignored here.
                if (!Directory.Exists(strDirPath))
                {
                    try
                    {
                        Directory.CreateDirectory(strDirPath);
                    }
                    catch { }
                }
                else
                {
                    if (!this.blnForce)
                    {
                        // The Yes/No answer is stored in the form's DialogResult property and
                        // compared immediately; No aborts with Message01 as the reason.
                        DialogResult = KryptonMessageBox.Show(string.Format(Global.glvLang["Message04"], "\"" + new DirectoryInfo(strDirPath).Name + "\""), "XGDExtract", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (DialogResult == DialogResult.No)
                        {
                            reason = Global.glvLang["Message01"];
                            return false;
                        }
                    }
                }

                this.strDirOut = strDirPath;
                return true;
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Before extraction starts there is no worker to stop, so the app exits at once. Otherwise
        /// cancellation is requested and clsExtract_RunWorkerCompleted performs the exit.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            if (this.clsExtract == null)
            {
                Application.Exit();
                return;
            }
            this.clsExtract.CancelAsync();
        }

        private const int CS_DROPSHADOW = 0x00020000;

        /// <summary>
        /// Adds the CS_DROPSHADOW class style so Windows draws a shadow around the form.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The position is saved first so it persists even when clsExtract is still null
                // and the cancel call throws into the empty catch.
                user.forms.SavePosition(strUserApp + @"forms.ini", this);
                this.clsExtract.CancelAsync();
            }
            catch { }
        }

        /// <summary>
        /// Runs every 2000 ms, so speed is the window's bytes divided by 2; for example, 10 MiB
        /// gives 5 MiB/s. A zero window, such as while paused, leaves the labels unchanged.
        /// </summary>
        private void timerSpeed_Tick(object sender, EventArgs e)
        {
            long totalBytesReaded = this.lngCurrentSizeExtracted;
            this.lngCurrentSizeExtracted = 0;

            if (totalBytesReaded > 0)
            {
                this.LblSpeedRes.Text = user.tools.FormatSizeBinary(totalBytesReaded / 2, 2) + "/s";
                // Remaining files subtract extracted from counted as uint, and remaining size
                // subtracts the cumulative bytes from the prepared total.
                this.LblRemainingRes.Text = string.Format(Global.glvLang["LblRemainingWorking"], (this.uintTotalFilesCounted - this.uintTotalFilesExtracted).ToString(), user.tools.FormatSizeBinary(this.lngTotalSizeCounted - this.lngTotalBytesReaded, 2));
            }
        }

        private void BtnStartPause_Click(object sender, EventArgs e)
        {
            // Pause is called on every click, both when pausing and when resuming; bPause only
            // chooses which visuals to apply.
            this.clsExtract.Pause();

            if (!this.bPause)
            {
                this.BtnStartPause.Values.Image = Properties.Resources.copy_start;
                // PBM_SETSTATE sets the native progress bar's paused or normal state, which
                // WinForms' ProgressBar does not expose.
                SendMessage(this.progressBar1.Handle, PBM_SETSTATE, PBST_PAUSED, 0);

                if (TaskbarManager.IsPlatformSupported)
                {
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Paused);
                }

                this.bPause = true;

                this.labelPause.Visible = true;
                this.timerPause.Start();
            }
            else
            {
                this.BtnStartPause.Values.Image = Properties.Resources.copy_pause;
                SendMessage(this.progressBar1.Handle, PBM_SETSTATE, PBST_NORMAL, 0);

                if (TaskbarManager.IsPlatformSupported)
                {
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal);
                }

                this.bPause = false;

                this.labelPause.Visible = false;
                this.timerPause.Stop();
            }
        }

        /// <summary>
        /// Toggled every 1000 ms while paused to make the PAUSE label blink.
        /// </summary>
        private void timerPause_Tick(object sender, EventArgs e)
        {
            this.labelPause.Visible = !this.labelPause.Visible;
        }

        [
            DllImport(
                "user32.dll",
                EntryPoint = "SendMessage",
                CharSet = System.Runtime.InteropServices.CharSet.Unicode
            )
        ]
        private static extern uint SendMessage(
            System.IntPtr hWnd, uint Msg, uint wParam, uint lParam
        );

        private const int WM_USER = 0x400;
        /// <summary>
        /// PBM_SETSTATE is WM_USER + 16, i.e. 0x410.
        /// </summary>
        private const int PBM_SETSTATE = (WM_USER + 16);

        private const int PBST_NORMAL = 0x0001;
        private const int PBST_ERROR = 0x0002;
        private const int PBST_PAUSED = 0x0003;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: a top title panel with the pause button, label rows for name,
        /// from, to, remaining and speed, the progress bar starting in Marquee style, and the two
        /// timers whose 2000 ms and 1000 ms intervals the tick handlers rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
            this.kryptonManager = new KryptonManager(this.components);
            this.kryptonPanel1 = new KryptonPanel();
            this.BtnStartPause = new KryptonButton();
            this.LblTitle = new KryptonLabel();
            this.kryptonPanel = new KryptonPanel();
            this.kryptonPanel6 = new KryptonPanel();
            this.LblSpeedRes = new Label();
            this.LblSpeed = new Label();
            this.kryptonPanel4 = new KryptonPanel();
            this.LblNameRes = new Label();
            this.LblName = new Label();
            this.kryptonPanel5 = new KryptonPanel();
            this.LblFromRes = new Label();
            this.LblFrom = new Label();
            this.kryptonPanel3 = new KryptonPanel();
            this.LblToRes = new Label();
            this.LblTo = new Label();
            this.kryptonPanel2 = new KryptonPanel();
            this.LblRemainingRes = new Label();
            this.LblRemaining = new Label();
            this.BtnCancel = new KryptonButton();
            this.progressBar1 = new ProgressBar();
            this.timerSpeed = new Timer(this.components);
            this.timerPause = new Timer(this.components);
            this.labelPause = new Label();
            ((ISupportInitialize)this.kryptonPanel1).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)this.kryptonPanel).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((ISupportInitialize)this.kryptonPanel6).BeginInit();
            this.kryptonPanel6.SuspendLayout();
            ((ISupportInitialize)this.kryptonPanel4).BeginInit();
            this.kryptonPanel4.SuspendLayout();
            ((ISupportInitialize)this.kryptonPanel5).BeginInit();
            this.kryptonPanel5.SuspendLayout();
            ((ISupportInitialize)this.kryptonPanel3).BeginInit();
            this.kryptonPanel3.SuspendLayout();
            ((ISupportInitialize)this.kryptonPanel2).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.BtnStartPause);
            this.kryptonPanel1.Controls.Add(this.LblTitle);
            this.kryptonPanel1.Dock = DockStyle.Top;
            this.kryptonPanel1.Location = new Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.PaletteMode = PaletteMode.ProfessionalOffice2003;
            this.kryptonPanel1.PanelBackStyle = PaletteBackStyle.ButtonCalendarDay;
            this.kryptonPanel1.Size = new Size(400, 40);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // BtnStartPause
            // 
            this.BtnStartPause.ButtonStyle = ButtonStyle.LowProfile;
            this.BtnStartPause.Location = new Point(368, 11);
            this.BtnStartPause.Name = "BtnStartPause";
            this.BtnStartPause.Size = new Size(20, 18);
            this.BtnStartPause.TabIndex = 1;
            this.BtnStartPause.Values.Image = Properties.Resources.copy_pause;
            this.BtnStartPause.Values.Text = "";
            this.BtnStartPause.Visible = false;
            this.BtnStartPause.Click += new EventHandler(this.BtnStartPause_Click);
            // 
            // LblTitle
            // 
            this.LblTitle.LabelStyle = LabelStyle.TitleControl;
            this.LblTitle.Location = new Point(22, 6);
            this.LblTitle.Name = "LblTitle";
            this.LblTitle.Size = new Size(6, 2);
            this.LblTitle.TabIndex = 0;
            this.LblTitle.Values.Text = "";
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.BtnCancel);
            this.kryptonPanel.Controls.Add(this.labelPause);
            this.kryptonPanel.Controls.Add(this.kryptonPanel6);
            this.kryptonPanel.Controls.Add(this.kryptonPanel4);
            this.kryptonPanel.Controls.Add(this.kryptonPanel5);
            this.kryptonPanel.Controls.Add(this.kryptonPanel3);
            this.kryptonPanel.Controls.Add(this.kryptonPanel2);
            this.kryptonPanel.Controls.Add(this.progressBar1);
            this.kryptonPanel.Controls.Add(this.kryptonPanel1);
            this.kryptonPanel.Dock = DockStyle.Fill;
            this.kryptonPanel.Location = new Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new Size(400, 205);
            this.kryptonPanel.TabIndex = 0;
            // 
            // kryptonPanel6
            // 
            this.kryptonPanel6.Controls.Add(this.LblSpeedRes);
            this.kryptonPanel6.Controls.Add(this.LblSpeed);
            this.kryptonPanel6.Location = new Point(14, 120);
            this.kryptonPanel6.Margin = new Padding(0);
            this.kryptonPanel6.Name = "kryptonPanel6";
            this.kryptonPanel6.Size = new Size(374, 16);
            this.kryptonPanel6.TabIndex = 14;
            // 
            // LblSpeedRes
            // 
            this.LblSpeedRes.AutoSize = true;
            this.LblSpeedRes.BackColor = Color.Transparent;
            this.LblSpeedRes.Dock = DockStyle.Left;
            this.LblSpeedRes.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.LblSpeedRes.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblSpeedRes.Location = new Point(49, 0);
            this.LblSpeedRes.Name = "LblSpeedRes";
            this.LblSpeedRes.Size = new Size(0, 15);
            this.LblSpeedRes.TabIndex = 1;
            this.LblSpeedRes.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LblSpeed
            // 
            this.LblSpeed.AutoSize = true;
            this.LblSpeed.BackColor = Color.Transparent;
            this.LblSpeed.Dock = DockStyle.Left;
            this.LblSpeed.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.LblSpeed.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblSpeed.Location = new Point(0, 0);
            this.LblSpeed.Name = "LblSpeed";
            this.LblSpeed.Size = new Size(49, 15);
            this.LblSpeed.TabIndex = 0;
            this.LblSpeed.Text = "Speed :";
            this.LblSpeed.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // kryptonPanel4
            // 
            this.kryptonPanel4.Controls.Add(this.LblNameRes);
            this.kryptonPanel4.Controls.Add(this.LblName);
            this.kryptonPanel4.Location = new Point(14, 48);
            this.kryptonPanel4.Margin = new Padding(0);
            this.kryptonPanel4.Name = "kryptonPanel4";
            this.kryptonPanel4.Size = new Size(374, 16);
            this.kryptonPanel4.TabIndex = 13;
            // 
            // LblNameRes
            // 
            this.LblNameRes.AutoSize = true;
            this.LblNameRes.BackColor = Color.Transparent;
            this.LblNameRes.Dock = DockStyle.Left;
            this.LblNameRes.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.LblNameRes.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblNameRes.Location = new Point(47, 0);
            this.LblNameRes.Name = "LblNameRes";
            this.LblNameRes.Size = new Size(0, 15);
            this.LblNameRes.TabIndex = 1;
            this.LblNameRes.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LblName
            // 
            this.LblName.AutoSize = true;
            this.LblName.BackColor = Color.Transparent;
            this.LblName.Dock = DockStyle.Left;
            this.LblName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.LblName.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblName.Location = new Point(0, 0);
            this.LblName.Name = "LblName";
            this.LblName.Size = new Size(47, 15);
            this.LblName.TabIndex = 0;
            this.LblName.Text = "Name :";
            this.LblName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // kryptonPanel5
            // 
            this.kryptonPanel5.Controls.Add(this.LblFromRes);
            this.kryptonPanel5.Controls.Add(this.LblFrom);
            this.kryptonPanel5.Location = new Point(14, 66);
            this.kryptonPanel5.Margin = new Padding(0);
            this.kryptonPanel5.Name = "kryptonPanel5";
            this.kryptonPanel5.Size = new Size(374, 16);
            this.kryptonPanel5.TabIndex = 12;
            // 
            // LblFromRes
            // 
            this.LblFromRes.AutoSize = true;
            this.LblFromRes.BackColor = Color.Transparent;
            this.LblFromRes.Dock = DockStyle.Left;
            this.LblFromRes.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.LblFromRes.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblFromRes.Location = new Point(42, 0);
            this.LblFromRes.Name = "LblFromRes";
            this.LblFromRes.Size = new Size(0, 15);
            this.LblFromRes.TabIndex = 1;
            this.LblFromRes.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LblFrom
            // 
            this.LblFrom.AutoSize = true;
            this.LblFrom.BackColor = Color.Transparent;
            this.LblFrom.Dock = DockStyle.Left;
            this.LblFrom.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.LblFrom.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblFrom.Location = new Point(0, 0);
            this.LblFrom.Name = "LblFrom";
            this.LblFrom.Size = new Size(42, 15);
            this.LblFrom.TabIndex = 0;
            this.LblFrom.Text = "From :";
            this.LblFrom.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // kryptonPanel3
            // 
            this.kryptonPanel3.Controls.Add(this.LblToRes);
            this.kryptonPanel3.Controls.Add(this.LblTo);
            this.kryptonPanel3.Location = new Point(14, 84);
            this.kryptonPanel3.Margin = new Padding(0);
            this.kryptonPanel3.Name = "kryptonPanel3";
            this.kryptonPanel3.Size = new Size(374, 16);
            this.kryptonPanel3.TabIndex = 11;
            // 
            // LblToRes
            // 
            this.LblToRes.AutoSize = true;
            this.LblToRes.BackColor = Color.Transparent;
            this.LblToRes.Dock = DockStyle.Left;
            this.LblToRes.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.LblToRes.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblToRes.Location = new Point(27, 0);
            this.LblToRes.Name = "LblToRes";
            this.LblToRes.Size = new Size(0, 15);
            this.LblToRes.TabIndex = 1;
            this.LblToRes.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LblTo
            // 
            this.LblTo.AutoSize = true;
            this.LblTo.BackColor = Color.Transparent;
            this.LblTo.Dock = DockStyle.Left;
            this.LblTo.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.LblTo.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblTo.Location = new Point(0, 0);
            this.LblTo.Name = "LblTo";
            this.LblTo.Size = new Size(27, 15);
            this.LblTo.TabIndex = 0;
            this.LblTo.Text = "To :";
            this.LblTo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.LblRemainingRes);
            this.kryptonPanel2.Controls.Add(this.LblRemaining);
            this.kryptonPanel2.Location = new Point(14, 102);
            this.kryptonPanel2.Margin = new Padding(0);
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.Size = new Size(374, 16);
            this.kryptonPanel2.TabIndex = 10;
            // 
            // LblRemainingRes
            // 
            this.LblRemainingRes.AutoSize = true;
            this.LblRemainingRes.BackColor = Color.Transparent;
            this.LblRemainingRes.Dock = DockStyle.Left;
            this.LblRemainingRes.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.LblRemainingRes.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblRemainingRes.Location = new Point(116, 0);
            this.LblRemainingRes.Name = "LblRemainingRes";
            this.LblRemainingRes.Size = new Size(0, 15);
            this.LblRemainingRes.TabIndex = 1;
            this.LblRemainingRes.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LblRemaining
            // 
            this.LblRemaining.AutoSize = true;
            this.LblRemaining.BackColor = Color.Transparent;
            this.LblRemaining.Dock = DockStyle.Left;
            this.LblRemaining.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.LblRemaining.ForeColor = Color.FromArgb(30, 57, 91);
            this.LblRemaining.Location = new Point(0, 0);
            this.LblRemaining.Name = "LblRemaining";
            this.LblRemaining.Size = new Size(116, 15);
            this.LblRemaining.TabIndex = 0;
            this.LblRemaining.Text = "Remaining objects :";
            this.LblRemaining.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new Point(313, 169);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new Size(75, 24);
            this.BtnCancel.TabIndex = 8;
            this.BtnCancel.Values.Text = "Cancel";
            this.BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(12, 144);
            this.progressBar1.MarqueeAnimationSpeed = 50;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(376, 19);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 7;
            // 
            // timerSpeed
            // 
            this.timerSpeed.Interval = 2000;
            this.timerSpeed.Tick += new EventHandler(this.timerSpeed_Tick);
            // 
            // timerPause
            // 
            this.timerPause.Interval = 1000;
            this.timerPause.Tick += new EventHandler(this.timerPause_Tick);
            // 
            // labelPause
            // 
            this.labelPause.BackColor = Color.Transparent;
            this.labelPause.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelPause.ForeColor = Color.FromArgb(192, 0, 0);
            this.labelPause.Location = new Point(12, 169);
            this.labelPause.Name = "labelPause";
            this.labelPause.Size = new Size(376, 23);
            this.labelPause.TabIndex = 15;
            this.labelPause.Text = "PAUSE";
            this.labelPause.TextAlign = ContentAlignment.MiddleCenter;
            this.labelPause.Visible = false;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 205);
            this.Controls.Add(this.kryptonPanel);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "XGDExtract";
            this.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
            this.Shown += new EventHandler(this.FormMain_Shown);
            ((ISupportInitialize)this.kryptonPanel1).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((ISupportInitialize)this.kryptonPanel).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            ((ISupportInitialize)this.kryptonPanel6).EndInit();
            this.kryptonPanel6.ResumeLayout(false);
            this.kryptonPanel6.PerformLayout();
            ((ISupportInitialize)this.kryptonPanel4).EndInit();
            this.kryptonPanel4.ResumeLayout(false);
            this.kryptonPanel4.PerformLayout();
            ((ISupportInitialize)this.kryptonPanel5).EndInit();
            this.kryptonPanel5.ResumeLayout(false);
            this.kryptonPanel5.PerformLayout();
            ((ISupportInitialize)this.kryptonPanel3).EndInit();
            this.kryptonPanel3.ResumeLayout(false);
            this.kryptonPanel3.PerformLayout();
            ((ISupportInitialize)this.kryptonPanel2).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.kryptonPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
