/*
 * Wraps a CymeLix MaxxAudio COM object to read and set the audio enhancement mode. The constructor
 * tries to create the object. On failure it logs through MainForm and, if asked, shows a warning
 * on a background thread so the caller isn't held up. GetMaxxAudioMode and SetMaxxAudioMode work
 * through the stored interface and skip the device call while it is null, and SetMaxxAudioMode can
 * create a fresh object first. Each public method catches its own exceptions and passes them to
 * the main form's trace.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using CymeLix;
namespace OneKeyTheater
{
    class Audio
    {
        private const int threadCount = 1;
        private readonly string AudioInitWarningStr = "Audio device or its driver is not ready. You will not obtain audio enhancement from " + Application.ProductName + ".";
        private readonly string AudioInitWarningCaptionStr = Application.ProductName;
        private object msgLock = new object();
        /// <summary>
        /// The start loop runs over threadCount entries but only entry 0 is filled, so the two stay
        /// in step only while threadCount is 1.
        /// </summary>
        private Thread[] threadArray = new Thread[threadCount];
        MaxxAudioApiClass maxxAudioClass = null;
        MaxxAudioApi maxxAudioApiInterface = null;
        MainForm mainFrm = null;
        /// <summary>
        /// Raised when a warning thread is started and lowered once the user closes that box.
        /// </summary>
        int msgCount = 0;

        public Audio(MainForm mainFrm, bool isShowingWarning)
        {
            try
            {
                this.mainFrm = mainFrm;
                InitMaxxAudioComInterface(isShowingWarning);
            } catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        private bool InitMaxxAudioComInterface(bool isShowingWarning)
        {
            bool retIsSucceed = false;
            try
            {
                this.maxxAudioClass = new MaxxAudioApiClass();

                // Later calls use only this interface reference, so it alone decides whether the
                // device is usable.
                this.maxxAudioApiInterface = this.maxxAudioClass;

                retIsSucceed = true;
            } catch (Exception ex)
            {
                retIsSucceed = false;
                DebugInfoTrace(ex);

                // The box runs on its own thread so initialisation returns without waiting for the
                // user. msgCount above zero means a box is already open or about to open, so no
                // new thread is started.
                if (isShowingWarning && this.msgCount == 0)
                {
                    this.msgCount++;
                    this.threadArray[0] = new Thread(new ThreadStart(ShowWarningMessage));
                    for (int i = 0; i < threadCount; i++)
                    {
                        this.threadArray[i].Start();
                    }
                }
            }
            return retIsSucceed;
        }
        private void ShowWarningMessage()
        {
            try
            {
                lock (this.msgLock)
                {
                    // With a null owner and DefaultDesktopOnly the box appears on the active
                    // desktop without belonging to any form. The lock keeps boxes one at a time.
                    MessageBox.Show((IWin32Window)null, this.AudioInitWarningStr,
                                                            this.AudioInitWarningCaptionStr,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Exclamation,
                                                            MessageBoxDefaultButton.Button1,
                                                            MessageBoxOptions.DefaultDesktopOnly);
                    // The count drops only after the box is closed, so failures while a box is
                    // open don't start another.
                    this.msgCount--;
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }

        }

        public const int AudioDriverExistCode = 16;
        /// <summary>
        /// Reports only whether the COM object can be created. Any exception gives false, and the
        /// object is discarded.
        /// </summary>
        public static bool IsAudioDriverExist()
        {
            bool retIsAudioDriverExist = false;
            
            try
            {
                CymeLix.MaxxAudioApiClass maxxAudioClass = new CymeLix.MaxxAudioApiClass();
                retIsAudioDriverExist = true;
            } catch (Exception)
            {
                
            }

            return retIsAudioDriverExist;
        }

        /// <summary>
        /// Members cast to and from the int the COM interface uses. UNKNOWN_MODE is what
        /// GetMaxxAudioMode returns when there is no interface or the call throws.
        /// </summary>
        public enum MAXX_AUDIO_MODE
        {
            UNKNOWN_MODE = -1,
            MAXX_AUDIO_BYPASS_MODE = 0,
            MAXX_AUDIO_CINEMA_MODE = 1,
            MAXX_AUDIO_MUSIC_MODE = 2,
            MAXX_AUDIO_GAME_MODE = 3
        };
        public MAXX_AUDIO_MODE GetMaxxAudioMode()
        {
            MAXX_AUDIO_MODE currMode = MAXX_AUDIO_MODE.UNKNOWN_MODE;
            try
            {
                if (this.maxxAudioApiInterface != null)
                {
                    // An int outside the listed members still casts without error and comes back
                    // as an unnamed enum value.
                    currMode = (MAXX_AUDIO_MODE)(this.maxxAudioApiInterface.GetCurrentMode());
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
            return currMode;
        }
        public void SetMaxxAudioMode(MAXX_AUDIO_MODE nMode, bool isInitInstance, bool isShowingWarning)
        {
            try
            {
                // With isInitInstance true a new COM object replaces the stored one before the
                // mode is set. If creation fails the method returns without setting a mode, and
                // any earlier interface stays stored.
                if (isInitInstance && !InitMaxxAudioComInterface(isShowingWarning))
                {
                    // Init audio device failed.
                    return;
                }
                if (this.maxxAudioApiInterface != null)
                {
                    this.maxxAudioApiInterface.SetCurrentMode((int)nMode);
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Both overloads forward to MainForm and drop the message when no form was given.
        /// </summary>
        private void DebugInfoTrace(Exception ex)
        {
            if (this.mainFrm != null)
            {
                this.mainFrm.DebugInfoTrace(ex);
            }
        }
        private void DebugInfoTrace(string dbgstr)
        {
            if (this.mainFrm != null)
            {
                this.mainFrm.DebugInfoTrace(dbgstr);
            }
        }

    }
}
