/*
 * A Windows Forms dialog for editing a device's IP address, TCP port, subnet mask, gateway, UDP
 * port and MAC address, kept in the shared NetworkSetting dictionary of frmMJLoongBase. InitForm
 * fills default values, attaches the port clamp and then calls InitNetworkSetting. Get opens
 * frmMJLoongOprt in mode 0 and then copies NetworkSetting back into the boxes. Set first validates
 * the boxes and writes them into NetworkSetting through CheckValue, and only then opens
 * frmMJLoongOprt in mode 1. Both directions use NetworkSetting as their handoff.
 */
namespace Gartavo
{
    using System;
    using System.ComponentModel;
    using System.Net;
    using System.Windows.Forms;

    public class frmMJLoongNetworkSetting : frmMJLoongBase
    {
        private DevComponents.DotNetBar.ButtonX btnGetParams;
        private DevComponents.DotNetBar.ButtonX btnSetParams;
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox txtGateway;
        private TextBox txtIP;
        private TextBox txtMac;
        private TextBox txtSubmask;
        private TextBox txtTCPPort;
        private TextBox txtUDPPort;

        /// <summary>
        /// Title and CurrentOprt are stored before InitializeComponent runs. InitForm later shows
        /// CurrentOprt as the window text.
        /// </summary>
        public frmMJLoongNetworkSetting(string title, string oprt)
        {
            base.Title = title;
            base.CurrentOprt = oprt;
            this.InitializeComponent();
        }

        /// <summary>
        /// Checks IP, subnet mask and gateway in that order. The first one that fails is focused
        /// and selected, and false is returned.
        /// </summary>
        private bool CheckValue()
        {
            IPAddress address;
            // Only whether the text parses matters here. The parsed address goes unused, so the
            // same variable is reused for all three checks.
            if (!IPAddress.TryParse(this.txtIP.Text, out address))
            {
                Pub.ShowMessageForm(Pub.GetResText(base.formCode, "Error001", ""));
                this.txtIP.Focus();
                this.txtIP.SelectAll();
                return false;
            }
            if (!IPAddress.TryParse(this.txtSubmask.Text, out address))
            {
                Pub.ShowMessageForm(Pub.GetResText(base.formCode, "Error002", ""));
                this.txtSubmask.Focus();
                this.txtSubmask.SelectAll();
                return false;
            }
            if (!IPAddress.TryParse(this.txtGateway.Text, out address))
            {
                Pub.ShowMessageForm(Pub.GetResText(base.formCode, "Error003", ""));
                this.txtGateway.Focus();
                this.txtGateway.SelectAll();
                return false;
            }
            // These writes run only after all three addresses parse, so a failed check leaves
            // NetworkSetting unchanged.
            frmMJLoongBase.NetworkSetting["IP"] = this.txtIP.Text;
            // The ports and the MAC address are written exactly as typed, because CheckValue
            // parses only the three address boxes.
            frmMJLoongBase.NetworkSetting["TCPPort"] = this.txtTCPPort.Text;
            frmMJLoongBase.NetworkSetting["Submask"] = this.txtSubmask.Text;
            frmMJLoongBase.NetworkSetting["Gateway"] = this.txtGateway.Text;
            frmMJLoongBase.NetworkSetting["UDPPort"] = this.txtUDPPort.Text;
            frmMJLoongBase.NetworkSetting["Mac"] = this.txtMac.Text;
            return true;
        }

