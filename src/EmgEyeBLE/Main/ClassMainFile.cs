/*
 * Reads and writes the program's settings in an ini file through the Win32 private profile
 * functions. CheckConfExist loads the folder path and rate into the device record, and may fill a
 * combo with a six-item list. ReadParamConf reloads the path and rate only when linked and fills
 * the settings controls. It takes gain, frequency and mode from values already held in the record.
 * SaveParamConf writes back only the path and rate.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using EmgEyeBLE.BLE;

namespace EmgEyeBLE.Main
{
    class ClassMainFile
    {
        /// <summary>
        /// With no CharSet given, strings are marshalled as ANSI and the call binds to the ANSI
        /// form of the function.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString")]
        public static extern UInt32 GetPrivateProfileString(
            string  lpAppName,
            string  lpKeyName,
            string  lpDefault,
            StringBuilder   lpReturnedString,
            UInt32  nSize,
            string  lpFileName);

        /// <summary>
        /// This binds the ANSI export explicitly and takes a byte buffer, so the text arrives as
        /// raw bytes for the caller to decode.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern UInt32 GetPrivateProfileStringByByteArray(
            string lpAppName,      // セクション名
            string lpKeyName,      // キー名
            string lpDefault,      // キーが無い場合に返す初期値
            Byte[] lpReturnedString, // 取得した文字列を格納するバッファ
            UInt32 nSize,          // lpReturnedStringバッファのサイズ
            string lpFileName);    // INI ファイルの名前

        /// <summary>
        /// Returns the key's integer value, or nDefault when the key is missing.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileInt")]
        public static extern UInt32 GetPrivateProfileInt(
            string  lpAppName,
            string  lpKeyName,
            Int32   nDefault,
            string  lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileString")]
        public static extern UInt32 WritePrivateProfileString(
            string  lpAppName,
            string  lpKeyName,
            string  lpString,
            string  lpFileName);
                
        private void GetConfPath(ref String strPath)
        {
            // The file is looked up in the current working directory, so its location follows that
            // directory.
            strPath = System.IO.Directory.GetCurrentDirectory() + "\\EmgEyeBLE.ini";
        }

        public void CheckConfExist(ref ClassLinkSturct.DevInfo stDev, ref ComboBox Combo)
        {
            String        strPath = "";
            StringBuilder strBuff = new StringBuilder(1024);

            GetConfPath(ref strPath);

            // With no ini file, the user is prompted and the record keeps its existing path and
            // rate.
            if(false == File.Exists(strPath))
            {
                MessageBox.Show("環境設定を行ってください", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            // A missing key yields the working directory as the path. The buffer holds up to 1024
            // characters, including the terminator.
            GetPrivateProfileString(ConfDef.INI_SEC_BLE,
                                    ConfDef.INI_KEY_PATH,
                                    System.IO.Directory.GetCurrentDirectory(),
                                    strBuff, Convert.ToUInt32(strBuff.Capacity),
                                    strPath);

            stDev.State.Conf.Path = strBuff.ToString();

            stDev.State.Conf.Rate = (int)GetPrivateProfileInt(ConfDef.INI_SEC_BLE,
                                                              ConfDef.INI_KEY_RATE,
                                                              0,
                                                              strPath);

            GetPrivateProfileString(ConfDef.INI_SEC_BLE,
                                    ConfDef.INI_KEY_TENTH,
                                    "False",
                                    strBuff, Convert.ToUInt32(strBuff.Capacity),
                                    strPath);

            // The comparison is exact and case-sensitive, so only the text "True" swaps in the
            // six-item list. Otherwise the combo keeps its items.
            if("True" == strBuff.ToString())
            {
                Combo.Items.Clear();
                Combo.Items.Add("x50");
                Combo.Items.Add("x100");
                Combo.Items.Add("x250");
                Combo.Items.Add("x500");
                Combo.Items.Add("x750");
                Combo.Items.Add("x1000");
                Combo.Refresh();
            }
        }

        public void ReadParamConf(ref TextBox Text, ref ComboBox ComboGain, ref ComboBox ComboFreq, ref ComboBox ComboMode, ref ComboBox ComboFrameRate,
                                  ref ClassLinkSturct.DevInfo stDev)
        {
            String        strPath = "";
            StringBuilder strBuff = new StringBuilder(1024);
            
            // Nothing is loaded or shown until the device is linked.
            if(LinkDef.SYSTEM_LINK_ON != stDev.State.Link)
            {
                return;
            }

            GetConfPath(ref strPath);
            
            GetPrivateProfileString(ConfDef.INI_SEC_BLE,
                                    ConfDef.INI_KEY_PATH,
                                    System.IO.Directory.GetCurrentDirectory(),
                                    strBuff, Convert.ToUInt32(strBuff.Capacity),
                                    strPath);

            stDev.State.Conf.Path = strBuff.ToString();

            // Rate falls back to 0 when the key is missing, and that selects the first frame-rate
            // item.
            stDev.State.Conf.Rate = (int)GetPrivateProfileInt(ConfDef.INI_SEC_BLE,
                                                              ConfDef.INI_KEY_RATE,
                                                              0,
                                                              strPath);

            Text.Text = stDev.State.Conf.Path;

            // Gain and Freq values are 1-based, and Mode uses the code scheme from GetDispConf, so
            // mode 8 selects index 1. Each value must map to an existing item.
            ComboGain.SelectedIndex = stDev.State.Conf.Gain.Value - 1;

            ComboFreq.SelectedIndex = stDev.State.Conf.Freq.Value - 1;

            if(stDev.State.Conf.Mode.Value == 0)
            {
                ComboMode.SelectedIndex = stDev.State.Conf.Mode.Value;
            }
            else
            {
                ComboMode.SelectedIndex = stDev.State.Conf.Mode.Value - 7;
            }

            ComboFrameRate.SelectedIndex = stDev.State.Conf.Rate;

            // Captions are read from the selected items so they match the indexes just set.
            stDev.State.Conf.Gain.Text = ComboGain.SelectedItem.ToString();
            stDev.State.Conf.Freq.Text = ComboFreq.SelectedItem.ToString();
            stDev.State.Conf.Mode.Text = ComboMode.SelectedItem.ToString();
        }

        public void SaveParamConf(ref ClassLinkSturct.DevInfo stDev)
        {
            String        strPath = "";

            GetConfPath(ref strPath);

            // Only the path and rate are written to the file; gain, frequency and mode are not.
            WritePrivateProfileString(ConfDef.INI_SEC_BLE, ConfDef.INI_KEY_PATH, stDev.State.Conf.Path, strPath);
            WritePrivateProfileString(ConfDef.INI_SEC_BLE, ConfDef.INI_KEY_RATE, stDev.State.Conf.Rate.ToString(), strPath);
        }

    }
}
