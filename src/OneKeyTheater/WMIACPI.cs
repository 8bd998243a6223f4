/*
 * Connects MainForm to firmware events exposed through WMI in the root\wmi namespace. Construction
 * first registers the application for the AP01_QuickButton0 slot by writing a 128-byte command to
 * the WMIACPI_IO object, then subscribes to WMIACPIEvent. Each event's EvtBytes array is handed to
 * MainForm.ParseWMIEventData on the watcher's thread. The finalizer writes the matching
 * unregistration and stops the watcher. Errors are logged through MainForm and dropped when it is
 * null.
 */
using System;
using System.Management;

namespace OneKeyTheater
{
    class WMIACPI
    {
        #region Constants Definition Region
        /// <summary>
        /// Length every event buffer must have; ParseWMIEventData drops any other length.
        /// </summary>
        public const    byte    EvtBytesLength                      =   64;
        #endregion

        /// <summary>
        /// Receives the event buffers and the logging calls.
        /// </summary>
        private MainForm        mainFrm;
        private ManagementEventWatcher  watcher_acpi;

        #region WMIACPIMethodConstants
        private readonly string     WMIACPINamespace        =   "root\\wmi";
        private readonly string     WMIACPIEventClass       =   "WMIACPIEvent";
        private readonly string     WMIACPIIOClass          =   "WMIACPI_IO";

        /// <summary>
        /// Size of the command buffer; WriteWMIACPI_IO refuses any other length.
        /// </summary>
        private readonly byte       IOBytesLength           =   0x80;

        private enum    DataBlock : byte { Buffer1 = 1, Buffer2 = 2 }

        /// <summary>
        /// Byte offsets in the 128-byte command buffer that SetAppRegistration builds.
        /// </summary>
        private enum    InputBufferDataIndex : byte
        {
            PasswordID                  =   0x00,
            Password                    =   0x01,
            Event                       =   0x08,
            Action                      =   0x09,
            Notification                =   0x0A,
            DataLength                  =   0x0B,
            Data                        =   0x10
        }

        /// <summary>
        /// Event codes. SetAppRegistration writes AP01, AP02 or AP07 into a command, and ServiceKey
        /// is the event code MainForm reacts to.
        /// </summary>
        public enum Event : byte
        {
            NoEvent             =   0x00,
            AP00                =   0x08,
            AP01                =   0x09,
            AP02                =   0x0A,
            AP03                =   0x0B,
            AP04                =   0x0C,
            AP05                =   0x0D,
            AP06                =   0x0E,
            AP07                =   0x0F,
            Brightness          =   0x18,
            ServiceKey          =   0x19,
            BT                  =   0x20,
            WLAN                =   0x21,
            WL3G                =   0x22,
            WIMAX               =   0x23,
            GlobalSwitch        =   0x24,
            Touchpad            =   0x28,
            SilentMode          =   0x29,
            SlideBar            =   0x2A,
            SlideBarLightSwitch =   0x2B
        }

        /// <summary>
        /// Byte offsets inside a 64-byte event buffer; MainForm reads Event at 1 and ServiceKey at
        /// 4.
        /// </summary>
        public enum Buffer1DataIndex : byte
        {
            DataBlock                   =  0x00,
            Event                       =  0x01,
            EventRequest0               =  0x02,
            Brightness                  =  0x03,
            ServiceKey                  =  0x04,
            BT                          =  0x08,
            WLAN                        =  0x09,
            WL3G                        =  0x0A,
            WIMAX                       =  0x0B,
            GlobalSwitch                =  0x0C,
            Touchpad                    =  0x10,
            SilentMode                  =  0x11,
            SlideBar0                   =  0x12,
            SlideBar1                   =  0x13,
            SlideBar2                   =  0x14,
            SlideBarLightSwitch         =  0x15,
            ProjectDefine0              =  0x20,
            ProjectDefine1              =  0x21,
            ProjectDefine2              =  0x22,
            ProjectDefine3              =  0x23,
            ProjectDefine4              =  0x24,
            ProjectDefine5              =  0x25,
            ProjectDefine6              =  0x26,
            ProjectDefine7              =  0x27
        }

        private enum Notification : byte
        {
            NoNotification              =   0x00,
            Notification                =   0x01
        }

        private enum Action : byte
        {
            NoAction    =   0x00,
            Update      =   0x01,
            Read        =   0x02,
            Write       =   0x03
        }

