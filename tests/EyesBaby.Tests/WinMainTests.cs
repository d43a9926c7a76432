/*
 * Drives the one WinMain window through xunit tests that run one after another, each starting from
 * the state the previous one left: settings saved before the first show, a rest cycle still
 * ticking, the adjuster open, and at the end a closed program. Menu items are found by Name in the
 * picture box's context menu. Private fields and protected mouse handlers are reached by
 * reflection. Timer-driven changes are awaited by pumping the message loop until a condition holds
 * or five seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// WinMain is one window for the whole process: its handle and timers belong to the one thread that
// runs every test, in the order they are written.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace EyesBaby.Tests
{
    /// <summary>
    /// Sorts test cases by the metadata token of their method, which for methods of one class
    /// follows the order they appear in the file, so later tests can rely on what earlier ones
    /// leave behind.
    /// </summary>
    public class InWrittenOrder : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.ToRuntimeMethod().MetadataToken);
        }
    }

    /// <summary>
    /// The orderer is named by full type name and assembly name as strings, so renaming its
    /// namespace, class or the test assembly needs this attribute changed too.
    /// </summary>
    [TestCaseOrderer("EyesBaby.Tests.InWrittenOrder", "EyesBaby.Tests")]
    public class WinMainTests
    {
        /// <summary>
        /// The static initializer runs Start once, on first use of the class, so every test shares
        /// this window and the settings saved there.
        /// </summary>
        private static readonly WinMain win = Start();

        /// <summary>
        /// Saves the settings that the next start reads, then shows the window as Application.Run
        /// does. "0" minutes gives one-second phases.
        /// </summary>
        private static WinMain Start()
        {
            ConfigHelper.AutoHideMinute = "0";
            ConfigHelper.AutoShowMinute = "0";
            ConfigHelper.IsWinMax = true;
            ConfigHelper.IsOpenWinScreenAdjust = true;
            // The adjuster test expects this as the colour with red 0x2e, green 0x5e and blue 0x8c
            // at full alpha.
            ConfigHelper.WinForeColor = "ff2e5e8c";
            // Calling Show instead of Application.Run keeps this thread free to drive messages
            // itself through PumpUntil; the form's Load runs on this first Show.
            WinMain.GetInstance.Show();
            return WinMain.GetInstance;
        }

        private static PictureBox Picture
        {
            // The context menu and the countdown label hang off this picture box, not the form, so
            // every lookup below starts here.
            get { return (PictureBox)win.Controls["pictureBox1"]; }
        }

        private static T Item<T>(string name, string subItem = null) where T : ToolStripItem
        {
            ToolStripItem item = Picture.ContextMenuStrip.Items[name];
            // With subItem, the named item is treated as a menu and its drop-down is searched, so
            // both levels go by Name, as in Item<ToolStripTextBox>("定时设置ToolStripMenuItem",
            // "txtHideMinute").
            return (T)(subItem == null ? item : ((ToolStripMenuItem)item).DropDownItems[subItem]);
        }

        private static T Field<T>(string name)
        {
            // A wrong field name makes GetField return null and this call throw
            // NullReferenceException; a wrong T throws InvalidCastException.
            return (T)typeof(WinMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(win);
        }

        private static void Raise(Control control, string method, MouseEventArgs e)
        {
            // Looks up the protected On... method on Control and invokes it, which dispatches to
            // any override, so the handler gets exactly these MouseEventArgs without real input.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static void PumpUntil(Func<bool> done, double seconds = 5)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked before each pump, so one that is already true returns at
            // once; otherwise the test fails with "timed out" after the given seconds.
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                // Lets WinForms timers and fades on this thread fire while the test waits.
                Application.DoEvents();
                // The short sleep keeps the loop from spinning at full CPU between timer ticks.
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void StartSetsUpTheWindowMenusAndSavedSettings()
        {
            Assert.Equal(FormBorderStyle.None, win.FormBorderStyle);
            Assert.True(win.TopMost);
            Assert.False(win.ShowInTaskbar);
            // Only the prefix is checked, because the tray text later carries the countdown, as
            // the rest cycle test shows.
            Assert.StartsWith("EyesBaby", Field<NotifyIcon>("nicoMain").Text);
            // Load ran once: each method once, 黑屏 checked and shown.
            string[] methods = Item<ToolStripMenuItem>("选择方法ToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).OrderBy(t => t).ToArray();
            // Both lists are sorted, so only the set of names counts, not menu order; a method
            // added twice would show as an extra entry.
            Assert.Equal(new[] { "黑屏", "眼珠运动法", "眨眼法", "热冷敷交替法", "眼睛体操", "看远近法" }.OrderBy(t => t), methods);
            Assert.True(Item<ToolStripMenuItem>("选择方法ToolStripMenuItem", "黑屏").Checked);
            // The 黑屏 picture is checked by one pixel: its top-left must be opaque black.
            Assert.Equal(Color.Black.ToArgb(), ((Bitmap)Picture.Image).GetPixel(0, 0).ToArgb());
            // The saved settings are read back, and the cycle begins hidden.
            Assert.Equal("0", Item<ToolStripTextBox>("定时设置ToolStripMenuItem", "txtHideMinute").Text);
            Assert.Equal("0", Item<ToolStripTextBox>("定时设置ToolStripMenuItem", "txtShowMinute").Text);
            // Checked reflects IsWinMax, which Start saved as true.
            Assert.True(Item<ToolStripMenuItem>("强制休息ToolStripMenuItem").Checked);
            // The toggle reads 关闭 while the adjuster is open, since IsOpenWinScreenAdjust was
            // saved as true.
            Assert.Equal("关闭", Item<ToolStripMenuItem>("tsmiColorAdjust", "tsmiIsOpen").Text);
            Assert.True(Field<WinScreenAdjust>("winAdjust").Visible);
            // 显示 means the window begins in its hidden phase, which is why the rest cycle test
            // first waits for the label to appear.
            Assert.Equal("显示", Item<ToolStripMenuItem>("隐藏ToolStripMenuItem").Text);
        }

        [Fact]
        public void RestCycleShowsTheCountdownThenHidesAgain()
        {
            ToolStripItem status = Item<ToolStripItem>("tsmiMsg");
            ToolStripItem hideItem = Item<ToolStripItem>("隐藏ToolStripMenuItem");
            Control label = Picture.Controls["lblMsg"];
            NotifyIcon tray = Field<NotifyIcon>("nicoMain");
            // With both phases at 0 minutes the first switch comes within the five seconds
            // PumpUntil allows.
            PumpUntil(() => label.Visible);
            Assert.Equal("距显示还有 0 秒。", status.Text);
            Assert.Equal("隐藏", hideItem.Text);
            // Waits for the switch back to hidden; the label keeps its last countdown value, 0,
            // and status and tray turn to counting toward hiding.
            PumpUntil(() => !label.Visible);
            Assert.Equal("0", label.Text);
            Assert.Equal("距隐藏还有 0 秒。", status.Text);
            // The tray text is the name, a \n\r break, then 提醒: and the status line, so the prefix
            // check in the first test still holds.
            Assert.Equal("EyesBaby\n\r提醒:距隐藏还有 0 秒。", tray.Text);
            Assert.Equal("显示", hideItem.Text);
            // Ends in the show phase, leaving the cycle running into the next tests.
            PumpUntil(() => label.Visible);
        }

        [Fact]
        public void ChoosingAMethodShowsItsPictureAndAdvice()
        {
            ToolStripMenuItem method = Item<ToolStripMenuItem>("选择方法ToolStripMenuItem", "眨眼法");
            method.PerformClick();
            // A separate ResourceManager on the same base name reads the expected bitmap by name,
            // and only the top-left pixel is compared.
            Bitmap expected = (Bitmap)new ResourceManager("EyesBaby.Properties.Resources", typeof(WinMain).Assembly).GetObject("眨眼法");
            Assert.Equal(expected.GetPixel(0, 0), ((Bitmap)Picture.Image).GetPixel(0, 0));
            Assert.StartsWith("头向后仰并不停的眨眼", method.ToolTipText);
            // The picture's tooltip must carry the same advice text as the chosen menu item.
            Assert.Equal(method.ToolTipText, Field<ToolTip>("tipMain").GetToolTip(Picture));
        }

        [Fact]
        public void TimerSettingsSaveCleanNumbersAndRefuseText()
        {
            ToolStripTextBox hideBox = Item<ToolStripTextBox>("定时设置ToolStripMenuItem", "txtHideMinute");
            ToolStripTextBox showBox = Item<ToolStripTextBox>("定时设置ToolStripMenuItem", "txtShowMinute");
            // Spaces and leading zeros are dropped before saving: " 02" is stored as "2" and "3 "
            // as "3".
            hideBox.Text = " 02";
            showBox.Text = "3 ";
            Assert.Equal("2", ConfigHelper.AutoHideMinute);
            Assert.Equal("3", ConfigHelper.AutoShowMinute);

            // The prompt is modal: a timer on this thread reads and closes each one. Under Mono the
            // handler runs twice for one change, the second time at the next change of the box.
            string prompt = null;
            // A WinForms timer still ticks on this thread inside the prompt's modal loop, so it
            // can reach the prompt while the Text setter is blocked in it.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    // The prompt text is read from a private field of the runtime's own message
                    // box form by reflection.
                    prompt = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }
            };
            closer.Start();
            hideBox.Text = "二";
            // This runs only after the closer has shut the prompt, since the setter above returns
            // once the modal box ends.
            Assert.Equal("请输入数字！", prompt);
            Assert.Equal("2", ConfigHelper.AutoHideMinute);
            // The show phase left running by the rest cycle ends, and the hidden phase takes the
            // last saved minutes rather than the refused text.
            PumpUntil(() => Item<ToolStripItem>("tsmiMsg").Text == "距显示还有 120 秒。");
            // Puts the hide phase back to 0 minutes so the tests after this one do not wait
            // minutes for a switch.
            hideBox.Text = "0";
            showBox.Text = "5";
            // Stopped only after the restoring changes, so any prompt they bring up is still
            // closed.
            closer.Stop();
        }

        [Fact]
        public void ForcedRestModeFlipsAndIsSaved()
        {
            ToolStripMenuItem forced = Item<ToolStripMenuItem>("强制休息ToolStripMenuItem");
            // Each click flips Checked and saves IsWinMax at once; two clicks return to the state
            // Start saved.
            forced.PerformClick();
            Assert.False(forced.Checked);
            Assert.False(ConfigHelper.IsWinMax);
            forced.PerformClick();
            Assert.True(forced.Checked);
            Assert.True(ConfigHelper.IsWinMax);
        }

        [Fact]
        public void HideAndShowFadeThePicture()
        {
            ToolStripItem hideItem = Item<ToolStripItem>("隐藏ToolStripMenuItem");
            // Clicking while the item reads 显示 shows the window and relabels it 隐藏; the fade is
            // awaited until Opacity is exactly 1.
            hideItem.PerformClick();
            Assert.Equal("隐藏", hideItem.Text);
            PumpUntil(() => win.Opacity == 1);
            hideItem.PerformClick();
            Assert.Equal("显示", hideItem.Text);
            // Fades back out, leaving the window hidden for the tests after this one.
            PumpUntil(() => win.Opacity <= 0);
        }

        [Fact]
        public void ForegroundAdjusterClosesAndOpensInTheSavedColour()
        {
            ToolStripMenuItem open = Item<ToolStripMenuItem>("tsmiColorAdjust", "tsmiIsOpen");
            ToolStripItem setColor = Item<ToolStripItem>("tsmiColorAdjust", "tsmiSetColor");
            WinScreenAdjust adjuster = Field<WinScreenAdjust>("winAdjust");
            // Closing hides the adjuster, relabels the toggle 打开, disables colour setting and
            // saves false.
            open.PerformClick();
            Assert.False(adjuster.Visible);
            Assert.Equal("打开", open.Text);
            Assert.False(setColor.Enabled);
            Assert.False(ConfigHelper.IsOpenWinScreenAdjust);
            open.PerformClick();
            Assert.True(adjuster.Visible);
            // Reopening applies the saved WinForeColor and covers the primary screen again.
            Assert.Equal(Color.FromArgb(0x2e, 0x5e, 0x8c).ToArgb(), adjuster.BackColor.ToArgb());
            Assert.Equal(Screen.PrimaryScreen.Bounds, adjuster.Bounds);
            Assert.Equal("关闭", open.Text);
            Assert.True(setColor.Enabled);
            Assert.True(ConfigHelper.IsOpenWinScreenAdjust);
        }

        [Fact]
        public void WheelZoomsAndLeftDragMovesTheWindow()
        {
            Control label = Picture.Controls["lblMsg"];
            win.Size = new Size(300, 200);
            // One notch of +120 grows each side by 120: 300x200 becomes 420x320, and the label is
            // centred again in the new size.
            Raise(win, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(new Size(420, 320), win.Size);
            Assert.Equal(new Point((420 - label.Width) / 2, (320 - label.Height) / 2), label.Location);
            // A notch of -120 shrinks by the same amount, back to 300x200.
            Raise(win, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Assert.Equal(new Size(300, 200), win.Size);
            win.Size = new Size(200, 100);
            // At 200x100 a notch down leaves the size as it is.
            Raise(win, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Assert.Equal(new Size(200, 100), win.Size);

            // The drag follows Cursor.Position, not the event coordinates, which stay at 10,10
            // throughout: moving the cursor from 300,300 to 340,320 moves the window by 40,20.
            Cursor.Position = new Point(300, 300);
            Raise(Picture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Raise(Picture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10, 10, 0));
            Point grabbed = win.Location;
            Cursor.Position = new Point(340, 320);
            Raise(Picture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10, 10, 0));
            Assert.Equal(new Point(grabbed.X + 40, grabbed.Y + 20), win.Location);
            Raise(Picture, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            // After the button is released, a move with no button pressed leaves the window where
            // the drag put it.
            Cursor.Position = new Point(400, 400);
            Raise(Picture, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
            Assert.Equal(new Point(grabbed.X + 40, grabbed.Y + 20), win.Location);
        }

        [Fact]
        public void CommandKeysAreSwallowed()
        {
            // Alt+F4 arrives as a system key-down for F4; PreProcessMessage returning true means
            // the form consumed it before it could close the window.
            Message altF4 = Message.Create(win.Handle, 0x0104 /* WM_SYSKEYDOWN */, (IntPtr)Keys.F4, IntPtr.Zero);
            Assert.True(win.PreProcessMessage(ref altF4));
        }

        [Fact]
        public void ExitClosesTheProgramAndRemovesTheTrayIcon()
        {
            bool trayGone = false;
            // Disposed fires when the tray icon is disposed, which takes it out of the tray.
            Field<NotifyIcon>("nicoMain").Disposed += (sender, e) => trayGone = true;
            // Held from before the exit so its disposal can be checked afterwards.
            ToolStripItem hideBox = Item<ToolStripItem>("定时设置ToolStripMenuItem", "txtHideMinute");
            // Written last so it runs last, because it disposes the window every other test
            // shares.
            Item<ToolStripItem>("退出ToolStripMenuItem").PerformClick();
            Assert.True(win.IsDisposed);
            Assert.True(trayGone);
            // Nothing is left to a finalizer that would fail once the program has gone.
            Assert.True(hideBox.IsDisposed);
        }
    }
}
