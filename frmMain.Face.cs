/*
 * Adds a "Face device" menu to the main form with two items that share state through
 * DeviceObject.videoDeviceInfo. Connect logs into the device row read from the database, starts
 * list management with its callback, and starts receiving face captures into a picture folder.
 * Users sends a user-search configuration and then polls until the callback writes a user count,
 * showing the user IDs or a no-answer message. m_lLogin marks a live login, m_lWBHandle is the
 * list-management handle, and iUserCount and iUserList carry the search result.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Gartavo
{
    /// <summary>
    /// 主窗体的“人脸设备”菜单：连接（登录、名单管理、人员监控）和用户列表
    /// </summary>
    public partial class frmMain
    {
        /// <summary>
        /// Each entry gets a Name as well as its resource text, so the items can be found by name
        /// regardless of language.
        /// </summary>
        private void AddFaceMenu(MenuStrip menu)
        {
            ToolStripMenuItem mnuFace = new ToolStripMenuItem(Pub.GetResText("Main", "mnuFace", "Face device"));
            mnuFace.Name = "mnuFace";
            mnuFace.DropDownItems.Add(Pub.GetResText("Main", "mnuFaceConnect", "Connect"), null, mnuFaceConnect_Click).Name = "mnuFaceConnect";
            mnuFace.DropDownItems.Add(Pub.GetResText("Main", "mnuFaceUsers", "Users"), null, mnuFaceUsers_Click).Name = "mnuFaceUsers";
            menu.Items.Add(mnuFace);
        }

        //登录 DI_MacInfo 中登记的人脸设备（MacSeriesTypeId 3），启动名单管理和人员监控
        private void mnuFaceConnect_Click(object sender, EventArgs e)
        {
            if (DeviceObject.videoDeviceInfo.m_lLogin != 0)
            {
                return;   // 已连接
            }
            VIDEO_NET_DEVICEINFO deviceInfo = new VIDEO_NET_DEVICEINFO();
            int nError = 0;
            DataTableReader reader = SystemInfo.db.GetDataReader("SELECT MacIP, MacPort, MacSeriesTypeName, MacConnPWD FROM VDI_MacInfo WHERE MacSeriesTypeId = 3");
            // Only the first matching row is used. With no row, Video_Login is never called,
            // m_lLogin stays 0, and the failure message shows error 0.
            if (reader.Read())
            {
                DeviceObject.objVideo.Video_Login(reader["MacIP"].ToString(), Convert.ToUInt16(reader["MacPort"]), reader["MacSeriesTypeName"].ToString(), reader["MacConnPWD"].ToString(), ref deviceInfo, ref nError);
            }
            // Success is read from m_lLogin after the call, not from anything Video_Login returns.
            if (DeviceObject.videoDeviceInfo.m_lLogin == 0)
            {
                Pub.MessageBoxShow(Pub.GetResText("Main", "msgFaceLoginFailed", "Login to the face device failed.") + " (" + nError + ")");
                return;
            }
            // If list management does not start, no callback is registered, but the handler still
            // goes on to start face capture.
            if (DeviceObject.objVideo.Video_StartListManagement(DeviceObject.videoDeviceInfo.m_lLogin, 0))
            {
                // The delegate is kept in a DeviceObject field so it stays referenced after this
                // method returns.
                DeviceObject.ListManagementCallBack = new VideoNetAPI.ListManagementCallBack(DeviceObject.VideoFun.ListManagementCallback);
                DeviceObject.objVideo.Video_SetListManagementCallBack(DeviceObject.videoDeviceInfo.m_lWBHandle, DeviceObject.ListManagementCallBack, IntPtr.Zero);
            }
            Directory.CreateDirectory(DeviceObject.VideoFun.jpgPath);   // 抓拍图片保存在这里
            DeviceObject.VideoFun.StartReceiveFace();
        }

        //搜索用户（iOpMode 1），等待名单管理回调后显示用户 ID
        private void mnuFaceUsers_Click(object sender, EventArgs e)
        {
            // 从全零字节读出：数组都已分配，Marshal 时每个字节都有值
            VIDEO_SDK_SMART_WB_CONFIG_EX config = StructUtils.ConverBytesToStructure<VIDEO_SDK_SMART_WB_CONFIG_EX>(new byte[Marshal.SizeOf(typeof(VIDEO_SDK_SMART_WB_CONFIG_EX))]);
            config.iOpMode = 1;
            DeviceObject.videoDeviceInfo.iUserCount = -1;   // 回调最后写入用户总数
            if (DeviceObject.VideoFun.Process(config))
            {
                // Waits at most 30 polls of 100 ms, about 3 seconds, on the UI thread, and stops
                // early once iUserCount changes. If Process returns false, there is no wait and
                // the no-answer message follows.
                for (int i = 0; i < 30 && DeviceObject.videoDeviceInfo.iUserCount == -1; i++)
                {
                    Thread.Sleep(100);
                }
            }
            if (DeviceObject.videoDeviceInfo.iUserCount == -1)
            {
                Pub.MessageBoxShow(Pub.GetResText("Main", "msgFaceNoAnswer", "The face device did not answer."));
                return;
            }
            // Shows one user ID per line, with the menu text as the caption.
            MessageBox.Show(string.Join("\r\n", DeviceObject.videoDeviceInfo.iUserList), Pub.GetResText("Main", "mnuFaceUsers", "Users"));
        }
    }
}
