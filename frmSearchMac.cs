/*
 * Finds terminals on the local network by UDP broadcast, lists their network settings in a grid,
 * sends edited settings back and registers chosen terminals in the database. A search binds the
 * UDP client to the typed port and broadcasts; each reply arrives on a socket thread through
 * ReceiveBroadCast, is marshalled to the UI thread by ControlInvoker and added as a row unless its
 * serial is already listed. The add buttons probe each device with TestConnect, which records in
 * MacSeriesTypeId which command family answered, and AddDevice inserts a record only when that
 * device ID is not yet stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net;

namespace Gartavo
{
    /// <summary>
    /// 内容摘要：搜索终端
    /// </summary>
    public partial class frmSearchMac : frmBaseDialog
    {
        /// <summary>
        /// Created in InitForm and shared by search, broadcast and form closing, so it must exist
        /// before either button is used.
        /// </summary>
        private UdpClients udpClients;
        /// <summary>
        /// Holds the command families that TestConnect tries, in order; InitForm fills it with 0
        /// then 1, and the Contains check keeps a second InitForm from adding duplicates.
        /// </summary>
        private List<int> list = new List<int>(5);                                            //命令类型ID 
        /// <summary>
        /// Written by TestConnect with the list key that answered; if every probe fails it keeps
        /// the value found for an earlier device, and AddDevice reads it for the ID and the name.
        /// </summary>
        private int MacSeriesTypeId = 0;                                                      //记录终端系列类型ID，主要三代又分星火/智能
        private string MacSeriesTypeName = "";
        /// <summary>
        /// Set to true when either add button closes the form, even if no row was inserted.
        /// </summary>
        public bool IsAdd = false;

        public frmSearchMac()
        {
            InitializeComponent();
        }

        #region "初始化UI的函数和变量"

        //初始化窗体
        protected override void InitForm()
        {
            this.formCode = "SearchMac";
            // The columns are added in this order so that grid index 0 is the selection flag and 1
            // to 12 are serial, IP, gateway, DNS, mask, MAC, server IP, server port, version,
            // verify text, verify flag and serial number; every dataGrid[col, row] access in this
            // form depends on that order.
            this.AddColumn(this.dataGrid, 3, "SelectCheck", false, false, 1, 0);
            this.AddColumn(this.dataGrid, 0, "MacSN", false, false, 1, 110);
            this.AddColumn(this.dataGrid, 0, "IpAddress", false, false, 1, 100);
            this.AddColumn(this.dataGrid, 0, "GateWay", false, false, 1, 100);
            this.AddColumn(this.dataGrid, 0, "Dns", true, false, 1, 100);
            this.AddColumn(this.dataGrid, 0, "SubMask", false, false, 1, 100);
            this.AddColumn(this.dataGrid, 0, "Mac", true, false, 1, 120);
            this.AddColumn(this.dataGrid, 0, "ServerIp", true, false, 1, 100);
            this.AddColumn(this.dataGrid, 0, "ServerPort", true, false, 1, 80);
            this.AddColumn(this.dataGrid, 0, "Version", true, false, 1, 50);
            this.AddColumn(this.dataGrid, 0, "VerifyMode", true, false, 1, 100);
            this.AddColumn(this.dataGrid, 0, "VerifyFlag", true, false, 1, 0);
            this.AddColumn(this.dataGrid, 0, "SerialNum", false, false, 1, 100);
            base.InitForm();
            udpClients = new UdpClients();                //监听连接
            // The callback is attached before any search starts, so the first reply already has a
            // handler.
            udpClients.pushSockets = new UdpClients.PushSockets(ReceiveBroadCast);
            this.dataGrid.Rows.Clear();
            this.SetTextboxNumber(this.txtPort);
            for (int i = 0; i < 2; i++)
            {
                if (!list.Contains(i))
                {
                    list.Add(i);
                }
            }
        }

        #region "接收UDP广播消息"
        //获取网络上接收到的广播
        private void ReceiveBroadCast(object obj, UdpClients.PushSocketsType type)
        {
            // Replies arrive on the socket thread, so the grid is only touched inside the
            // UI-thread call; packet types other than Recv are ignored.
            ControlInvoker.Invoke(this, delegate
            {
                switch (type)
                {
                    //接收到数据
                    case UdpClients.PushSocketsType.Recv:
                        this.AddGridRow((CommDefine.BroadCastData)obj);
                        break;
                }
            });
        }

        //将接收到的数据添加到DataGridView中
        private void AddGridRow(CommDefine.BroadCastData data)
        {
            // The serial is stored as a fixed-width NUL-padded ASCII field, so "AB12" followed by
            // twelve NULs becomes "AB12"; the trimmed text is also what QuickCheck compares
            // against.
            string sn = Encoding.ASCII.GetString(data.sn).TrimEnd('\0');                   //序列号不足字段长度时以 NUL 补齐
            if (!QuickCheck(sn))
                return;                                                                 //如果遍历网格中的数据发现相同的序列号则不进行添加

            IPAddress ip = null;
            string str = "";
            // The row count before Rows.Add is the index of the new row, e.g. 3 rows means the new
            // one is row 3.
            int i = this.dataGrid.RowCount;
            this.dataGrid.Rows.Add();
            this.dataGrid[1, i].Value = sn;//序列号
            this.dataGrid[1, i].ReadOnly = true;
            ip = new IPAddress(data.ip);
            this.dataGrid[2, i].Value = ip.ToString();                      //终端设备IP地址
            this.dataGrid[3, i].ReadOnly = false;
            ip = new IPAddress(data.gateway);
            this.dataGrid[3, i].Value = ip.ToString();                      //终端设备网关   
            this.dataGrid[3, i].ReadOnly = false;
            ip = new IPAddress(data.dns);
            this.dataGrid[4, i].Value = ip.ToString();                      //终端设备DNS                
            this.dataGrid[4, i].ReadOnly = false;
            ip = new IPAddress(data.netmask);
            this.dataGrid[5, i].Value = ip.ToString();                      //终端设备掩码
            this.dataGrid[5, i].ReadOnly = false;
            // BitConverter.ToString gives dash-separated hex such as "00-1A-2B-3C-4D-5E", the
            // format btnBroadCast_Click parses back.
            this.dataGrid[6, i].Value = BitConverter.ToString(data.mac);    //终端设备Mac
            this.dataGrid[6, i].ReadOnly = true;
            ip = new IPAddress(data.server_ip);
            this.dataGrid[7, i].Value = ip.ToString();    //终端设备服务器地址
            this.dataGrid[7, i].ReadOnly = true;        
            this.dataGrid[8, i].Value = BitConverter.ToInt32(data.server_port, 0);  //远程端口
            this.dataGrid[8, i].ReadOnly = true;
            this.dataGrid[9, i].Value = BitConverter.ToInt32(data.fw_version, 0);  //终端版本号
            this.dataGrid[9, i].ReadOnly = true;
            // Only modes 0 and 1 get a label; any other value leaves the column empty while column
            // 11 still keeps the raw number.
            switch (BitConverter.ToInt32(data.verify_mode, 0))
            {
                case 0:
                    str = "卡或密码";
                    break;
                case 1:
                    str = "卡+密码";
                    break;
            }
            this.dataGrid[10, i].Value = str;  //验证方式
            this.dataGrid[10, i].ReadOnly = true;
            // The raw mode number is kept in its own column because btnBroadCast_Click sends this
            // number, not the label.
            this.dataGrid[11, i].Value = BitConverter.ToInt32(data.verify_mode, 0);  //验证标志
            this.dataGrid[11, i].ReadOnly = true;
            // Only the first four bytes of serial_num are read here, while the broadcast writes it
            // back as eight bytes from a UInt64.
            this.dataGrid[12, i].Value = BitConverter.ToUInt32(data.serial_num, 0);  //网关序列号
            this.dataGrid[12, i].ReadOnly = true;
            lblCount.Text = this.dataGrid.Rows.Count.ToString();
        }
        #endregion
       
        /// <summary>
        /// 快速检测
        /// </summary>
        private bool QuickCheck(string sn)
        {
            // Linear scan over column 1; returns false on the first row whose serial equals sn, so
            // one reply per terminal is kept across repeated broadcasts of a search.
            for (int i = 0; i < this.dataGrid.RowCount; i++)
            {
                if (this.dataGrid[1, i].Value.ToString().Equals(sn))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region "窗体控件事件处理"

        //[搜索]按钮
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Clearing first means rows from an earlier search are dropped and duplicate filtering
            // starts over.
            this.dataGrid.Rows.Clear();
            // An empty port box makes Convert.ToInt32 throw; the designer limits the box to four
            // characters, so the highest port typed is 9999.
            CommDefine.Port = Convert.ToInt32(txtPort.Text);
            udpClients.InitSocket(IPAddress.Any, Convert.ToInt32(txtPort.Text));
            udpClients.Start();
            // An empty payload is broadcast; the terminals that answer come back through
            // ReceiveBroadCast.
            udpClients.BroadCast("");
        }

        //Cell单元的选中事件
        private void dataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Wired to both click and double click; it unlocks only the IP, gateway and DNS cells
            // of the current row for editing.
            if (dataGrid.CurrentRow == null)
                return;
            if (dataGrid.CurrentRow.Cells[2].Selected)
            {
                dataGrid.CurrentRow.Cells[2].ReadOnly = false;
            }
            else if (dataGrid.CurrentRow.Cells[3].Selected)
            {
                dataGrid.CurrentRow.Cells[3].ReadOnly = false;
            }
            else if (dataGrid.CurrentRow.Cells[4].Selected)
            {
                dataGrid.CurrentRow.Cells[4].ReadOnly = false;
            }
        }

        //[广播]按钮
        private void btnBroadCast_Click(object sender, EventArgs e)
        {
            CommDefine.BroadCastData data = new CommDefine.BroadCastData();
            // The client is re-bound to the broadcast address and port 4001, so after sending it
            // is no longer on the search port until Search is pressed again.
            udpClients.InitSocket(CommDefine.BroadcastAddress, 4001);                          //设置广播通信发送端口
            int icount=0;
            for (int i = 0; i < this.dataGrid.RowCount; i++)
            {
                data = new CommDefine.BroadCastData();

                // Pads the serial with NULs to 16 characters, the inverse of the TrimEnd in
                // AddGridRow; a longer serial is not cut.
                data.sn = Encoding.ASCII.GetBytes(dataGrid[1, i].Value.ToString().PadRight(16, '\0'));     //序列号
                byte[] ip = IPAddress.Parse(dataGrid[2, i].Value.ToString()).GetAddressBytes();                         //本地ip地址
                Array.Reverse(ip);
                byte[] gateway = IPAddress.Parse(dataGrid[3, i].Value.ToString()).GetAddressBytes();                    //终端设备网关
                Array.Reverse(gateway);                
                byte[] dns = IPAddress.Parse(dataGrid[4, i].Value.ToString()).GetAddressBytes();                        //终端设备DNS
                Array.Reverse(dns);                
                byte[] netmask = IPAddress.Parse(dataGrid[5, i].Value.ToString()).GetAddressBytes();                    //终端设备掩码
                Array.Reverse(netmask);                
                //将mac地址从字符串转成byte
                byte[] mac = new byte[6];                                               //终端设备
                for (int j = 0; j < mac.Length; j++)
                {
                    // Dashes are removed and two hex digits taken per byte: "00-1A-2B-3C-4D-5E"
                    // becomes "001A2B3C4D5E" and for j = 1 Substring(2, 2) is "1A", byte 0x1A.
                    mac[j] = Convert.ToByte((this.dataGrid[6, i].Value.ToString()).Replace("-", "").Substring(j * 2, 2), 16);
                }               
                byte[] server_ip = IPAddress.Parse(dataGrid[7, i].Value.ToString()).GetAddressBytes();                 //远程主机
                Array.Reverse(server_ip);

                data.ip = ip;                   //本地设备
                data.gateway = gateway;         //终端设备
                data.dns = dns;                 //终端设备
                data.netmask = netmask;         //终端设备
                data.mac = mac;                 //终端设备
                data.server_ip = server_ip;     //远程主机
                // The integer fields are written with BitConverter.GetBytes, so their byte order
                // is that of the machine; the serial number takes eight bytes from a UInt64.
                data.server_port = BitConverter.GetBytes(Convert.ToUInt32(dataGrid[8, i].Value.ToString()));     //远程端口
                data.fw_version = BitConverter.GetBytes(Convert.ToUInt32(dataGrid[9, i].Value.ToString()));     //终端设备
                data.verify_mode = BitConverter.GetBytes(Convert.ToUInt32(dataGrid[11, i].Value.ToString()));   //终端设备
                data.serial_num = BitConverter.GetBytes(Convert.ToUInt64(dataGrid[12, i].Value.ToString()));    //序列号
                
                udpClients.SendBuff = StructUtils.StructToBytes(data);
                if (udpClients.Send(udpClients.SendBuff))                               //广播给终端
                {
                    icount++;
                }
            }
            // The message is shown only when every row was sent successfully; with an empty grid
            // both counts are 0, so it is shown too.
            if (icount == this.dataGrid.RowCount)
            {
                Pub.MessageBoxShow(Pub.GetResText(this.formCode, "msg001", ""));                  //统计发送给终端个数
            }
        }

        //[添加已选择设备]按钮
        private void btnAddSelected_Click(object sender, EventArgs e)
        {            
            for (int i = 0; i < this.dataGrid.Rows.Count; i++)
            {             
                // EditedFormattedValue also counts a checkbox the user ticked but has not yet
                // committed.
                if (Pub.ValueToBool(this.dataGrid[0,i].EditedFormattedValue))
                {
                    AddDevice(this.dataGrid.Rows[i]);
                }
            }
            this.IsAdd = true;
            this.Close();
        }

        //[添加全部设备]按钮
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.dataGrid.Rows.Count; i++)
            {
                AddDevice(this.dataGrid.Rows[i]);
            }
            this.IsAdd = true;
            this.Close();        
        }
                   
        private void AddDevice(DataGridViewRow row)
        {
            string strDeviceID = "";          //设备ID
            string strNetIP = "";             //IP地址            
            string strNetPort = "5005";  //通讯端口
            string strInsertSQL = "";
            string IsDefault = "";
            // Maps the two module switches to a default flag: both on gives "0", only KQ gives
            // "1", only MJ gives "2"; both off leaves it empty.
            if (SystemInfo.ShowKQ == 1 && SystemInfo.ShowMJ == 1)
            {
                IsDefault = "0";
            }
            else if (SystemInfo.ShowKQ == 1 && SystemInfo.ShowMJ == 0)
            {
                IsDefault = "1";
            }
            else if (SystemInfo.ShowKQ == 0 && SystemInfo.ShowMJ == 1)
            {
                IsDefault = "2";
            }
            
            
            DataTableReader objReader = null;
            strDeviceID = row.Cells[1].Value.ToString();           
            strNetIP = row.Cells[2].Value.ToString();
            // The device is probed on the fixed port 5005, not on the port typed for the search;
            // the insert statement is built only when the probe succeeds.
            if (TestConnect(Pub.ValueToDIConnInfo(1, strDeviceID, "LAN", strNetIP, strNetPort, "0", false,this.MacSeriesTypeId,"","")))
            {
                if (this.MacSeriesTypeId == 0)
                {
                    try
                    {
                        // For family 0 the grid serial is replaced by a number from query "103"; a
                        // 0 or unparsable value becomes 1, so "7" gives ID "7" and "0" gives "1".
                        objReader = SystemInfo.db.GetDataReader(Pub.GetSQL(DBCode.DB_000300, new string[] { "103" }));
                        if (objReader.Read())
                        {
                            int i = 0;
                            int.TryParse(objReader[0].ToString(), out i);
                            if (i == 0) i++;
                            strDeviceID = i.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        Pub.ShowErrorMsg(ex);
                        return;
                    }
                    MacSeriesTypeName = Pub.GetResText("", "StaticDev", "");
                }
                else if (this.MacSeriesTypeId == 1)
                {
                    MacSeriesTypeName = Pub.GetResText("", "StarDev", "");
                }
                strInsertSQL = Pub.GetSQL(DBCode.DB_000300, new string[] { "3", strDeviceID, ((int)DeviceConnectionType.LAN).ToString(), "", "LAN", strNetIP, strNetPort, "0", "", "", Convert.ToByte(false).ToString(), this.MacSeriesTypeId.ToString(), this.MacSeriesTypeName, "", "0", "", "", IsDefault });                                                                                                //添加终端
            }
            try
            {
                // Query "809" looks up the device ID and the insert runs only when no row comes
                // back, so adding the same device twice does not create a second record.
                objReader = SystemInfo.db.GetDataReader(Pub.GetSQL(DBCode.DB_000300, new string[] { "809", strDeviceID }));
                if (!objReader.Read())
                {
                    SystemInfo.db.ExecSQL(strInsertSQL);
                }
            }
            catch (Exception ex)
            {
                Pub.ShowErrorMsg(ex);
            }
            finally
            {
                // Only the last reader assigned is closed here.
                if (objReader != null) objReader.Close();
            }
        }
        /// <summary>
        /// 测试连接设备
        /// </summary>
        /// <param name="connInfo"></param>
        /// <returns></returns>
        private bool TestConnect(TDIConnInfo connInfo)
        {
            bool res = false;
            string strMsg = "";         //终端设备当前时间
            DateTime dt = new DateTime();
            string strCmd = "";           //存放当前进行试验的命令常量字符串
            int password = 0;    //终端设备密码
            // Keys are tried in list order, 0 then 1, and the loop stops at the first one that
            // answers, which is then stored in MacSeriesTypeId.
            foreach (int key in list)    //连接选择命令
            {
                switch (key)
                {
                    //三代设备命令
                    case 1:
                        strCmd = "GetDeviceInfo";
                        DeviceCmd cmd = new DeviceCmd(strCmd);
                        StringBuilder sb = new StringBuilder(Newtonsoft.Json.JsonConvert.SerializeObject(cmd));
                        // The JSON family is always opened on port 5005 with a zero password, and
                        // success means JsonRecive returned 0 for the GetDeviceInfo command.
                        if (DeviceObject.socKetClient.Open(connInfo.NetHost, 5005, password))
                        {
                            if (DeviceObject.socKetClient.SendData(ref sb))
                            {
                                int iRet = DeviceObject.socKetClient.JsonRecive(sb);
                                if (iRet == 0)
                                {
                                    res = true;
                                }
                                else
                                {
                                    res = false;
                                }
                            }
                            else
                            {
                                res = false;
                            }
                        }
                        else
                        {
                            res = false;
                        }
                        // The socket is closed whatever the outcome, so each probe starts from a
                        // closed connection.
                        if (DeviceObject.socKetClient.IsOpen)
                            DeviceObject.socKetClient.Close();
                        break;
                    case 0:
                        //二代设备命令都在FK601dll中进行处理
                        DeviceObject.objFK623.Close();
                        DeviceObject.objFK623.InitConn(connInfo);   //初始话设备对象连接参数
                        DeviceObject.objFK623.Open();
                        // The device time is only formatted into strMsg; the next call overwrites
                        // res, so GetDeviceInfo alone decides whether family 0 answered.
                        res = DeviceObject.objFK623.GetDeviceTime(ref dt);
                        if (res)
                            strMsg = dt.ToString();
                        int deviceType = 0;
                        res = DeviceObject.objFK623.GetDeviceInfo(2, ref deviceType);                        
                        DeviceObject.objFK623.Close();
                        break;                   
                }
                if (res)
                {
                    this.MacSeriesTypeId = key;
                    break;
                }
            }
            return res;
        }

        //窗体关闭事件
        private void btnCancel_Click(object sender, EventArgs e)
        {            
            this.Close();
        }
        #endregion

        #region "表格的右键菜单事件"

        //重写datagridview抬头的CheckBox状态改变事件
        public override void ch_OnCheckBoxClicked(object sender, datagridviewCheckboxHeaderEventArgs e)
        {
            // Ticking the header checkbox applies its state to the selection column of every row.
            SelectData(e.CheckedState);
        }

        //设置所有选择的状态
        private void SelectData(bool State)
        {
            for (int i = 0; i < this.dataGrid.Rows.Count; i++)
            {
                this.dataGrid[0, i].Value = State;
            }
        }
        //选定
        private void ItemSelect_Click(object sender, EventArgs e)
        {
            SelectData(true);
        }
        //去除所有选择
        private void ItemUnselect_Click(object sender, EventArgs e)
        {
            SelectData(false);
        }
        #endregion

        private void frmSearchMac_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (udpClients != null)
            {
                // Releasing the UDP client on close stops replies from reaching a form that is
                // going away.
                udpClients.Close();
            }
        }
    }

    /// <summary>  
    /// ControlInvoker，跨线程调用(从非主界面线程跨线程调用主界面UI元素)  
    /// </summary>  
    public class ControlInvoker
    {
        /// <summary>
        /// Runs the delegate on the control's UI thread: it returns without running if the handle
        /// is not created yet or the control is disposed, blocks the calling thread until the UI
        /// thread finishes, and writes any exception to the console instead of raising it.
        /// </summary>
        public static void Invoke(Control ctl, ThreadStart thread)
        {
            try
            {
                if (!ctl.IsHandleCreated) return;
                if (ctl.IsDisposed) return;
                if (ctl.InvokeRequired)
                {
                    ctl.Invoke(thread);//调用被创建的线程里面的方法  
                }
                else
                {
                    thread();
                }
            }
            catch (Exception err)
            {
                Console.Write(err);
            }
        }
    }
}
