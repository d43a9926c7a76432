using System.Windows.Forms;
namespace EyesBaby
{
    /// <summary>
    /// 窗口前景调节器: a see-through layer of its BackColor over the whole screen. It lets the mouse
    /// through, so the desktop beneath stays usable while it is open.
    /// </summary>
    public class WinScreenAdjust : Form
    {
        public WinScreenAdjust()
        {
            InitializeComponent();
            this.Bounds = Screen.PrimaryScreen.Bounds;
        }

        /// <summary>
        /// WS_EX_TRANSPARENT (0x20) on the layered window sends mouse input to the windows beneath.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WinScreenAdjust
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WinScreenAdjust";
            this.Opacity = 0.3D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
