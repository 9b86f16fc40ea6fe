/*
 * Runs one request and reply exchange with a controller and reports the outcome in a label. When
 * the form is shown, it builds a JSON object whose cmd comes from Cmds[Mode] and, in the write
 * modes, adds values from the shared static dictionaries. A pool thread broadcasts the request and
 * waits for one datagram, and the reply is then applied on the UI thread. Read modes copy the
 * reply's fields into the same dictionaries, where the calling settings dialog reads them after
 * ShowDialog returns.
 */
namespace Gartavo
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 龙控制器操作窗体：显示后向控制器发送一个请求(UDP 36124，一个数据报一个JSON对象)，
    /// 等待应答并显示结果，直到用户关闭。
    /// mode 0 读取网络参数，1 设置网络参数，2 读取门禁参数，3 设置门禁参数
    /// </summary>
    public class frmMJLoongOprt : frmMJLoongBase
    {
        private const int UDPPort = 36124;          //控制器的UDP端口
        private const int WaitTime = 3000;          //等待应答的毫秒数
        private static readonly string[] Cmds = new string[] { "GetNetworkSetting", "SetNetworkSetting", "GetAccessControlSetting", "SetAccessControlSetting" };
        /// <summary>
        /// Indexes Cmds, so it must be 0 to 3.
        /// </summary>
        private int Mode;
        private Label lblMsg;

        public frmMJLoongOprt(string title, string oprt, int mode)
        {
            base.Title = title;
            base.CurrentOprt = oprt;
            this.Mode = mode;
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMsg = new Label();
            this.panelEx1.SuspendLayout();
            base.SuspendLayout();
            this.btnOk.Visible = false;
            this.btnCancel.Location = new Point(242, 92);
            this.btnCancel.Tag = "Close";
            this.lblMsg.Location = new Point(20, 44);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(286, 40);
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(326, 128);
            base.Controls.Add(this.lblMsg);
            base.Name = "frmMJLoongOprt";
            this.Shown += new EventHandler(this.frmMJLoongOprt_Shown);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void InitForm()
        {
            base.formCode = "MJLoongOprt";
            base.InitForm();
            this.lblMsg.Text = Pub.GetResText(base.formCode, "Running", "");
        }

        //窗体显示后在后台线程发送请求，应答回到界面线程处理
        private void frmMJLoongOprt_Shown(object sender, EventArgs e)
        {
            string request = this.GetRequest();
            // Keeps the window responsive during the wait of up to three seconds, while the label
            // shows the Running text.
            ThreadPool.QueueUserWorkItem(delegate
            {
                string answer = this.Exchange(request);
                ControlInvoker.Invoke(this, delegate
                {
                    this.ShowAnswer(answer);
                });
            });
        }

        //请求：cmd，设置时再加上要写入的值(含目标控制器的Mac)
        private string GetRequest()
        {
            Dictionary<string, string> request = new Dictionary<string, string>();
            // For example, Mode 2 gives {"cmd":"GetAccessControlSetting"}.
            request["cmd"] = Cmds[this.Mode];
            if (this.Mode == 1)
            {
                foreach (string key in NetworkKeys)
                {
                    // Every key must already exist in the dictionary, which the Init methods of
                    // the base class ensure, or the indexer throws.
                    request[key] = NetworkSetting[key];
                }
            }
            else if (this.Mode == 3)
            {
                foreach (string key in AccessControlKeys)
                {
                    request[key] = AccessControlSetting[key];
                }
            }
            return JsonConvert.SerializeObject(request);
        }

        //发送请求并等待应答；WaitTime内无应答返回null
        private string Exchange(string request)
        {
            UdpClient udp = new UdpClient();
            try
            {
                udp.EnableBroadcast = true;
                byte[] buff = Encoding.UTF8.GetBytes(request);
                // Sent as a broadcast, so any controller on the segment receives it; the first
                // datagram that arrives from any sender is taken as the reply.
                udp.Send(buff, buff.Length, new IPEndPoint(CommDefine.BroadcastAddress, UDPPort));
                // 用任务等待而不用 ReceiveTimeout：Mono 下被信号打断的接收会重新计时
                Task<UdpReceiveResult> receive = udp.ReceiveAsync();
                // After a timeout the pending receive is left unfinished, and closing udp in
                // finally ends it.
                if (!receive.Wait(WaitTime))
                {
                    return null;
                }
                return Encoding.UTF8.GetString(receive.Result.Buffer);
            }
            catch (Exception)
            {
                // Socket and other errors are reported the same way as a timeout.
                return null;
            }
            finally
            {
                udp.Close();
            }
        }

        //显示结果；读取成功时把应答的值存入对应的设置
        private void ShowAnswer(string answer)
        {
            if (answer == null)
            {
                this.lblMsg.Text = Pub.GetResText(base.formCode, "NoAnswer", "");
                return;
            }
            // A reply that is not valid JSON, or has no usable result_code, throws on this line or
            // the next.
            JObject info = JObject.Parse(answer);
            // Any nonzero result_code counts as failure and leaves the dictionaries untouched.
            if ((int)info["result_code"] != 0)
            {
                this.lblMsg.Text = Pub.GetResText(base.formCode, "Failed", "");
                return;
            }
            if (this.Mode == 0)
            {
                foreach (string key in NetworkKeys)
                {
                    // A field missing from the reply is stored as null, which the access-control
                    // Get handler replaces with its defaults.
                    NetworkSetting[key] = (string)info[key];
                }
            }
            else if (this.Mode == 2)
            {
                foreach (string key in AccessControlKeys)
                {
                    AccessControlSetting[key] = (string)info[key];
                }
            }
            // Write modes only show Done, because nothing in the reply beyond result_code is used
            // for them.
            this.lblMsg.Text = Pub.GetResText(base.formCode, "Done", "");
        }
    }
}