        /// <summary>
        /// Creates the six label and text box pairs and wires the Ok, Cancel, Get and Set clicks.
        /// Tab indexes 1 to 6 give the tab order IP, TCP port, submask, gateway, UDP port, MAC. The
        /// labels show placeholder text and each carries a Tag key.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMJLoongNetworkSetting));
            this.label1 = new Label();
            this.txtIP = new TextBox();
            this.txtTCPPort = new TextBox();
            this.label2 = new Label();
            this.txtSubmask = new TextBox();
            this.label3 = new Label();
            this.txtGateway = new TextBox();
            this.label4 = new Label();
            this.btnGetParams = new DevComponents.DotNetBar.ButtonX();
            this.btnSetParams = new DevComponents.DotNetBar.ButtonX();
            this.txtMac = new TextBox();
            this.label5 = new Label();
            this.txtUDPPort = new TextBox();
            this.label6 = new Label();
            this.panelEx1.SuspendLayout();
            base.SuspendLayout();
            this.lbTitlte.BackColor = System.Drawing.Color.Transparent;
            this.lbTitlte.Size = new System.Drawing.Size(0, 13);
            this.lbTitlte.Text = "";
            this.panelEx1.Location = new System.Drawing.Point(1, 0);
            this.panelEx1.Size = new System.Drawing.Size(324, 31);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(1, 115, 199);
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.panelEx1.Style.BorderWidth = 0;
            this.panelEx1.Style.Font = new System.Drawing.Font("宋体", 13f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            this.panelEx1.Style.ForeColor.Color = System.Drawing.Color.White;
            this.panelEx1.Style.GradientAngle = 90;
            this.btnClosess.BackColor = System.Drawing.Color.Transparent;
            this.btnClosess.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.btnClosess.Location = new System.Drawing.Point(294, 0);
            this.btnOk.Location = new System.Drawing.Point(162, 208);
            this.btnOk.Text = "";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(242, 208);
            this.btnCancel.Text = "";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ilTreeState.ImageStream = (ImageListStreamer) resources.GetObject("ilTreeState.ImageStream");
            this.ilTreeState.Images.SetKeyName(0, "T1.bmp");
            this.ilTreeState.Images.SetKeyName(1, "T2.bmp");
            this.ilTreeState.Images.SetKeyName(2, "T3.bmp");
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 1015;
            this.label1.Tag = "IPAddress";
            this.label1.Text = "label1";
            this.txtIP.Location = new System.Drawing.Point(132, 38);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(141, 21);
            this.txtIP.TabIndex = 1;
            this.txtTCPPort.Location = new System.Drawing.Point(132, 66);
            this.txtTCPPort.MaxLength = 5;
            this.txtTCPPort.Name = "txtTCPPort";
            this.txtTCPPort.Size = new System.Drawing.Size(141, 21);
            this.txtTCPPort.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(50, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1017;
            this.label2.Tag = "TCPPort";
            this.label2.Text = "label2";
            this.txtSubmask.Location = new System.Drawing.Point(132, 95);
            this.txtSubmask.Name = "txtSubmask";
            this.txtSubmask.Size = new System.Drawing.Size(141, 21);
            this.txtSubmask.TabIndex = 3;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(50, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 1019;
            this.label3.Tag = "Submask";
            this.label3.Text = "label3";
            this.txtGateway.Location = new System.Drawing.Point(132, 124);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(141, 21);
            this.txtGateway.TabIndex = 4;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(50, 127);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 1021;
            this.label4.Tag = "Gateway";
            this.label4.Text = "label4";
            this.btnGetParams.AccessibleRole = AccessibleRole.PushButton;
            this.btnGetParams.Location = new System.Drawing.Point(162, 207);
            this.btnGetParams.Name = "btnGetParams";
            this.btnGetParams.Size = new System.Drawing.Size(75, 25);
            this.btnGetParams.TabIndex = 1023;
            this.btnGetParams.Tag = "Get";
            this.btnGetParams.Text = "button1";
            this.btnGetParams.Click += new EventHandler(this.btnGetParams_Click);
            this.btnSetParams.AccessibleRole = AccessibleRole.PushButton;
            this.btnSetParams.Location = new System.Drawing.Point(242, 207);
            this.btnSetParams.Name = "btnSetParams";
            this.btnSetParams.Size = new System.Drawing.Size(75, 25);
            this.btnSetParams.TabIndex = 1024;
            this.btnSetParams.Tag = "Set";
            this.btnSetParams.Text = "button1";
            this.btnSetParams.Click += new EventHandler(this.btnSetParams_Click);
            this.txtMac.Location = new System.Drawing.Point(132, 180);
            this.txtMac.Name = "txtMac";
            this.txtMac.Size = new System.Drawing.Size(141, 21);
            this.txtMac.TabIndex = 6;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(50, 183);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 1027;
            this.label5.Tag = "MacAddress";
            this.label5.Text = "label5";
            this.txtUDPPort.Location = new System.Drawing.Point(132, 151);
            this.txtUDPPort.MaxLength = 5;
            this.txtUDPPort.Name = "txtUDPPort";
            this.txtUDPPort.Size = new System.Drawing.Size(141, 21);
            this.txtUDPPort.TabIndex = 5;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(50, 154);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 1025;
            this.label6.Tag = "UDPPort";
            this.label6.Text = "label6";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(326, 241);
            base.Controls.Add(this.txtMac);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.txtUDPPort);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.btnSetParams);
            base.Controls.Add(this.btnGetParams);
            base.Controls.Add(this.txtGateway);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.txtSubmask);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.txtTCPPort);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.txtIP);
            base.Controls.Add(this.label1);
            base.Name = "frmMJLoongNetworkSetting";
            this.Text = "MJLoongNetworkSetting";
            base.Controls.SetChildIndex(this.panelEx1, 0);
            base.Controls.SetChildIndex(this.btnOk, 0);
            base.Controls.SetChildIndex(this.btnCancel, 0);
            base.Controls.SetChildIndex(this.label1, 0);
            base.Controls.SetChildIndex(this.txtIP, 0);
            base.Controls.SetChildIndex(this.label2, 0);
            base.Controls.SetChildIndex(this.txtTCPPort, 0);
            base.Controls.SetChildIndex(this.label3, 0);
            base.Controls.SetChildIndex(this.txtSubmask, 0);
            base.Controls.SetChildIndex(this.label4, 0);
            base.Controls.SetChildIndex(this.txtGateway, 0);
            base.Controls.SetChildIndex(this.btnGetParams, 0);
            base.Controls.SetChildIndex(this.btnSetParams, 0);
            base.Controls.SetChildIndex(this.label6, 0);
            base.Controls.SetChildIndex(this.txtUDPPort, 0);
            base.Controls.SetChildIndex(this.label5, 0);
            base.Controls.SetChildIndex(this.txtMac, 0);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void InitForm()
        {
            // formCode is set before base.InitForm() so the base call already sees it.
            base.formCode = "MJLoongNetworkSetting";
            base.InitForm();
            // Replaces the window text with the operation string from the constructor. That text
            // is later passed to frmMJLoongOprt as its title.
            this.Text = base.CurrentOprt;
            base.SetTextboxNumber(this.txtTCPPort);
            base.SetTextboxNumber(this.txtUDPPort);
            this.txtIP.Text = "192.168.1.88";
            this.txtTCPPort.Text = "36123";
            this.txtSubmask.Text = "255.255.255.0";
            this.txtGateway.Text = "192.168.1.1";
            this.txtUDPPort.Text = "36124";
            this.txtMac.Text = "xx:xx:xx:xx:xx:xx";
            // These handlers are attached after the defaults are filled in, so the defaults do not
            // run them.
            this.txtTCPPort.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.txtUDPPort.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // Runs last, after the defaults and the clamp handlers are in place. Any port text it
            // writes therefore passes through TextBox_TextChanged.
            this.InitNetworkSetting();
        }

        /// <summary>
        /// Clamps either port box to 65535 when its number exceeds it; MaxLength 5 allows up to
        /// 99999, so "70000" becomes "65535". Empty or non-numeric text is left alone. Setting Text
        /// raises TextChanged again, but "65535" passes, so it stops after one pass.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            int port;
            // Both boxes are checked whichever one raised the event, so a single handler serves
            // both ports.
            if (int.TryParse(this.txtTCPPort.Text, out port) && port > IPEndPoint.MaxPort)
            {
                this.txtTCPPort.Text = "65535";
            }
            if (int.TryParse(this.txtUDPPort.Text, out port) && port > IPEndPoint.MaxPort)
            {
                this.txtUDPPort.Text = "65535";
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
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
        /// Opens the operation dialog with mode 0 modally, then refills the boxes from
        /// NetworkSetting. Null or empty entries fall back to the same defaults InitForm uses.
        /// </summary>
        private void btnGetParams_Click(object sender, EventArgs e)
        {
            // ShowDialog's result is not checked, so the boxes are refilled from NetworkSetting
            // however the dialog closes.
            using (frmMJLoongOprt oprt = new frmMJLoongOprt(this.Text, this.btnGetParams.Text, 0))
            {
                oprt.ShowDialog();
            }
            // The port boxes fire TextChanged when refilled. A stored port of "70000" therefore
            // appears as "65535".
            this.txtIP.Text = string.IsNullOrEmpty(frmMJLoongBase.NetworkSetting["IP"]) ? "192.168.1.88" : frmMJLoongBase.NetworkSetting["IP"];
            this.txtTCPPort.Text = string.IsNullOrEmpty(frmMJLoongBase.NetworkSetting["TCPPort"]) ? "36123" : frmMJLoongBase.NetworkSetting["TCPPort"];
            this.txtSubmask.Text = string.IsNullOrEmpty(frmMJLoongBase.NetworkSetting["Submask"]) ? "255.255.255.0" : frmMJLoongBase.NetworkSetting["Submask"];
            this.txtGateway.Text = string.IsNullOrEmpty(frmMJLoongBase.NetworkSetting["Gateway"]) ? "192.168.1.1" : frmMJLoongBase.NetworkSetting["Gateway"];
            this.txtUDPPort.Text = string.IsNullOrEmpty(frmMJLoongBase.NetworkSetting["UDPPort"]) ? "36124" : frmMJLoongBase.NetworkSetting["UDPPort"];
            this.txtMac.Text = string.IsNullOrEmpty(frmMJLoongBase.NetworkSetting["Mac"]) ? "xx:xx:xx:xx:xx:xx" : frmMJLoongBase.NetworkSetting["Mac"];
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The operation dialog with mode 1 opens only after CheckValue has copied every box into
        /// NetworkSetting.
        /// </summary>
        private void btnSetParams_Click(object sender, EventArgs e)
        {
            // When a check fails, no dialog opens and focus stays on the box that failed.
            if (this.CheckValue())
            {
                using (frmMJLoongOprt oprt = new frmMJLoongOprt(this.Text, this.btnSetParams.Text, 1))
                {
                    oprt.ShowDialog();
                }
            }
        }
    }
}
