/*
 * Sets the visual state of a ProgressBar by sending a window message to its handle, with the state
 * number as wParam and zero as lParam. ClassMainDisp uses it to recolour its gauge.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EmgEyeBLE.Main
{
    /// <summary>
    /// ProgressBarの色を変更するBarColorExtension
    /// </summary>
    public static class ModifyProgressBarColor
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern System.IntPtr SendMessage(System.IntPtr hWnd, uint Msg, System.IntPtr w, System.IntPtr l);

        /// <summary>
        /// ProgressBarの色を変更する拡張メソッド
        /// </summary>
        /// <param name="pBar">ProgressBar</param>
        /// <param name="state">状態値</param>
        public static void SetState(this ProgressBar pBar, int state)
        {
            SendMessage(pBar.Handle, 0x0410, (System.IntPtr)state, System.IntPtr.Zero);
        }
    }
}
