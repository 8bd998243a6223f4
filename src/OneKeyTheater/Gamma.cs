/*
 * Reads and writes the gamma ramp of the whole screen through GDI on the screen device context.
 * The constructor reads the current ramp and keeps it as the default, which GetDefaultRamp returns
 * and SetGamma(ushort[]) can write back. The other SetGamma overloads build a ramp from a gamma
 * value, or from gamma, brightness and contrast, and copy one 256-entry curve into all three
 * channels. Failures are logged through the main form and reported as -1 or false.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace OneKeyTheater
{
    class Gamma
    {
        private ushort[] _DefaultRamp;
        MainForm mainFrm = null;
        [DllImport("User32.dll", EntryPoint = "GetDC")]
        public static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("User32.dll", EntryPoint = "ReleaseDC")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hdc);
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceGammaRamp")]
        static extern bool GetDeviceGamma(IntPtr hdc, ushort[] lpRamp);
        [DllImport("gdi32.dll", EntryPoint = "SetDeviceGammaRamp")]
        static extern bool SetDeviceGamma(IntPtr hdc, ushort[] lpRamp);

        /// <summary>
        /// Red, green and blue each hold 256 entries, in that order, 768 in all.
        /// </summary>
        public readonly uint GammaRampLength = 256 * 3;

        public Gamma(MainForm mainFrm)
        {
            try
            {
                this.mainFrm = mainFrm;
                GetGamma(GammaOperation.SaveAsDefault);
            } catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        public enum GammaOperation { GetGammaOnly = 1, SaveAsDefault = 2 };
        public float GetGamma(GammaOperation go)
        {
            float retGamma = -1;
            try
            {
                ushort[] ramp = new ushort[GammaRampLength];
                // A zero window handle gives the device context for the entire screen, and it is
                // released straight after each call.
                IntPtr hdc = GetDC((IntPtr)0);
                bool isRead = GetDeviceGamma(hdc, ramp);
                ReleaseDC((IntPtr)0, hdc);
                if (!isRead)
                {
                    return retGamma;
                }

                // Each channel's estimate averages log(value/65536) / log(index/256) over its
                // nonzero entries. For example, red index 128 gives x = 0.5, and a value of 32768
                // gives y = 0.5, so that entry counts as gamma 1.
                float[] g = new float[3] { 1.0f, 1.0f, 1.0f };
                for (int i = 0; i < 3; i++)
                {
                    float n = 0;
                    int num = 0;
                    for (int j = 256 * i, jLen = j + 256; j < jLen; j++)
                    {
                        if (j != 0 && ramp[j] != 0)
                        {
                            // Gamma = Math.Log(RampValue / 65536) / Math.Log(RampIndex / 256);
                            double x = (double)j % 256 / 256;
                            double y = (double)ramp[j] / 65536;
                            float gg = (float)(Math.Log(y) / Math.Log(x));
                            n += gg;
                            num++;
                        }
                    }
                    // If no entry qualifies, num is 0 and the float division gives NaN rather than
                    // an exception.
                    g[i] = n / num;
                }
                switch (go)
                {
                    case GammaOperation.SaveAsDefault:
                        // The array itself is kept, not a copy. GetGammaOnly reads without
                        // touching the stored default.
                        this._DefaultRamp = ramp;
                        break;
                    case GammaOperation.GetGammaOnly:
                        break;
                }
                // Only the red channel's estimate is returned.
                retGamma = g[0];
            } catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
            return retGamma;
        }
        /// <summary>
        /// Returns the stored array itself, or null when the constructor's read failed.
        /// </summary>
        public ushort[] GetDefaultRamp()
        {
            try
            {
                return this._DefaultRamp;
            } catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
            return null;
        }
        public bool SetGamma(ushort[] ramp)
        {
            bool retIsSucceed = false;
            try
            {
                // A null array or one of the wrong length is rejected without calling GDI, and the
                // result stays false.
                if (ramp != null && ramp.Length == GammaRampLength)
                {
                    IntPtr hdc = GetDC((IntPtr)0);
                    retIsSucceed = SetDeviceGamma(hdc, ramp);
                    ReleaseDC((IntPtr)0, hdc);
                }
            } catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
            return retIsSucceed;
        }
        public bool SetGamma(float gamma)
        {
            bool retIsSucceed = false;
            try
            {
                ushort[] value = new ushort[GammaRampLength];
                for (int i = 0; i < 256; i++)
                {
                    // Entry i becomes ((i+1)/256)^gamma scaled to 65535 and rounded by adding 0.5
                    // before truncation. With gamma 1, i = 127 gives 0.5 * 65535 + 0.5 = 32768,
                    // and i = 255 gives 65535.5, which is clamped to 65535.
                    value[i] = value[i + 256] = value[i + 2 * 256] = (ushort)Math.Min(65535, Math.Max(0, Math.Pow((((float)i + 1) / 256), gamma) * 65535 + 0.5));
                }
                IntPtr hdc = GetDC((IntPtr)0);
                retIsSucceed = SetDeviceGamma(hdc, value);
                ReleaseDC((IntPtr)0, hdc);
            } catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
            return retIsSucceed;
        }
        public bool SetGamma(double gamma, double brightness, double contrast)
        {
            DebugInfoTrace("Gamma: " + gamma + ", " + brightness + ", " + contrast);
            bool retIsSucceed = false;
            try
            {
                ushort[] value = new ushort[GammaRampLength];
                for (int i = 0; i < 256; i++)
                {
                    // The curve is 1 - (1 - f)^gamma. With gamma 2 and i = 51, f = 0.2 becomes 1 -
                    // 0.8^2 = 0.36.
                    double f = (double)i / 255;
                    // At f = 1 the log of zero is undefined, so the top entry skips gamma.
                    if (f != 1)
                    {
                        f = 1 - Math.Exp((Math.Log(1 - f, Math.E) * gamma));
                    }
                    // Contrast scales the distance from mid-grey 0.5, and brightness 1 leaves the
                    // level unchanged, since it shifts by brightness - 1.
                    f = (f - 0.5) * contrast + 0.5;
                    f = f + brightness - 1;
                    if (f < 0) f = 0;
                    if (f > 1) f = 1;
                    // The clamp keeps the byte cast in range. Only the high byte is filled, so f =
                    // 0.36 gives 92 << 8 = 23552, and the top level 255 gives 65280 rather than
                    // 65535.
                    value[i] = value[i + 256] = value[i + 2 * 256] = (ushort)((byte)Math.Round(f * 255) << 8);
                }
                IntPtr hdc = GetDC((IntPtr)0);
                retIsSucceed = SetDeviceGamma(hdc, value);
                ReleaseDC((IntPtr)0, hdc);
            } catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
            return retIsSucceed;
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
