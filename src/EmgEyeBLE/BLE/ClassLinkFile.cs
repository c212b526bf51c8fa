/*
 * Writes two kinds of file: a daily text log in a Log folder under the current directory, and a
 * CSV of recorded EMG samples in the folder held in Conf.Path. Both are opened in append mode with
 * Shift_JIS encoding, and write errors are shown in a message box rather than thrown. SaveEmgData
 * ends a recording: it writes the Save.Pos samples that ClassLinkData collected and turns
 * State.Save off.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EmgEyeBLE.BLE
{
    class ClassLinkFile
    {
        //ログ保存先パス
        private void GetLogPath(ref string strPath)
        {
            //宣言
            DateTime dt = DateTime.Today;
            // The folder follows the process's current directory, which need not be the
            // executable's folder. CreateDirectory does nothing if the folder already exists.
            string CurDir = Directory.GetCurrentDirectory();

            //フォルダ作成
            Directory.CreateDirectory(CurDir + @"\Log");

            //アプリの配置場所に日付毎のログ生成
            strPath = CurDir + @"\Log\" + dt.ToString("yyyyMMdd") + "_Graph.Log";
        }

        //ログ保存
        public void SaveLogData(string strText)
        {
            //宣言
            string strFile = "";
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
            DateTime dt = DateTime.Now;

            //ログ保存先パス
            GetLogPath(ref strFile);
            // GetLogPath runs before this try, so an error creating the folder reaches the caller
            // instead of the message box.
            try
            {
                //ファイルに追加書き込み
                using (StreamWriter sw = new StreamWriter(strFile, true, enc))
                {
                    // Format "F" is the current culture's full date and long time pattern.
                    sw.WriteLine("[" + dt.ToString("F") + "] >> " + strText);
                }
            }
            catch (Exception e)
            {
                //エラー出力
                MessageBox.Show(e.Message, "ログエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //EMGログ保存先パス
        private void GetEmgDataPath(ref ClassLinkSturct.DevInfo stDev, ref string strPath)
        {
            //宣言
            DateTime dt = DateTime.Now;

            //配置場所にログ生成
            strPath = stDev.State.Conf.Path + @"\" +dt.ToString("yyyyMMddHHmmss") + "_EMGData.csv";
        }

        //EMGログ保存(ヘッダ)
        private void SaveEmgHeader(ref StreamWriter swFile, ref ClassLinkSturct.DevInfo stDev)
        {
            DateTime dt = DateTime.Now;

            // Three header lines come before the samples: the save date and time, a label row, and
            // the gain, frequency and mode display texts.
            swFile.WriteLine("EMGデータ" + "," + dt.ToString("d") + "," + dt.ToString("T"));
            swFile.WriteLine("増幅率" + "," + "サンプリング周波数" + "," + "RMS（時定数）");
            swFile.WriteLine(stDev.State.Conf.Gain.Text + "," + stDev.State.Conf.Freq.Text + "," + stDev.State.Conf.Mode.Text);
        }

        //EMGログ保存(データ)
        private void SaveEmgData(ref StreamWriter swFile, ref ClassLinkSturct.DevInfo stDev)
        {
            // Only the first Save.Pos entries are written, one value per line.
            for (int i = 0; i < stDev.Recv.Save.Pos; i++)
            {
                //ファイルに追加書き込み
                swFile.WriteLine(stDev.Recv.Save.Data[i]);
            }
        }

        //EMGログ保存
        public void SaveEmgData(ref ClassLinkSturct.DevInfo stDev)
        {
            //宣言
            string strPath = "";
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");

            //保存フラグチェック
            if (stDev.State.Save == false)
            {
                //保存位置を初期化
                stDev.Recv.Save.Pos = 0;
                // With no recording active, the position is reset so the next recording starts at
                // index 0. After a successful write, Pos is reset only by a later call made while
                // Save is false.
                return;
            }
            // Save is cleared before writing, so recording stops even if the file cannot be
            // created.
            stDev.State.Save = false;

            //ファイルに保存
            GetEmgDataPath(ref stDev, ref strPath);
            // The file name has one-second resolution, so two saves in the same second append to
            // one file.
            try
            {
                //ファイル作成
                StreamWriter sw = new StreamWriter(strPath, true, enc);
                try
                {
                    //ヘッダ
                    SaveEmgHeader(ref sw, ref stDev);

                    //データ
                    SaveEmgData(ref sw, ref stDev);
                }
                finally
                {
                    //ファイルクローズ
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                //エラー出力
                MessageBox.Show(e.Message, "ログエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
