/*
 * Dialog for a controller's door-open delay and verification mode, which passes values to and from
 * the operation dialog through the static AccessControlSetting dictionary of frmMJLoongBase.
 * InitForm fills defaults and clears the dictionary. Get opens the operation dialog in read mode
 * and then copies whatever it stored back into the controls. Set validates the input, writes the
 * controls into the dictionary, and opens the dialog in write mode, which sends them.
 */
namespace Gartavo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 龙控制器门禁参数：开门延时(秒)与验证方式(0 卡或密码，1 卡+密码)，[读取]/[设置]经 frmMJLoongOprt
    /// </summary>
    public class frmMJLoongAccessControlSetting : frmMJLoongBase
    {
        private DevComponents.DotNetBar.ButtonX btnGetParams;
        private DevComponents.DotNetBar.ButtonX btnSetParams;
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox txtOpenDelay;
        private ComboBox cboVerifyMode;

        public frmMJLoongAccessControlSetting(string title, string oprt)
        {
            base.Title = title;
            base.CurrentOprt = oprt;
            this.InitializeComponent();
        }

        /// <summary>
        /// 开门延时须为 1..255 秒；不合格时提示 Error001、选中该框并返回 false，设置值不变
        /// </summary>
        private bool CheckValue()
        {
            int delay;
            // TryParse fails on empty or non-numeric text; for example, "0" and "300" are rejected
            // and "255" passes, and MaxLength 3 limits typing to three characters.
            if (!int.TryParse(this.txtOpenDelay.Text, out delay) || delay < 1 || delay > 255)
            {
                Pub.ShowMessageForm(Pub.GetResText(base.formCode, "Error001", ""));
                this.txtOpenDelay.Focus();
                this.txtOpenDelay.SelectAll();
                return false;
            }
            // Mac 保留[读取]时控制器应答的值
            frmMJLoongBase.AccessControlSetting["OpenDelay"] = this.txtOpenDelay.Text;
            // SelectedIndex 0 or 1 is stored as the text "0" or "1", the same form the Get handler
            // compares against.
            frmMJLoongBase.AccessControlSetting["VerifyMode"] = this.cboVerifyMode.SelectedIndex.ToString();
            return true;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtOpenDelay = new TextBox();
            this.label2 = new Label();
            this.cboVerifyMode = new ComboBox();
            this.btnGetParams = new DevComponents.DotNetBar.ButtonX();
            this.btnSetParams = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1.SuspendLayout();
            base.SuspendLayout();
            this.btnOk.Visible = false;
            this.btnCancel.Visible = false;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(50, 41);
            this.label1.Name = "label1";
            this.label1.Tag = "OpenDelay";
            this.label1.Text = "label1";
            this.txtOpenDelay.Location = new Point(132, 38);
            this.txtOpenDelay.MaxLength = 3;
            this.txtOpenDelay.Name = "txtOpenDelay";
            this.txtOpenDelay.Size = new Size(141, 21);
            this.txtOpenDelay.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(50, 69);
            this.label2.Name = "label2";
            this.label2.Tag = "VerifyMode";
            this.label2.Text = "label2";
            this.cboVerifyMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboVerifyMode.Location = new Point(132, 66);
            this.cboVerifyMode.Name = "cboVerifyMode";
            this.cboVerifyMode.Size = new Size(141, 21);
            this.cboVerifyMode.TabIndex = 2;
            this.btnGetParams.Location = new Point(162, 104);
            this.btnGetParams.Name = "btnGetParams";
            this.btnGetParams.Size = new Size(75, 25);
            this.btnGetParams.TabIndex = 3;
            this.btnGetParams.Tag = "Get";
            this.btnGetParams.Text = "button1";
            this.btnGetParams.Click += new EventHandler(this.btnGetParams_Click);
            this.btnSetParams.Location = new Point(242, 104);
            this.btnSetParams.Name = "btnSetParams";
            this.btnSetParams.Size = new Size(75, 25);
            this.btnSetParams.TabIndex = 4;
            this.btnSetParams.Tag = "Set";
            this.btnSetParams.Text = "button2";
            this.btnSetParams.Click += new EventHandler(this.btnSetParams_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(326, 140);
            base.Controls.Add(this.btnSetParams);
            base.Controls.Add(this.btnGetParams);
            base.Controls.Add(this.cboVerifyMode);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.txtOpenDelay);
            base.Controls.Add(this.label1);
            base.Name = "frmMJLoongAccessControlSetting";
            this.Text = "MJLoongAccessControlSetting";
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void InitForm()
        {
            // Set first, because the GetResText calls below look up texts in this section.
            base.formCode = "MJLoongAccessControlSetting";
            base.InitForm();
            // The caption becomes the operation name, and both button handlers pass this.Text to
            // the operation dialog as its title.
            this.Text = base.CurrentOprt;
            base.SetTextboxNumber(this.txtOpenDelay);
            this.cboVerifyMode.Items.Add(Pub.GetResText(base.formCode, "VerifyMode0", ""));
            this.cboVerifyMode.Items.Add(Pub.GetResText(base.formCode, "VerifyMode1", ""));
            // These defaults match the ones the Get handler falls back to when no value comes
            // back.
            this.txtOpenDelay.Text = "5";
            this.cboVerifyMode.SelectedIndex = 0;
            // Every key is cleared to empty, so a Get with no reply leaves the "5" and index 0
            // defaults in place.
            this.InitAccessControlSetting();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 以 mode 2 打开操作窗体，再从 AccessControlSetting 填写；空值用 InitForm 的默认值
        /// </summary>
        private void btnGetParams_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the user closes the operation dialog, so the dictionary is
            // read only after any reply has been stored.
            using (frmMJLoongOprt oprt = new frmMJLoongOprt(this.Text, this.btnGetParams.Text, 2))
            {
                oprt.ShowDialog();
            }
            this.txtOpenDelay.Text = string.IsNullOrEmpty(frmMJLoongBase.AccessControlSetting["OpenDelay"]) ? "5" : frmMJLoongBase.AccessControlSetting["OpenDelay"];
            // Only "1" selects the second mode; any other value, including null from a reply that
            // lacks the field, gives index 0.
            this.cboVerifyMode.SelectedIndex = frmMJLoongBase.AccessControlSetting["VerifyMode"] == "1" ? 1 : 0;
        }

        /// <summary>
        /// CheckValue 通过后以 mode 3 打开操作窗体
        /// </summary>
        private void btnSetParams_Click(object sender, EventArgs e)
        {
            // Nothing is sent when validation fails.
            if (this.CheckValue())
            {
                using (frmMJLoongOprt oprt = new frmMJLoongOprt(this.Text, this.btnSetParams.Text, 3))
                {
                    oprt.ShowDialog();
                }
            }
        }
    }
}
