/*
 * Runs a borderless, topmost window that starts fully transparent and toggles the display between
 * two modes, Normal and Cinema. Each switch applies a gamma setting and an audio mode, and can
 * flash a short animated overlay near the lower-right corner. Load checks the arguments, parks the
 * overlay off-screen, loads both frame sets and seeds the stored mode to Cinema. Shown then
 * creates Gamma, Audio and WMIACPI and applies Normal without an overlay. Key presses from WMIACPI
 * reach ParseWMIEventData, are marshalled to the form's thread and go through
 * SetDisplayModeSetting. A 500 ms timer polls the same registry key for a close request, and
 * closing the form restores Normal.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Management;
using System.Windows.Forms;
using InformationTrace;

namespace OneKeyTheater
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        #region Constant Definitioins

        /// <summary>
        /// Key under HKEY_CURRENT_USER built from the assembly's company and product names; the
        /// stored mode and the close request written by a second launch both live here, so every
        /// reader and writer goes through this one property.
        /// </summary>
        public static string ProductRegistryPath
            =   "SOFTWARE\\" +
                Application.CompanyName + "\\" +
                Application.ProductName;

        /// <summary>
        /// Value name written by a second launch to ask the running instance to exit.
        /// </summary>
        public const    string  CommandLineRegKey   =   "Command Line";
        /// <summary>
        /// Number of real modes; modes advance modulo this value, so only Normal (0) and Cinema (1)
        /// are reachable and OSDInfoArray has exactly this many slots.
        /// </summary>
        private const byte  OneKeyModeCount     =   2;

        private const int   PICTUREBOX_WIDTH    =   72;
        private const int   PICTUREBOX_HEIGHT   =   72;
        private const int   OSD_BORDER_OFFSET   =   4;

        /// <summary>
        /// Representes to the mode when display one key display.
        /// </summary>
        public enum DisplayMode : byte
        {
            Normal      =   0,
            Cinema      =   1,
            /// <summary>
            /// Not a real mode: it marks that no overlay has been requested yet, and the fade timer
            /// does nothing while osdDisplayMode holds it. Its value 10 lies outside OSDInfoArray,
            /// so it must never be used as an index.
            /// </summary>
            NoDisplayMode = 10,
        }

        /// <summary>
        /// Use to set the method to configure all settings when pressing one key.
        /// </summary>
        private enum SetDisplayModeOperation
        {
            /// <summary>
            /// SetAsDefaultMode applies Normal without an overlay; SetAsNextMode advances the
            /// stored mode and shows the overlay.
            /// </summary>
            SetAsDefaultMode = 1,
            SetAsNextMode    = 2
        }

        /// <summary>
        /// For the OSD position
        /// </summary>
        private enum OSDPosition
        {
            /// <summary>
            /// Hide parks the form just beyond the top-left corner of the screen; Show sizes it and
            /// places it near the bottom-right of the primary working area.
            /// </summary>
            Hide = 0,
            Show = 1
        }

        /// <summary>
        /// Use to describe the state for OSD
        /// </summary>
        private struct OSDInfo
        {
            /// <summary>
            /// Mode this entry belongs to; it equals the entry's index in OSDInfoArray.
            /// </summary>
            public MainForm.DisplayMode osdMode;

            /// <summary>
            /// Animation frames from GetOSDImages, OSDImagePerMode of them, or null if loading
            /// threw.
            /// </summary>
            public System.Drawing.Image[] osdImg;

            /// <summary>
            /// Index of the next frame the fade timer will show; reset to OSDDisplayStartIndex each
            /// time the mode is applied with an overlay.
            /// </summary>
            public int osdPhase;
        }

        /// <summary>
        /// Same signature as ProcessParameters.
        /// </summary>
        public delegate void ProcessParametersDelegate(object sender, string[] args);

        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Polls the registry every 500 ms for a close request; InitializeComponent enables it from
        /// the start.
        /// </summary>
        private System.Windows.Forms.Timer m_timer_ExitProgram;
        private System.Windows.Forms.PictureBox m_pictureBox_OSD;
        /// <summary>
        /// Steps the overlay animation every 35 ms; started by the picture box's Paint handler and
        /// stopped once osd_timeout runs out.
        /// </summary>
        private System.Windows.Forms.Timer m_timer_OSDFade;

        // for One Key Display
        private InformationTrace.DebugInfoTrace   dbgInfoTrace    =   new InformationTrace.DebugInfoTrace(false, false);

        /// <summary>
        /// This constant is used to read previous mode record in registry, and set next index to the registry.
        /// </summary>
        private readonly byte   OneKeyModeMinIndex      =   0;

        /// <summary>
        /// Highest valid stored mode, 1; GetPreviousMode replaces anything outside
        /// OneKeyModeMinIndex..OneKeyModeMaxIndex with Cinema.
        /// </summary>
        private readonly byte   OneKeyModeMaxIndex      =   OneKeyModeCount - 1;

        /// <summary>
        /// Milliseconds of overlay time left; StartOSDFading sets it and each fade tick subtracts
        /// the timer interval.
        /// </summary>
        private int    osd_timeout;
        /// <summary>
        /// 1500 ms. With the 35 ms tick, ticks 1 to 43 subtract (1500 - 43*35 = -5). Tick 44 sees a
        /// value that is not positive and hides the overlay.
        /// </summary>
        private readonly int    OSD_Display_Time        =   1 * 1500;
        
        /// <summary>
        /// Frames per mode; GetOSDImages loads files numbered 0001 to 0040.
        /// </summary>
        private readonly uint   OSDImagePerMode         =   40;
        private readonly int    OSDDisplayStartIndex    =   0;
        /// <summary>
        /// Indexed by the numeric DisplayMode value, so Normal is slot 0 and Cinema is slot 1.
        /// </summary>
        private OSDInfo[]       OSDInfoArray            =   new OSDInfo[OneKeyModeCount];
        /// <summary>
        /// Held while SetDisplayModeSetting switches osdDisplayMode, resets the frame index and
        /// sets the first frame.
        /// </summary>
        private object          osdLockObj              =   new object();
        private DisplayMode     osdDisplayMode          =   DisplayMode.NoDisplayMode;
        /// <summary>
        /// Registry value name under ProductRegistryPath that holds the stored mode as a DWORD.
        /// </summary>
        private readonly string OneKeyModeValStr        =   "PreviousMode";
        /// <summary>
        /// Distance from the working area's width and height to the overlay's top-left corner when
        /// shown.
        /// </summary>
        private readonly int    OSD_LOCATION_WIDTH_OFFSET        =   96;
        private readonly int    OSD_LOCATION_HEIGHT_OFFSET       =   96;
        /// <summary>
        /// Form size forced when showing. The 72x72 picture box sits at (-4, -4) and overhangs the
        /// form by 4 pixels on each side, so the stretched image is cropped at its edges.
        /// </summary>
        private readonly Size   OSD_FORM_SIZE                    =   new Size(64, 64);
        private readonly Size   PICTUREBOX_SIZE                  =   new Size(72, 72);

        /// <summary>
        /// Opacity set when a frame is painted; the form starts at 0 and goes back to 0 when the
        /// overlay hides.
        /// </summary>
        private readonly double OSDOpacity              =   0.6;
        /// <summary>
        /// Loads the overlay PNG frames by file name.
        /// </summary>
        private ResourceManager.OneKeyTheaterImage.Resourcer    rcManagerOneKey =
            new ResourceManager.OneKeyTheaterImage.Resourcer(
            ResourceManager.OneKeyTheaterImage.LoadMethod.FromCurrentCode);

        /// <summary>
        /// Launch arguments, read by Load through CommandLineArgsParse.
        /// </summary>
        public  string[]   Args;
        /// <summary>
        /// These three are created in Shown, so they are still null during Load; gamma and audio
        /// are null-checked wherever they are used.
        /// </summary>
        private WMIACPI    wmiAcpi;
        private Gamma      gamma;
        private Audio      audio;
        public  bool       isShowingWarning;
        /// <summary>
        /// Set by CloseApplication so Application.Exit is requested at most once.
        /// </summary>
        private bool       isAPClosing      =   false;
        
        /// <summary>
        /// Errors while building the controls are logged and swallowed, so construction itself
        /// never throws.
        /// </summary>
        public MainForm(string[] args)
        {
            try
            {
                InitializeComponent();
                this.Args   =   args;
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_timer_ExitProgram = new System.Windows.Forms.Timer(this.components);
            this.m_pictureBox_OSD = new System.Windows.Forms.PictureBox();
            this.m_timer_OSDFade = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox_OSD)).BeginInit();
            this.SuspendLayout();
            // 
            // m_timer_ExitProgram
            // 
            this.m_timer_ExitProgram.Enabled = true;
            this.m_timer_ExitProgram.Interval = 500;
            this.m_timer_ExitProgram.Tick += new System.EventHandler(this.m_timer_ExitProgram_Tick);
            // 
            // m_pictureBox_OSD
            // 
            this.m_pictureBox_OSD.Location = new System.Drawing.Point(-4, -4);
            this.m_pictureBox_OSD.Name = "m_pictureBox_OSD";
            this.m_pictureBox_OSD.Size = new System.Drawing.Size(64, 64);
            this.m_pictureBox_OSD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBox_OSD.TabIndex = 0;
            this.m_pictureBox_OSD.TabStop = false;
            this.m_pictureBox_OSD.Paint += new System.Windows.Forms.PaintEventHandler(this.m_pictureBox_OSD_Paint);
            // 
            // m_timer_OSDFade
            // 
            this.m_timer_OSDFade.Interval = 35;
            this.m_timer_OSDFade.Tick += new System.EventHandler(this.m_timer_OSDFade_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
            this.ClientSize = new System.Drawing.Size(56, 56);
            this.Controls.Add(this.m_pictureBox_OSD);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox_OSD)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs before Shown. A -t argument makes this first instance exit at once. The form is
        /// then parked off-screen, both frame sets are loaded, and the stored mode is seeded to
        /// Cinema, so the first key press applies Cinema.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // initialize AP infomation from command line arguments
                CommandLineArgsParse(this.Args, false);
                
                // Set OSD to not show.
                InitOSDLocation(OSDPosition.Hide);
                
                // set initial value for each OSD profile.
                InitOSDInfoProfile();

                InitAppStartupDisplayMode();
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }
       
        /// <summary>
        /// Restores Normal gamma and bypass audio on every close, without an overlay.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // Reset to Normal Mode
                this.SetDisplayModeSetting(MainForm.SetDisplayModeOperation.SetAsDefaultMode);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }
        
        /// <summary>
        /// Runs once after the form is first displayed. WMIACPI starts listening in its
        /// constructor, so key events can only arrive from this point on.
        /// </summary>
        private void MainForm_Shown(object sender, System.EventArgs e)
        {
            try
            {
                // New these objects below, because we must do some initializations first, like set form's location
                this.gamma  =   new Gamma(this);
                this.audio  =   new Audio(this, false);
                this.wmiAcpi    =   new WMIACPI(this);

                // Applies Normal without an overlay and leaves the stored mode as Load seeded it.
                this.SetDisplayModeSetting(MainForm.SetDisplayModeOperation.SetAsDefaultMode);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }
        
        /// <summary>
        /// A painted non-null image is the signal to reveal the form and start the fade timer.
        /// Later repaints repeat the same assignments, which change nothing while the timer is
        /// already running.
        /// </summary>
        private void m_pictureBox_OSD_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                if (m_pictureBox_OSD.Image != null)
                {
                    // For showing picture after some seconds, in order to solve anitaliasing issue
                    this.Opacity = OSDOpacity;
                    m_timer_OSDFade.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Each tick shows the current mode's next frame until all 40 are used, leaving the last
        /// one up. It then counts osd_timeout down by 35 ms. Once the count is no longer positive,
        /// the form goes transparent, the timer stops and the form is parked off-screen again.
        /// </summary>
        private void m_timer_OSDFade_Tick(object sender, System.EventArgs e)
        {
            try
            {
                // Needed because NoDisplayMode (10) would index past the two-slot OSDInfoArray.
                if (osdDisplayMode != DisplayMode.NoDisplayMode)
                {
                    // draw current picture
                    if ((OSDInfoArray[(int)this.osdDisplayMode].osdImg != null) &&
                        (OSDInfoArray[(int)this.osdDisplayMode].osdImg[(int)this.osdDisplayMode] != null) &&
                        (OSDInfoArray[(int)this.osdDisplayMode].osdPhase < OSDInfoArray[(int)this.osdDisplayMode].osdImg.Length))
                    {
                        // The post-increment moves the phase on, so the next tick shows the
                        // following frame; once the phase reaches the array length the last frame
                        // stays.
                        this.m_pictureBox_OSD.Image =
                            OSDInfoArray[(int)this.osdDisplayMode].osdImg[OSDInfoArray[(int)this.osdDisplayMode].osdPhase++];
                    }

                    // check fade_out time has finished or not
                    if ( osd_timeout > 0)
                    {
                        this.osd_timeout -= this.m_timer_OSDFade.Interval;
                    }
                    else
                    {
                        // restore
                        this.Opacity            =   0;
                        this.m_timer_OSDFade.Enabled  =   false;
                        // Clearing the image keeps the Paint handler from restarting the timer on
                        // later repaints.
                        this.m_pictureBox_OSD.Image   =   null;

                        // move OSD back
                        this.InitOSDLocation(OSDPosition.Hide);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }
        
        /// <summary>
        /// Runs every 500 ms and exits the application when CheckAPNeedToClose reports a request.
        /// </summary>
        private void m_timer_ExitProgram_Tick(object sender, System.EventArgs e)
        {
            try
            {
                if (CheckAPNeedToClose())
                {
                    CloseApplication();
                }
            }
            catch (Exception ex)
            {
                // Re-enables polling after a failure so later requests are still seen.
                this.m_timer_ExitProgram.Enabled = true;
                DebugInfoTrace(ex);
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Consumes the close request: reads the Command Line value, deletes it, and returns true
        /// only when it held a non-empty string, so each request is acted on once. CreateSubKey
        /// creates the key if it is absent, so a missing key reads as no request; any exception
        /// returns false.
        /// </summary>
        private bool CheckAPNeedToClose()
        {
            bool isNeedToClose =   false;

            try
            {
                Microsoft.Win32.RegistryKey appReg   =   Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ProductRegistryPath);

                if (appReg != null)
                {
                    string commandLine     =   (string)appReg.GetValue(CommandLineRegKey);
                    bool isDeleted    =   false;

                    // Delete all the information related to command line setting
                    appReg.DeleteValue(CommandLineRegKey, false);

                    // Check whether registry is deleted or not
                    if (appReg.GetValue(CommandLineRegKey) == null)
                    {
                        isDeleted =   true;
                    }

                    if ( (commandLine !=null) && (commandLine.Length>0))
                    {
                        isNeedToClose =   true;
                    }

                    // A second delete attempt, made only when the value was still present after
                    // the first.
                    if (!isDeleted)
                    {
                        appReg.DeleteValue(CommandLineRegKey, false);
                    }

                    appReg.Close();
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }

            return isNeedToClose;
        }


        /// <summary>
        /// Later calls, from the poll timer or from argument parsing, do nothing once exit has been
        /// requested.
        /// </summary>
        private void CloseApplication()
        {
            try
            {
                if (false == isAPClosing)
                {
                    isAPClosing    =   true;
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        #endregion

        /// <summary>
        /// Read when the window handle is created, so these extended style bits apply for the whole
        /// life of the form.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // tool window that lets mouse input pass through
                CreateParams cP;

                cP              =   base.CreateParams;
                cP.ExStyle      |=   0x80;
                
                cP.ExStyle      |=   0x20;

                return cP;
            }
        }

        /// <summary>
        /// Hide moves the form so its bottom-right corner sits one pixel beyond the screen's
        /// top-left; a 64x64 form goes to (-65, -65). Show enforces both sizes, then puts the
        /// top-left corner 96 pixels in from the working area's width and height, giving (1824,
        /// 944) for a 1920x1040 area. Each property is set only when it differs.
        /// </summary>
        private void InitOSDLocation(MainForm.OSDPosition pos)
        {
            try
            {
                switch (pos)
                {
                case OSDPosition.Hide :
                    this.Location  =   new Point(-1 * (this.Width + 1), -1 * (this.Height + 1));
                    break;

                case OSDPosition.Show :
                    // In order to fit the screen resolution
                    if (this.Size != this.OSD_FORM_SIZE)
                    {
                        this.Size   =   this.OSD_FORM_SIZE;
                        DebugInfoTrace("Change Size");
                    }

                    if (this.m_pictureBox_OSD.Size != PICTUREBOX_SIZE)
                    {
                        this.m_pictureBox_OSD.Size  =   this.PICTUREBOX_SIZE;
                        DebugInfoTrace("Change PictureBox Size");
                    }

                    Point newLocation =
                        new Point(Screen.PrimaryScreen.WorkingArea.Width - this.OSD_LOCATION_WIDTH_OFFSET,
                                  Screen.PrimaryScreen.WorkingArea.Height - this.OSD_LOCATION_HEIGHT_OFFSET);

                    if ( Location != newLocation)
                    {
                        Location    =   newLocation;
                        DebugInfoTrace("Change Location");
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Builds each file name from a mode prefix, a four-digit 1-based index and .png: Cinema
        /// frame 0 is cinema_640001.png and Normal frame 39 is 64c0040.png. Any other mode keeps an
        /// empty prefix. Any exception discards the array and returns null.
        /// </summary>
        private Image[] GetOSDImages(MainForm.DisplayMode dm)
        {
            try
            {
                Image[] curArray     =   new Image[OSDImagePerMode];
                string curPrefix    =   "";
                string postfix      =   ".png";

                switch (dm)
                {
                case DisplayMode.Normal :
                    curPrefix    =   "64c";
                    break;

                case DisplayMode.Cinema :
                    curPrefix    =   "cinema_64";
                    break;
                }

                for (int i = 0; i < OSDImagePerMode; i++)
                {
                    curArray[i] =   this.rcManagerOneKey.LoadImage(curPrefix + (i + 1).ToString("D4") + postfix);
                }

                return curArray;
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }

            return null;
        }

        /// <summary>
        /// Fills both OSDInfoArray slots from one local struct. OSDInfo is a value type, so each
        /// assignment stores a copy, and refilling the local for Cinema leaves slot 0 unchanged.
        /// </summary>
        private void InitOSDInfoProfile()
        {
            try
            {
                MainForm.OSDInfo curOSDInfo;

                curOSDInfo.osdMode   =   DisplayMode.Normal;
                curOSDInfo.osdImg    =   GetOSDImages(curOSDInfo.osdMode);
                curOSDInfo.osdPhase  =   OSDDisplayStartIndex;
                OSDInfoArray[(int)curOSDInfo.osdMode]    =   curOSDInfo;

                curOSDInfo.osdMode   =   DisplayMode.Cinema;
                curOSDInfo.osdImg    =   GetOSDImages(curOSDInfo.osdMode);
                curOSDInfo.osdPhase  =   OSDDisplayStartIndex;
                OSDInfoArray[(int)curOSDInfo.osdMode]    =   curOSDInfo;
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Writes Cinema as the stored mode on every start, whatever the previous session left.
        /// </summary>
        private void InitAppStartupDisplayMode()
        {
            try
            {
                this.SetPreviousMode(MainForm.DisplayMode.Cinema);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Only resets the countdown; the fade timer itself is started by the Paint handler once
        /// the first frame is drawn.
        /// </summary>
        private void StartOSDFading()
        {
            try
            {
                this.osd_timeout    =   OSD_Display_Time;
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

///////////////////////

        private DisplayMode GetPreviousMode()
        {
            // Falls back to Cinema when the key or value is missing, when the stored number lies
            // outside 0..1, or when reading throws; a stored 7 yields Cinema.
            int res =   (int)MainForm.DisplayMode.Cinema;

            try
            {
                Microsoft.Win32.RegistryKey appReg    =   Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ProductRegistryPath);

                if (appReg !=null)
                {
                    res     =   Convert.ToInt32(appReg.GetValue(this.OneKeyModeValStr,
                                        (int)MainForm.DisplayMode.Cinema));
                    appReg.Close();

                    if ((res < this.OneKeyModeMinIndex) || (res > this.OneKeyModeMaxIndex))
                    {
                        res     =   (int)MainForm.DisplayMode.Cinema;
                    }
                }
                
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }

            return (MainForm.DisplayMode)res;
        }

        /// <summary>
        /// CreateSubKey makes the product key on first use; the mode is written as a DWORD, which
        /// GetPreviousMode turns back into an int with Convert.ToInt32.
        /// </summary>
        private void SetPreviousMode(DisplayMode mode)
        {
            try
            {
                Microsoft.Win32.RegistryKey appReg
                        =   Microsoft.Win32.Registry.CurrentUser.CreateSubKey(MainForm.ProductRegistryPath);

                appReg.SetValue(this.OneKeyModeValStr, Convert.ToInt32(mode),
                                Microsoft.Win32.RegistryValueKind.DWord);

                appReg.Close();
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Picks the mode to apply, then sets gamma and audio for it. When an overlay is wanted, it
        /// also starts that mode's animation. Any operation other than the two defined ones returns
        /// without changing anything.
        /// </summary>
        private void SetDisplayModeSetting(MainForm.SetDisplayModeOperation sdmo)
        {
            try
            {
                MainForm.DisplayMode mode       =   MainForm.DisplayMode.Normal;
                bool bNeedOSDPicture            =   true;

                switch (sdmo)
                {
                case SetDisplayModeOperation.SetAsDefaultMode :
                    bNeedOSDPicture     =   false;
                    break;

                case SetDisplayModeOperation.SetAsNextMode :
                    // Stores the mode after the stored one, then applies the mode after that,
                    // which with two modes is the stored mode itself. With Cinema (1) stored, 0 is
                    // saved and Cinema is applied; the next press saves 1 and applies Normal. The
                    // registry therefore holds the mode the next press will apply.
                    mode                =   (DisplayMode)(((byte)(this.GetPreviousMode()) + 1) % OneKeyModeCount);
                    this.SetPreviousMode(mode);
                    mode                =   (DisplayMode)(((byte)(mode) + 1) % OneKeyModeCount);
                    break;

                default :
                    return ;
                }

                // Skipped until Shown has created the gamma object.
                if ( gamma !=null)
                {
                    this.SetGamma(mode);
                }

                this.SetMaxxAudioMode(mode);

                // Selects the mode, restarts its animation at frame 0, resets the countdown and
                // sets the first frame; painting that frame then reveals the form and starts the
                // fade timer.
                if (bNeedOSDPicture)
                {
                    lock (this.osdLockObj)
                    {
                        this.osdDisplayMode     =   mode;
                        this.OSDInfoArray[(int)osdDisplayMode].osdPhase  =   OSDDisplayStartIndex;
                        this.StartOSDFading();
                        this.m_pictureBox_OSD.Image      =   this.OSDInfoArray[(int)osdDisplayMode].osdImg[OSDDisplayStartIndex];
                    }
                }

            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Called on the WMI watcher thread, not the UI thread, so a key press is handed on to the
        /// form's thread.
        /// </summary>
        public void ParseWMIEventData(byte[] evtBytes)
        {
            try
            {
                // Buffers of any length other than 64 bytes are ignored; a null array throws on
                // this check and is logged.
                if (WMIACPI.EvtBytesLength != evtBytes.GetLength(0))
                {
                    return ;
                }

                // Byte 1 holds the event code; only a service-key event whose byte 4 is the
                // one-key code changes the mode.
                switch (evtBytes[(int)WMIACPI.Buffer1DataIndex.Event])
                {
                case (byte)WMIACPI.Event.ServiceKey :
                    if ((byte)WMIACPI.ServiceKey.OneKeyDisplay ==
                        evtBytes[(int)WMIACPI.Buffer1DataIndex.ServiceKey])
                    {
                        // The form's thread moves the overlay into place before the mode change,
                        // so the first paint is already in the corner.
                        this.BeginInvoke((MethodInvoker)delegate
                        {
                            this.InitOSDLocation(MainForm.OSDPosition.Show);
                            this.SetDisplayModeSetting(MainForm.SetDisplayModeOperation.SetAsNextMode);
                        });
                    }
                    break;

                default :
                    break;
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Returns false before Shown has created gamma, for NoDisplayMode, or when the call
        /// throws; otherwise it returns the Gamma call's result. Normal passes 1 for all three
        /// arguments.
        /// </summary>
        public bool SetGamma(DisplayMode dm)
        {
            bool retIsSucceed    =   false;

            try
            {
                if (gamma !=null)
                {
                    switch (dm)
                    {
                    case DisplayMode.Normal :
                        retIsSucceed    =   gamma.SetGamma(1, 1, 1);
                        break;

                    case DisplayMode.Cinema :
                        retIsSucceed    =   gamma.SetGamma(0.80, 1.08, 1.25);
                        break;

                    default :
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }

            return retIsSucceed;
        }

        /// <summary>
        /// Maps Normal and Cinema to the matching audio mode; NoDisplayMode or a null audio object
        /// does nothing.
        /// </summary>
        private void SetMaxxAudioMode(DisplayMode mode)
        {
            try
            {
                if (this.audio !=null)
                {
                    switch (mode)
                    {
                    case DisplayMode.Normal :
                        this.audio.SetMaxxAudioMode(Audio.MAXX_AUDIO_MODE.MAXX_AUDIO_BYPASS_MODE, true, false);
                        break;

                    case DisplayMode.Cinema :
                        this.audio.SetMaxxAudioMode(Audio.MAXX_AUDIO_MODE.MAXX_AUDIO_CINEMA_MODE, true, true);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Handles arguments delivered to the running form; a -t here switches on the exit poll
        /// instead of exiting at once.
        /// </summary>
        public void ProcessParameters(object sender, string[] args)
        {
            try
            {
                CommandLineArgsParse(args, true);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Only the t key is looked up; empty input and every other argument do nothing. With
        /// isOneInstance false, as in Load, the application exits at once. With true, the 500 ms
        /// close poll is enabled.
        /// </summary>
        private void CommandLineArgsParse(string[] args, bool isOneInstance)
        {
            try
            {
                if ( (null ==  args) || (args.Length == 0) )
                {
                    return ;
                }

                CommandLine.Utility.Arguments CommandLine   =   
                            new CommandLine.Utility.Arguments(args);

                if (CommandLine["t"] != null)
                {
                    if (isOneInstance)
                    {
                        this.m_timer_ExitProgram.Enabled    =   true;
                    }
                    else
                    {
                        CloseApplication();
                    }
                    
                    return ;
                }
           }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        #region traceInfo
        /// <summary>
        /// Every overload does nothing when the trace object is null.
        /// </summary>
        public void DebugInfoTrace(string dbgInfo)
        {
            if (this.dbgInfoTrace != null)
            {
                this.dbgInfoTrace.traceInfo(dbgInfo);
            }
        }

        /// <summary>
        /// Writes the status as its enum name followed by its hexadecimal value, then passes the
        /// same exception to the Exception overload for the full text.
        /// </summary>
        public void DebugInfoTrace(ManagementException ex)
        {
            if (this.dbgInfoTrace != null)
            {
                this.DebugInfoTrace("ManagementException: " + ex.ErrorCode + " (0x" + ex.ErrorCode.ToString("X") + ")");
                this.DebugInfoTrace((Exception)ex);
            }
        }
        
        /// <summary>
        /// Writes the message, then the full ToString text followed by a line break.
        /// </summary>
        public void DebugInfoTrace(Exception ex)
        {
            if (this.dbgInfoTrace != null)
            {
                this.dbgInfoTrace.traceInfo ("Exception: " + ex.Message);
                this.dbgInfoTrace.traceInfo ("Detailed exception info: " + ex.ToString() + "\r\n");
            }
        }
        #endregion
    }
}
