/*
 * Runs an eye-rest reminder from the tray: a borderless, topmost window showing an exercise
 * picture fades in and out on a repeating schedule. Load restores settings from ConfigHelper,
 * builds the method menu and starts the first hidden phase through IsShow. IsShow's one-second
 * countdown timers then hand control back and forth between hidden and shown phases, updating the
 * tray text and an on-picture counter as they go. ShowWin and HideWin fade the window by stepping
 * Opacity on 100 ms timers, and they keep the hide/show menu text in step; both the menu handler
 * and the fade-in read that text as shared state. Menu handlers write changed settings straight
 * back to ConfigHelper, and the same menu opens, closes and colors the separate screen adjuster
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EyesBaby.Properties;
namespace EyesBaby
{
    public class WinMain : Form
    {
        #region 清理所有正在使用的资源。
        /// <summary>
        /// Disposing the container also releases the tray icon, the menu and the timing drop-down,
        /// because the constructor adds them to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// The one instance is built when the type is first used, and the constructor is private,
        /// so GetInstance always returns this same form.
        /// </summary>
        private static readonly WinMain _winMain = new WinMain();
        public static WinMain GetInstance
        {
            get
            {
                return _winMain;
            }
        }
        private PictureBox pictureBox1;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private IContainer components = null;
        private ToolStripMenuItem 选择方法ToolStripMenuItem;
        private NotifyIcon nicoMain;
        private ToolStripMenuItem 隐藏ToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolTip tipMain;
        private ToolStripMenuItem 定时设置ToolStripMenuItem;
        private ToolStripMenuItem 自动隐藏时间ToolStripMenuItem;
        private ToolStripTextBox txtHideMinute;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 显示时间ToolStripMenuItem;
        private ToolStripTextBox txtShowMinute;
        private ToolStripMenuItem 强制休息ToolStripMenuItem;
        private Label lblMsg;
        private ToolStripMenuItem tsmiMsg;
        private ToolStripMenuItem tsmiColorAdjust;
        private ToolStripMenuItem tsmiIsOpen;
        private ToolStripMenuItem tsmiSetColor;
        private ColorDialog colColorAdjust;

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WinMain));
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.选择方法ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.定时设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自动隐藏时间ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtHideMinute = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.显示时间ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtShowMinute = new System.Windows.Forms.ToolStripTextBox();
            this.强制休息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.隐藏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiColorAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIsOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetColor = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nicoMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tipMain = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.colColorAdjust = new System.Windows.Forms.ColorDialog();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.选择方法ToolStripMenuItem,
            this.定时设置ToolStripMenuItem,
            this.强制休息ToolStripMenuItem,
            this.tsmiMsg,
            this.隐藏ToolStripMenuItem,
            this.tsmiColorAdjust,
            this.退出ToolStripMenuItem});
            this.cmsMain.Name = "contextMenuStrip1";
            this.cmsMain.Size = new System.Drawing.Size(179, 158);
            this.cmsMain.VisibleChanged += new System.EventHandler(this.contextMenuStrip1_VisibleChanged);
            // 
            // 选择方法ToolStripMenuItem
            // 
            this.选择方法ToolStripMenuItem.Name = "选择方法ToolStripMenuItem";
            this.选择方法ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.选择方法ToolStripMenuItem.Text = "选择方法";
            this.选择方法ToolStripMenuItem.Click += new System.EventHandler(this.选择方法ToolStripMenuItem_Click);
            // 
            // 定时设置ToolStripMenuItem
            // 
            this.定时设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.自动隐藏时间ToolStripMenuItem,
            this.txtHideMinute,
            this.toolStripSeparator1,
            this.显示时间ToolStripMenuItem,
            this.txtShowMinute});
            this.定时设置ToolStripMenuItem.Name = "定时设置ToolStripMenuItem";
            this.定时设置ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.定时设置ToolStripMenuItem.Text = "定时设置";
            // 
            // 自动隐藏时间ToolStripMenuItem
            // 
            this.自动隐藏时间ToolStripMenuItem.Name = "自动隐藏时间ToolStripMenuItem";
            this.自动隐藏时间ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.自动隐藏时间ToolStripMenuItem.Text = "自动隐藏时间(分钟)";
            // 
            // txtHideMinute
            // 
            this.txtHideMinute.Name = "txtHideMinute";
            this.txtHideMinute.Size = new System.Drawing.Size(100, 21);
            this.txtHideMinute.Text = "30";
            this.txtHideMinute.TextChanged += new System.EventHandler(this.txtHideMinute_TextChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // 显示时间ToolStripMenuItem
            // 
            this.显示时间ToolStripMenuItem.Name = "显示时间ToolStripMenuItem";
            this.显示时间ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.显示时间ToolStripMenuItem.Text = "显示时间(分钟)";
            // 
            // txtShowMinute
            // 
            this.txtShowMinute.Name = "txtShowMinute";
            this.txtShowMinute.Size = new System.Drawing.Size(100, 21);
            this.txtShowMinute.Text = "5";
            this.txtShowMinute.TextChanged += new System.EventHandler(this.txtShowMinute_TextChanged);
            // 
            // 强制休息ToolStripMenuItem
            // 
            this.强制休息ToolStripMenuItem.Name = "强制休息ToolStripMenuItem";
            this.强制休息ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.强制休息ToolStripMenuItem.Text = "强制休息模式";
            this.强制休息ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.强制休息ToolStripMenuItem_CheckedChanged);
            this.强制休息ToolStripMenuItem.Click += new System.EventHandler(this.强制休息ToolStripMenuItem_Click);
            // 
            // tsmiMsg
            // 
            this.tsmiMsg.Name = "tsmiMsg";
            this.tsmiMsg.Size = new System.Drawing.Size(178, 22);
            // 
            // 隐藏ToolStripMenuItem
            // 
            this.隐藏ToolStripMenuItem.Name = "隐藏ToolStripMenuItem";
            this.隐藏ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.隐藏ToolStripMenuItem.Text = "隐藏";
            this.隐藏ToolStripMenuItem.Click += new System.EventHandler(this.隐藏ToolStripMenuItem_Click);
            // 
            // tsmiColorAdjust
            // 
            this.tsmiColorAdjust.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiIsOpen,
            this.tsmiSetColor});
            this.tsmiColorAdjust.Name = "tsmiColorAdjust";
            this.tsmiColorAdjust.Size = new System.Drawing.Size(178, 22);
            this.tsmiColorAdjust.Text = "Windows 前景调节器";
            // 
            // tsmiIsOpen
            // 
            this.tsmiIsOpen.Name = "tsmiIsOpen";
            this.tsmiIsOpen.Size = new System.Drawing.Size(152, 22);
            this.tsmiIsOpen.Text = "打开";
            this.tsmiIsOpen.Click += new System.EventHandler(this.tsmiIsOpen_Click);
            // 
            // tsmiSetColor
            // 
            this.tsmiSetColor.Enabled = false;
            this.tsmiSetColor.Name = "tsmiSetColor";
            this.tsmiSetColor.Size = new System.Drawing.Size(152, 22);
            this.tsmiSetColor.Text = "设置颜色";
            this.tsmiSetColor.Click += new System.EventHandler(this.tsmiSetColor_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // nicoMain
            // 
            this.nicoMain.ContextMenuStrip = this.cmsMain;
            this.nicoMain.Icon = ((System.Drawing.Icon)(resources.GetObject("nicoMain.Icon")));
            this.nicoMain.Text = "EyesBaby";
            this.nicoMain.Visible = true;
            this.nicoMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem2.Text = "11";
            // 
            // pictureBox1
            // 
            this.pictureBox1.ContextMenuStrip = this.cmsMain;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::EyesBaby.Properties.Resources.黑屏;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(292, 266);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.BackColor = System.Drawing.SystemColors.Control;
            this.lblMsg.Font = new System.Drawing.Font("宋体", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(33, 101);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 64);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Visible = false;
            // 
            // colColorAdjust
            // 
            this.colColorAdjust.AnyColor = true;
            this.colColorAdjust.FullOpen = true;
            // 
            // WinMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WinMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EyesBaby";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form1_PreviewKeyDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows 窗体设计器生成的代码
        bool isMouseDown = false;//鼠标是否按下
        Point mouseOffset;//记录鼠标指针的坐标
        /// <summary>
        /// Remaining seconds of the hidden and shown phases; the tick handlers count them down and
        /// IsShow resets them.
        /// </summary>
        int iHideSecond = 0;
        int iShowSecond = 0;

        /// <summary>
        /// Separate window toggled by tsmiIsOpen_Click; its BackColor is the color chosen in
        /// colColorAdjust and saved to ConfigHelper.
        /// </summary>
        private WinScreenAdjust winAdjust = new WinScreenAdjust();//窗口前景调节器

        private WinMain()
        {
            InitializeComponent();
            // The window never appears in the taskbar, so the tray icon and its menu are the only
            // way to reach it once it is hidden.
            this.ShowInTaskbar = false;
            // Mono's NotifyIcon(IContainer) and ContextMenuStrip(IContainer) do not add themselves
            // to the container, nor does a menu item dispose its drop-down, so closing the form
            // would leave them to finalizers that fail at exit.
            components.Add(nicoMain);
            components.Add(cmsMain);
            components.Add(定时设置ToolStripMenuItem.DropDown);
        }

        #region 创建窗体
        private void Form1_Load(object sender, EventArgs e)
        {
            this.Hide();
            this.FormBorderStyle = FormBorderStyle.None;
            // With white as the transparency key, white parts of the form are see-through, and the
            // picture box's transparent background joins them.
            this.TransparencyKey = Color.White;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            this.pictureBox1.BackColor = Color.Transparent;
            // Hashtable does not keep insertion order, so the menu order may differ from the order
            // of these lines. Each key is both the menu text and the resource name that item_Click
            // loads, and each value becomes the tooltip.
            Hashtable htItem = new Hashtable();
            htItem.Add("黑屏", "黑屏");
            htItem.Add("眼珠运动法", "头向上下左右旋转时，眼珠也跟着一起移动。");
            htItem.Add("眨眼法", "头向后仰并不停的眨眼，使血液畅通。眼睛轻微疲劳时，只要做2~3次眨眼运动即可。");
            htItem.Add("热冷敷交替法", "一条毛巾浸比洗澡水还要热一点的热水，另一条毛巾浸加了冰块的冷水，先把热毛巾放在眼睛上约五分钟，然后再放冷毛巾五分钟。");
            htItem.Add("眼睛体操", "中指指向眼窝和鼻梁间，手掌盖脸来回摩擦五分钟。然后脖子各项左右慢慢移动，接着闭上双眼，握拳轻敲后颈部十下。");
            htItem.Add("看远近法", "看远方三分钟，再看手掌1~2分钟，然后再看远方。这样远近交换几次，可以有效消除眼睛疲劳。");
            foreach (DictionaryEntry item in htItem)
            {
                ToolStripMenuItem tmi = new ToolStripMenuItem();
                tmi.Text = item.Key.ToString();
                tmi.Name = item.Key.ToString();
                tmi.ToolTipText = item.Value.ToString();
                tmi.Click += new EventHandler(item_Click);
                选择方法ToolStripMenuItem.DropDownItems.Add(tmi);
            }
            // Checks the black-screen entry and loads its picture by calling item_Click directly,
            // with null event args.
            if (选择方法ToolStripMenuItem.DropDownItems.Count > 0)
            {
                ((ToolStripMenuItem)选择方法ToolStripMenuItem.DropDownItems["黑屏"]).Checked = true;
                item_Click(选择方法ToolStripMenuItem.DropDownItems["黑屏"], null);
            }
            强制休息ToolStripMenuItem.Checked = ConfigHelper.IsWinMax;
            SetWindowState();
            this.MouseWheel += new MouseEventHandler(Form1_MouseWheel);
            // Setting the text raises TextChanged, whose handler parses the value and writes it
            // back to ConfigHelper in normalized form.
            txtHideMinute.Text = ConfigHelper.AutoHideMinute;
            txtShowMinute.Text = ConfigHelper.AutoShowMinute;
            // Starts the first hidden phase, so the picture first appears only after the
            // configured hide minutes.
            IsShow(false);
            pictureBox1.SendToBack();
            lblMsg.BackColor = Color.Transparent;
            // Parenting the label to the picture box lets its transparent background show the
            // picture rather than the form.
            lblMsg.Parent = pictureBox1;
            lblMsg.BringToFront();
            Color color = Color.Empty;
            // A "#" prefix is tried first, for stored values made of hex digits. If that throws,
            // the stored text is read as it stands, and a failure there is not caught.
            try
            {
                color = ColorTranslator.FromHtml("#" + ConfigHelper.WinForeColor);
            }
            catch
            {
                color = ColorTranslator.FromHtml(ConfigHelper.WinForeColor); 
            }
            winAdjust.BackColor = color;
            colColorAdjust.Color = color;
            if (ConfigHelper.IsOpenWinScreenAdjust)
            {
                // Passing nulls simulates a click; while the item still reads "打开" this opens the
                // adjuster and updates the menu.
                tsmiIsOpen_Click(null, null);
            }
            // StartupPath has no trailing directory separator, so cutting at the last one gives the
            // parent folder. For example, "C:\x\app" becomes "C:\x\WinUpdate.exe".
            string CurVersionUpdate = Application.StartupPath.Substring(0, Application.StartupPath.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "WinUpdate.exe";
            if (File.Exists(CurVersionUpdate))
                System.Diagnostics.Process.Start(CurVersionUpdate);
        }
        #endregion

        #region 放大缩小图片
        /// <summary>
        /// 放大缩小图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_MouseWheel(object sender, MouseEventArgs e)
        {
            // The new size is the picture box size grown by the wheel delta in both directions.
            // One notch up always applies. Any other delta applies only while the form is above
            // 200 by 100; for example, a 292x266 form scrolled down by 120 becomes 172x146.
            Size size = pictureBox1.Size;
            size.Width += e.Delta;
            size.Height += e.Delta;
            if (e.Delta == SystemInformation.MouseWheelScrollDelta || (Size.Height > 100 && Size.Width > 200))
                Size = size;

            // Recenters the countdown label within the resized window.
            lblMsg.Location = new Point((this.Width - lblMsg.Width) / 2, (this.Height - lblMsg.Height) / 2);
        }
        #endregion

        #region 移动图片
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // The cursor's screen position plus the stored negative grab point gives the
                // window's new top-left corner.
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                Location = mousePos;
            }
        }
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Stores the negated grab point; the window has no frame or caption, so the picture
                // starts at its corner. MouseMove adds this to the cursor position to get the new
                // window location.
                mouseOffset = new Point(-e.X, -e.Y);
                isMouseDown = true;
            }
        }
        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
            }
        }
        #endregion

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void 选择方法ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void item_Click(object sender, EventArgs e)
        {
            // The clicked item's text is the resource name, so a menu entry needs a matching
            // resource for its picture.
            pictureBox1.Image = (Image)EyesBaby.Properties.Resources.ResourceManager.GetObject((sender as ToolStripMenuItem).Text);
            tipMain.SetToolTip(pictureBox1, (sender as ToolStripMenuItem).ToolTipText);
        }
        private void 上下活动ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void 隐藏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu text records the current state, since ShowWin sets "隐藏" and HideWin sets
            // "显示". The countdown timers are not touched, so the next phase switch still happens
            // on schedule.
            if (隐藏ToolStripMenuItem.Text == "隐藏")
            {
                HideWin();
            }
            else
            {
                ShowWin();
            }
        }
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            隐藏ToolStripMenuItem_Click(null, null);
        }
        private void dToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }


        #region 控制窗体显示
        /// <summary>
        /// Each call starts a new one-second countdown whose tick handler stops it at zero and
        /// calls IsShow with the opposite flag. Hidden and shown phases therefore alternate
        /// forever, with one countdown running at a time. Minutes become seconds, so "5" gives 300.
        /// The minutes are the last number saved from each box, as a box may hold refused text.
        /// </summary>
        private void IsShow(bool b)
        {
            if (b)
            {
                Timer t = new Timer();
                t.Interval = 1000;
                // The label is shown only during the shown phase, and ShowWin fades the window in
                // while the countdown starts.
                iShowSecond = int.Parse(ConfigHelper.AutoShowMinute) * 60;
                lblMsg.Visible = true;
                t.Tick += new EventHandler(tShow_Tick);
                t.Start();
                ShowWin();
            }
            else
            {
                Timer t = new Timer();
                t.Interval = 1000;
                iHideSecond = int.Parse(ConfigHelper.AutoHideMinute) * 60;
                t.Tick += new EventHandler(tHide_Tick);
                t.Start();
                HideWin();
            }
        }
        private void tShow_Tick(object sender, EventArgs e)
        {
            // With 300 seconds the first tick, after one second, shows 300 and the tick showing 0
            // switches phase, so a shown phase lasts about 301 seconds. The decrement after the
            // switch is harmless because IsShow(true) resets the count.
            lblMsg.Text = iShowSecond.ToString();
            tsmiMsg.Text = "距隐藏还有 " + iShowSecond + " 秒。";
            nicoMain.Text = "EyesBaby" + "\n\r" + "提醒:" + tsmiMsg.Text;
            if (iShowSecond == 0)
            {
                lblMsg.Visible = false;
                (sender as Timer).Stop();
                IsShow(false);
            }
            iShowSecond--;
        }
        private void tHide_Tick(object sender, EventArgs e)
        {
            tsmiMsg.Text = "距显示还有 " + iHideSecond + " 秒。";
            nicoMain.Text = "EyesBaby" + "\n\r" + "提醒:" + tsmiMsg.Text;
            // The balloon warns once, ten seconds before the picture returns.
            if (iHideSecond == 10)
                nicoMain.ShowBalloonTip(1000, "EyesBaby:提醒", tsmiMsg.Text, ToolTipIcon.Info);
            if (iHideSecond == 0)
            {
                (sender as Timer).Stop();
                IsShow(true);
            }
            iHideSecond--;
        }

        private void ShowWin()
        {
            // Restoring the window state before the fade makes a forced-rest window reappear
            // maximized.
            隐藏ToolStripMenuItem.Text = "隐藏";
            SetWindowState();
            // From zero, ten steps of 0.1 every 100 ms bring the window to full opacity in about
            // one second.
            this.Opacity = 0;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += new EventHandler(tStart_Tick);
            t.Start();
        }
        private void HideWin()
        {
            // The window is only faded to zero opacity, not hidden, and the menu now offers to
            // show it again.
            隐藏ToolStripMenuItem.Text = "显示";
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += new EventHandler(tClose_Tick);
            t.Start();
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tClose_Tick(object sender, EventArgs e)
        {
            Opacity -= 0.1;
            if (Opacity <= 0)
            {
                ((Timer)sender).Stop();
            }
        }
        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tStart_Tick(object sender, EventArgs e)
        {
            // A hide chosen during the fade-in ends it, so that tClose_Tick alone fades out.
            if (隐藏ToolStripMenuItem.Text == "显示")
            {
                ((Timer)sender).Stop();
                return;
            }
            Opacity += 0.1;
            // Focus is taken once the fade-in completes, so the topmost window also becomes the
            // active one.
            if (Opacity == 1)
            {
                ((Timer)sender).Stop();
                this.Focus();
            }
        }
        #endregion



        private void 应用ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void 应用ToolStripMenuItem_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void contextMenuStrip1_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        private void 强制休息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item is toggled here by hand and the new state is saved at once, so the mode
            // survives a restart through ConfigHelper.IsWinMax.
            强制休息ToolStripMenuItem.Checked = !强制休息ToolStripMenuItem.Checked;
            ConfigHelper.IsWinMax = 强制休息ToolStripMenuItem.Checked;
            SetWindowState();
        }
        private void SetWindowState()
        {
            if (强制休息ToolStripMenuItem.Checked)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Normal;
            }
            // Centers the label; for example, a 292-wide window with a 100-wide label puts it at x
            // = 96.
            lblMsg.Location = new Point((this.Width - lblMsg.Width) / 2, (this.Height - lblMsg.Height) / 2);
        }

        private void 强制休息ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtHideMinute_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Round-tripping through an int stores the number without spaces or leading zeros.
                // Empty or non-numeric text raises FormatException, and a number too big for an int
                // OverflowException; both show the prompt.
                ConfigHelper.AutoHideMinute = Convert.ToInt32(txtHideMinute.Text.Trim()).ToString();
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                MessageBox.Show("请输入数字！");
            }
        }

        private void txtShowMinute_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Handles the shown-minutes box the same way as the hidden-minutes box. Since it
                // runs on each keystroke, clearing the box to retype also shows the prompt.
                ConfigHelper.AutoShowMinute = Convert.ToInt32(txtShowMinute.Text.Trim()).ToString();
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                MessageBox.Show("请输入数字！");
            }
        }
        /// <summary>
        /// 另行绘制显示文本,防止背景透明文本有边框
        /// </summary>
        private void PictureDrawString()
        {
            // Text drawn through CreateGraphics is not kept, so the next repaint of the picture
            // box erases it.
            pictureBox1.CreateGraphics().DrawString(lblMsg.Text, lblMsg.Font, new SolidBrush(lblMsg.ForeColor), lblMsg.Left - pictureBox1.Left, lblMsg.Top - pictureBox1.Top);
        }

        #region 屏蔽按键
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Every command key is reported as already processed, so none of them reaches the
            // form's default key handling.
            return true;
        }
        #endregion

        private void Form1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown is marked handled, but KeyPress is still raised because SuppressKeyPress
            // stays false.
            e.Handled = true;
            e.SuppressKeyPress = false;
        }

        private void tsmiIsOpen_Click(object sender, EventArgs e)
        {
            // The item's text holds the open/closed state. Setting a color is only enabled while
            // the adjuster is open, and each change is saved so Load can reopen it.
            if (tsmiIsOpen.Text == "打开")
            {
                this.winAdjust.Show();
                tsmiIsOpen.Text = "关闭";
                tsmiSetColor.Enabled = true;
                ConfigHelper.IsOpenWinScreenAdjust = true;
            }
            else
            {
                this.winAdjust.Hide();
                ConfigHelper.IsOpenWinScreenAdjust = false;
                tsmiIsOpen.Text = "打开";
                tsmiSetColor.Enabled = false;
            }
        }

        private void tsmiSetColor_Click(object sender, EventArgs e)
        {
            if (colColorAdjust.ShowDialog() == DialogResult.OK)
            {
                this.winAdjust.BackColor = colColorAdjust.Color;
                // Color.Name is saved, and Load reads it back first with a "#" prefix and then
                // without one.
                ConfigHelper.WinForeColor = this.winAdjust.BackColor.Name;
            }
        }



    }
}
