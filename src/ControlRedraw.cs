/*
 * Counts nested redraw suspensions per control so that only the outermost pair of calls touches
 * the window. SuspendRedraw sends WM_SETREDRAW with wParam 0 on the first call for a control and
 * raises its count. ResumeRedraw lowers the count, and when it reaches zero it sends WM_SETREDRAW
 * with wParam 1 and invalidates the control and its children. Calls must be paired per control,
 * and the static dictionary holds the counts between them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// ロック機能 系列の拡張メソッド群です。
/// </summary>
public static class ControlRedraw
{
    #region フィールド(vrd_)

    /// <summary>
    /// Win32 message: wParam 0 turns drawing off, and a nonzero wParam turns it back on.
    /// </summary>
    private const int WM_SETREDRAW = 0x000B;

    /// <summary>
    /// 各コントロールのインスタンスに紐づいて描画の停止状態を数値で保持します。
    /// 数値が 0 と等しければ実際に描画が再開され、0 と異なれば描画は停止したままになります。
    /// </summary>
    private static Dictionary<Control, int> redrawSuspendCounts = new Dictionary<Control, int>();

    #endregion

    #region 拡張メソッド(ex_)

    /// <summary>
    /// 再描画を一次停止させます。
    /// </summary>
    public static void SuspendRedraw(this Control inControl)
    {
        //----------------------------------
        // 描画の状態を保持する数値を取得
        //----------------------------------
        int stack = 0;
        if (!redrawSuspendCounts.TryGetValue(inControl, out stack))
        {
            stack = 0;
        }

        // Only the first suspension of a live control sends the message. Nested calls just raise
        // the count, and a disposed control is still counted.
        if (!inControl.IsDisposed && stack == 0)
        {
            //----------------------------------
            // コントロールに対して
            // 描画を停止するメッセージを送る
            //----------------------------------
            Message message = Message.Create(inControl.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            NativeWindow window = NativeWindow.FromHandle(inControl.Handle);
            window.DefWndProc(ref message);
        }

        //----------------------------------
        // 描画の状態を保持する数値を１加算して再代入
        //----------------------------------
        stack += 1;
        redrawSuspendCounts[inControl] = stack;
    }

    /// <summary>
    /// 一次停止させた再描画を再開させます。
    /// </summary>
    public static void ResumeRedraw(this Control inControl)
    {
        //----------------------------------
        // 描画の状態を保持する数値を取得
        //----------------------------------
        int stack = 0;
        if (!redrawSuspendCounts.TryGetValue(inControl, out stack))
        {
            // An unmatched resume is treated as a count of 1, so it drops to 0 and re-enables
            // drawing.
            stack = 1;
        }

        //----------------------------------
        // 描画の状態を保持する数値を１減算して再代入
        //----------------------------------
        stack -= 1;

        if (!inControl.IsDisposed)
        {
            // Example: two suspends store 2. The first resume stores 1 and sends nothing, and the
            // second reaches 0 and repaints.
            if (stack == 0)
            {
                //----------------------------------
                // コントロールに対して
                // 描画を再開するメッセージを送る
                //----------------------------------
                IntPtr wparam = new IntPtr(1);
                Message message = Message.Create(inControl.Handle, WM_SETREDRAW, wparam, IntPtr.Zero);
                NativeWindow window = NativeWindow.FromHandle(inControl.Handle);
                window.DefWndProc(ref message);

                //----------------------------------
                // 画面の再描画を実行
                //----------------------------------
                inControl.Invalidate(true);
            }
        }

        if (stack == 0)
        {
            // Entries are removed at zero, so stored counts are always at least 1.
            redrawSuspendCounts.Remove(inControl);
        }
        else
        {
            redrawSuspendCounts[inControl] = stack;
        }
    }

    #endregion
}