        /// <summary>
        /// Codes found at Buffer1DataIndex.ServiceKey; MainForm acts only on OneKeyDisplay.
        /// </summary>
        public enum ServiceKey : byte
        {
            NoServiceKey            =   0x00,
            VolumeChanged           =   0x01,
            VolumeUp                =   0x02,
            VolumeDown              =   0x03,
            Mute                    =   0x04,
            PlayPause               =   0x05,
            Stop                    =   0x06,
            Previous                =   0x07,
            Next                    =   0x08,
            LockKeys                =   0x40,
            QuickKey1               =   0x80,
            QuickKey2               =   0x81,
            QuickKey3               =   0x82,
            QuickKey4               =   0x83,
            OneKeyDisplay           =   0x84
        }

        /// <summary>
        /// Slots a program can register for; only AP01, AP02 and AP07 have a command mapping in
        /// SetAppRegistration.
        /// </summary>
        private enum ApplicationRegistration : byte
        {
            AP00_OSD                    =   0x00,
            AP01_QuickButton0           =   0x01,
            AP02_Reserved               =   0x02,
            AP03_Reserved               =   0x03,
            AP04_Reserved               =   0x04,
            AP05_Reserved               =   0x05,
            AP06_WMIMonitor             =   0x06,
            AP07_DebugConsole           =   0x07
        }

        #endregion
        
        /// <summary>
        /// Registration and watcher start both happen here, so key events can arrive any time after
        /// this returns.
        /// </summary>
        public WMIACPI(MainForm mainFrm)
        {
            this.mainFrm    =       mainFrm;

            StartAllEventWatcher();
        }

        /// <summary>
        /// Runs whenever the garbage collector finalizes the object, on the finalizer thread, not
        /// at a fixed point in shutdown.
        /// </summary>
        ~WMIACPI()
        {
            StopAllEventWatcher();
        }

        private void StartAllEventWatcher()
        {
            SetAppRegistration(ApplicationRegistration.AP01_QuickButton0, true);

           // Starts even when registration failed, because SetAppRegistration catches and logs its
           // own errors.
           MonitorWMIACPIEvent();
        }

