/*
 * Shared base for the controller dialogs: it styles the blue title bar, shows "title - operation"
 * on load, and holds two static dictionaries through which a settings dialog and the operation
 * dialog exchange values. Because the dictionaries are static, every instance sees the same
 * entries until an Init method resets them.
 */
namespace Gartavo
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 龙控制器窗体的基类：标题、当前操作，以及在设置窗体与操作窗体之间传递的设置值
    /// </summary>
    public class frmMJLoongBase : frmBaseDialog
    {
        public string Title = "";                  //调用者传入的标题
        public string CurrentOprt = "";            //调用者传入的操作名称
        /// <summary>
        /// Keyed by NetworkKeys; the Init method adds every key, so later indexer reads by those
        /// keys do not throw.
        /// </summary>
        public static Dictionary<string, string> NetworkSetting = new Dictionary<string, string>();
        public static Dictionary<string, string> AccessControlSetting = new Dictionary<string, string>();
        /// <summary>
        /// These key lists are also the JSON field names that frmMJLoongOprt sends and reads back.
        /// </summary>
        protected static readonly string[] NetworkKeys = new string[] { "IP", "TCPPort", "Submask", "Gateway", "UDPPort", "Mac" };
        protected static readonly string[] AccessControlKeys = new string[] { "OpenDelay", "VerifyMode", "Mac" };

        //龙控制器窗体共用的蓝色标题栏
        public frmMJLoongBase()
        {
            this.lbTitlte.BackColor = Color.Transparent;
            this.panelEx1.Location = new Point(1, 0);
            this.panelEx1.Size = new Size(324, 31);
            this.panelEx1.Style.Alignment = StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = Color.FromArgb(1, 115, 199);
            this.panelEx1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.panelEx1.Style.Font = new Font("宋体", 13f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.panelEx1.Style.ForeColor.Color = Color.White;
            this.btnClosess.BackColor = Color.Transparent;
            this.btnClosess.Location = new Point(294, 0);
        }

        //标题栏显示 "标题 - 操作"
        protected override void InitForm()
        {
            base.InitForm();
            this.lbTitlte.Text = this.Title + " - " + this.CurrentOprt;
        }

        public void InitNetworkSetting()
        {
            foreach (string key in NetworkKeys)
            {
                // Indexer assignment adds a key or overwrites it, so repeated calls simply reset
                // the values to empty.
                NetworkSetting[key] = "";
            }
        }

        public void InitAccessControlSetting()
        {
            foreach (string key in AccessControlKeys)
            {
                AccessControlSetting[key] = "";
            }
        }
    }
}