        private void StopAllEventWatcher()
        {
            try
            {
                SetAppRegistration(ApplicationRegistration.AP01_QuickButton0, false);

                if (watcher_acpi != null)
                {
                    watcher_acpi.Stop();
                }
            }
            catch (ManagementException mgntEX)
            {
                DebugInfoTrace(mgntEX);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Subscribes to every WMIACPIEvent in root\wmi; Start returns at once and events are
        /// raised on a separate thread.
        /// </summary>
        private void MonitorWMIACPIEvent()
        {
            try
            {
                WqlEventQuery query             =   new WqlEventQuery(WMIACPIEventClass);
                ManagementScope eventScope      =   new ManagementScope(WMIACPINamespace);

                this.watcher_acpi               =   new ManagementEventWatcher(eventScope, query);
                this.watcher_acpi.EventArrived  +=  new EventArrivedEventHandler(HandleWMIACPIEvent);
                this.watcher_acpi.Start();
            }
            catch (ManagementException mgntEX)
            {
                DebugInfoTrace(mgntEX);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        private void HandleWMIACPIEvent(object sender, EventArrivedEventArgs e)
        {
            // The EvtBytes property is cast straight to a byte array and passed on; the length
            // check happens in ParseWMIEventData.
            this.mainFrm.ParseWMIEventData((byte[])e.NewEvent.Properties["EvtBytes"].Value);
        }

        /// <summary>
        /// Returns the IOBytes of the first WMIACPI_IO instance found, or null when there is none
        /// or the query throws.
        /// </summary>
        private byte[] ReadWMIACPI_IO()
        {
            try
            {
                ManagementScope scope       =   new ManagementScope(WMIACPINamespace);
                SelectQuery SQuery          =   new SelectQuery(WMIACPIIOClass);
                ManagementObjectSearcher MOS
                    =   new ManagementObjectSearcher(scope, SQuery);

                foreach (ManagementObject MO in MOS.Get())
                {
                    return (byte[])(MO.Properties["IOBytes"].Value);
                }
            }
            catch (ManagementException mgntEX)
            {
                DebugInfoTrace(mgntEX);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }

            return null;
        }

        /// <summary>
        /// Writes the buffer to the first WMIACPI_IO instance and returns true after Put. It
        /// returns false for a wrong length, for no instance, or for any exception, including the
        /// one a null buffer raises on the length check.
        /// </summary>
        private bool WriteWMIACPI_IO(byte[] ioBytes)
        {
            try
            {
                if (ioBytes.GetLength(0) != IOBytesLength)
                {
                    return false;
                }

                SelectQuery sQuery      =   new SelectQuery(WMIACPIIOClass);
                ManagementScope scope   =   new ManagementScope(WMIACPINamespace);
                using (ManagementObjectSearcher MOS
                    =   new ManagementObjectSearcher(scope, sQuery))
                using (ManagementObjectCollection MOC = MOS.Get())
                {
                    foreach (ManagementObject MO in MOC)
                    {
                        using (MO)
                        {
                            MO.SetPropertyValue("IOBytes", ioBytes);
                            MO.Put();
                        }

                        return true;
                    }
                }
            }
            catch (ManagementException mgntEX)
            {
                DebugInfoTrace(mgntEX);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }

            return false;
        }

        /// <summary>
        /// Builds a 128-byte command in which unlisted bytes, DataLength included, stay zero.
        /// Offsets 0 and 1 hold fixed values, 8 the slot's event code, 9 Write, 10 no notification,
        /// and 16 holds 1 to register or 0 to unregister. For an AP01 registration, offset 8 is
        /// 0x09, 9 is 0x03 and 16 is 1; slots without a mapping return before anything is written.
        /// </summary>
        private void SetAppRegistration(ApplicationRegistration req, bool registration)
        {
            try
            {
                byte[]      sendBytes   =   new byte[IOBytesLength];

                sendBytes[(int)InputBufferDataIndex.PasswordID]     =   0x01;
                sendBytes[(int)InputBufferDataIndex.Password]       =   0x10;

                switch (req)
                {
                case ApplicationRegistration.AP01_QuickButton0 :
                    sendBytes[(int)InputBufferDataIndex.Event]      =   (byte)WMIACPI.Event.AP01;
                    break;

                case ApplicationRegistration.AP02_Reserved :
                    sendBytes[(int)InputBufferDataIndex.Event]      =   (byte)WMIACPI.Event.AP02;
                    break;

                case ApplicationRegistration.AP07_DebugConsole :
                    sendBytes[(int)InputBufferDataIndex.Event]      =   (byte)WMIACPI.Event.AP07;
                    break;

                default :
                    return ;
                }
                sendBytes[(int)InputBufferDataIndex.Action]         =   (byte)Action.Write;
                sendBytes[(int)InputBufferDataIndex.Notification]   =   (byte)Notification.NoNotification;

                if (registration)
                {
                    sendBytes[(int)InputBufferDataIndex.Data]       =   1;
                }
                else
                {
                    sendBytes[(int)InputBufferDataIndex.Data]       =   0;
                }

                // Up to five attempts, stopping at the first success; the method returns normally
                // either way.
                for (int i = 0; i < 5; i++)
                {
                    if (WriteWMIACPI_IO(sendBytes))
                    {
                        return;
                    }
                }
            }
            catch (ManagementException mgntEX)
            {
                DebugInfoTrace(mgntEX);
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        /// <summary>
        /// Returns the member name for a known code, so 0x84 gives OneKeyDisplay, and an empty
        /// string for any other byte.
        /// </summary>
        public string ParseServiceKey(byte skey)
        {
            switch (skey)
            {
            case  (byte)ServiceKey.NoServiceKey :
                return ServiceKey.NoServiceKey.ToString();

            case (byte)ServiceKey.VolumeChanged :
                return ServiceKey.VolumeChanged.ToString();

            case (byte)ServiceKey.VolumeUp :
                return ServiceKey.VolumeUp.ToString();

            case (byte)ServiceKey.VolumeDown :
                return ServiceKey.VolumeDown.ToString();

            case (byte)ServiceKey.Mute :
                return ServiceKey.Mute.ToString();

            case (byte)ServiceKey.PlayPause :
                return ServiceKey.PlayPause.ToString();

            case (byte)ServiceKey.Stop :
                return ServiceKey.Stop.ToString();

            case (byte)ServiceKey.Previous :
                return ServiceKey.Previous.ToString();

            case (byte)ServiceKey.Next :
                return ServiceKey.Next.ToString();

            case (byte)ServiceKey.LockKeys :
                return ServiceKey.LockKeys.ToString();

            case (byte)ServiceKey.QuickKey1 :
                return ServiceKey.QuickKey1.ToString();

            case (byte)ServiceKey.QuickKey2 :
                return ServiceKey.QuickKey2.ToString();

            case (byte)ServiceKey.QuickKey3 :
                return ServiceKey.QuickKey3.ToString();

            case (byte)ServiceKey.QuickKey4 :
                return ServiceKey.QuickKey4.ToString();

            case (byte)ServiceKey.OneKeyDisplay :
                return ServiceKey.OneKeyDisplay.ToString();

            default :
                return "";
            }
        }

        /// <summary>
        /// Both overloads drop the message when mainFrm is null.
        /// </summary>
        private void DebugInfoTrace(ManagementException ex)
        {
            if (this.mainFrm != null)
            {
                mainFrm.DebugInfoTrace(ex);
            }
        }

        private void DebugInfoTrace(Exception ex)
        {
            if (this.mainFrm != null)
            {
                mainFrm.DebugInfoTrace(ex);
            }
        }        
    }
}
