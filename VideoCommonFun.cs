/*
 * Runs face monitoring and list management against a video device SDK kept in DeviceObject, and
 * writes the pictures and query results it receives into shared DeviceObject fields.
 * StartReceiveFace turns on every push flag, starts monitoring and registers FaceMonitorCallBack,
 * which passes each buffer to ConstructMonitorData to save the pictures it contains under jpgPath.
 * ListManagementCallback branches on the reply's operation mode and copies error codes, photos and
 * record arrays into fields that other code reads. After a disconnection the handler logs out,
 * stops both channels, logs in again with stored credentials and restarts list management and
 * monitoring. Process copies one list-management request into unmanaged memory for the duration of
 * the SDK call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Gartavo.Properties;
using System.Data;

namespace Gartavo
{
    public class VideoCommonFun
    {
        #region 人员监控功能
        public void StartReceiveFace()
        {
            // All six flags are set to 1, so pushes can carry attributes, comparison data and all
            // four picture kinds that ConstructMonitorData looks for.
            SDK_FACEMONITOR_INFO_FLAG info_flag = new SDK_FACEMONITOR_INFO_FLAG();
            info_flag.nFaceAttrEn = 1;   //是否启用人脸属性信息有效
            info_flag.nFaceCmpInfoEn = 1;//是否启用人脸比对信息有效标志位
            info_flag.nCaptureEn = 1;    //是否解析图片信息有效标志位
            info_flag.nFramePicEn = 1;   //是否启用场景图有效标志位
            info_flag.nLibPicEn = 1;     //是否启用比对库有效标志位
            info_flag.nBodyPicEn = 1;    //是否启用人体图有效标志位
            DeviceObject.objVideo.Video_StartReceiveFaceMonitor(DeviceObject.videoDeviceInfo.m_lLogin, 0, ref info_flag);
            // The callback is attached only when a picture handle is held; a zero handle leaves no
            // monitoring channel to attach to.
            if (DeviceObject.videoDeviceInfo.m_lPicHandle != 0)
            {
                // The delegate is kept in DeviceObject so the native side keeps calling a live
                // object, and so StopReceiveMonitor can pass the same instance when deleting the
                // callback.
                DeviceObject.FaceMonitorCallBack = new VideoNetAPI.FaceMonitorCallBack(FaceMonitorCallBack);
                DeviceObject.objVideo.Video_SetFaceMonitorCallBack(DeviceObject.videoDeviceInfo.m_lPicHandle, DeviceObject.FaceMonitorCallBack, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Returns 1 whether or not parsing got through every section; lbufsize is the bound that
        /// every section is checked against.
        /// </summary>
        public int FaceMonitorCallBack(uint lSubFaceHandle, IntPtr pBuffer, int lbufsize, IntPtr dwUser)
        {
            ConstructMonitorData(pBuffer, lbufsize);
            return 1;
        }

        /// <summary>
        /// Checks that the range starting at offset with the given length lies inside total. It
        /// compares length with total - offset rather than adding, so large values cannot overflow.
        /// Example: offset 100, length 50, total 140 gives 50 &lt;= 40, so false.
        /// </summary>
        private static bool FitsInBuffer(long offset, long length, long total)
        {
            return offset >= 0 && length >= 0 && offset <= total && length <= total - offset;
        }

        /// <summary>
        /// Limits a reported item count to the number of whole items that fit in the buffer.
        /// Example: count 10, bufSize 300 and a 100-byte item give fit 3, so the result is 3; a
        /// negative count or a bufSize of zero or less gives 0.
        /// </summary>
        private static int CountInBuffer(long count, int bufSize, Type itemType)
        {
            long fit = bufSize > 0 ? bufSize / Marshal.SizeOf(itemType) : 0;
            return (int)Math.Max(0, Math.Min(count, fit));
        }

        /// <summary>
        /// Walks the buffer in a fixed order: header, face attributes, comparison info, a 1024-byte
        /// user info block, then face, frame, library and body pictures. A section is present when
        /// its header length is nonzero. The first section that does not fit ends parsing, and
        /// pictures saved before that point stay on disk.
        /// </summary>
        private void ConstructMonitorData(IntPtr pBuffer, long dwDatalen)
        {
            // Nothing is read unless the whole header lies within the buffer.
            if (pBuffer == IntPtr.Zero || !FitsInBuffer(0, Marshal.SizeOf(typeof(SDK_PICTURE_HEAD)), dwDatalen))
            {
                return;
            }
            SDK_PICTURE_HEAD PictureHead = (SDK_PICTURE_HEAD)Marshal.PtrToStructure(pBuffer, typeof(SDK_PICTURE_HEAD));
            // Both structs keep their defaults when their section is absent, and the picture names
            // are still read from them further down.
            SDK_FACE_ATTR stFaceAttr = new SDK_FACE_ATTR();
            SDK_FACE_COMPARE_INFO stCmpInfo = new SDK_FACE_COMPARE_INFO();
            /*pic_head*/
            int iOffSet = Marshal.SizeOf(typeof(SDK_PICTURE_HEAD));
            // Each picture section sets this name to the name it read and saves its picture
            // under it in jpgPath.
            string szFacePicName = "";

            /*facedata*/
            if (PictureHead.nAttrInfoLen != 0)
            {
                // The offset advances by the struct size, not by nAttrInfoLen; the header length
                // only signals that the section is present.
                if (!FitsInBuffer(iOffSet, Marshal.SizeOf(typeof(SDK_FACE_ATTR)), dwDatalen))
                {
                    return;
                }
                IntPtr dwTemp = new IntPtr(pBuffer.ToInt64() + iOffSet);
                stFaceAttr = (SDK_FACE_ATTR)Marshal.PtrToStructure(dwTemp, typeof(SDK_FACE_ATTR));
                iOffSet += Marshal.SizeOf(typeof(SDK_FACE_ATTR));
            }

            /*compareinfo*/
            if (PictureHead.nCmpInfoLen != 0)
            {
                if (!FitsInBuffer(iOffSet, Marshal.SizeOf(typeof(SDK_FACE_COMPARE_INFO)), dwDatalen))
                {
                    return;
                }
                IntPtr dwTemp = new IntPtr(pBuffer.ToInt64() + iOffSet);
                stCmpInfo = (SDK_FACE_COMPARE_INFO)Marshal.PtrToStructure(dwTemp, typeof(SDK_FACE_COMPARE_INFO));
                iOffSet += Marshal.SizeOf(typeof(SDK_FACE_COMPARE_INFO));
            }

            /*userinfo1*/
            if (PictureHead.nUserInfo1Len != 0)
            {
                // The user info block is skipped at a fixed 1024 bytes without being read. An
                // overrun here is caught by the bound check of the next picture.
                iOffSet += 1024;
            }

            /*picdata*/
            if (PictureHead.nFacePicLen != 0)
            {
                if (!FitsInBuffer(iOffSet, PictureHead.nFacePicLen, dwDatalen))
                {
                    return;
                }
                IntPtr RecvBuff = new IntPtr(pBuffer.ToInt64() + iOffSet);
                byte[] facebuf = new byte[PictureHead.nFacePicLen];
                Marshal.Copy(RecvBuff, facebuf, 0, (int)PictureHead.nFacePicLen);
                // Face, frame and body picture names come from the attribute struct; only the
                // library picture takes its name from the comparison record.
                szFacePicName = stFaceAttr.stFacePicname;
                SnapPicture(Path.Combine(jpgPath, szFacePicName), facebuf, PictureHead.nFacePicLen);
                // Each picture begins right after the previous one. Example: with no comparison
                // section and a 2000-byte face picture, the frame picture starts at header size +
                // attribute size + 1024 + 2000.
                iOffSet += (int)PictureHead.nFacePicLen;
            }

            if (PictureHead.nFramePicLen != 0)
            {
                if (!FitsInBuffer(iOffSet, PictureHead.nFramePicLen, dwDatalen))
                {
                    return;
                }
                IntPtr RecvBuff = new IntPtr(pBuffer.ToInt64() + iOffSet);
                byte[] framebuf = new byte[PictureHead.nFramePicLen];
                Marshal.Copy(RecvBuff, framebuf, 0, (int)PictureHead.nFramePicLen);
                szFacePicName = stFaceAttr.stFramePicname;
                SnapPicture(Path.Combine(jpgPath, szFacePicName), framebuf, PictureHead.nFramePicLen);
                iOffSet += (int)PictureHead.nFramePicLen;
            }

            if (PictureHead.nLibPicLen != 0)
            {
                if (!FitsInBuffer(iOffSet, PictureHead.nLibPicLen, dwDatalen))
                {
                    return;
                }
                IntPtr RecvBuff = new IntPtr(pBuffer.ToInt64() + iOffSet);
                byte[] libbuf = new byte[PictureHead.nLibPicLen];
                Marshal.Copy(RecvBuff, libbuf, 0, (int)PictureHead.nLibPicLen);
                // The library picture is named from the matched index entry in the comparison
                // info.
                szFacePicName = stCmpInfo.stIndexInfo.picname;
                SnapPicture(Path.Combine(jpgPath, szFacePicName), libbuf, PictureHead.nLibPicLen);
                iOffSet += (int)PictureHead.nLibPicLen;
            }

            if (PictureHead.nBodyPicLen != 0)
            {
                if (!FitsInBuffer(iOffSet, PictureHead.nBodyPicLen, dwDatalen))
                {
                    return;
                }
                IntPtr RecvBuff = new IntPtr(pBuffer.ToInt64() + iOffSet);
                byte[] bodybuff = new byte[PictureHead.nBodyPicLen];
                Marshal.Copy(RecvBuff, bodybuff, 0, (int)PictureHead.nBodyPicLen);
                szFacePicName = stFaceAttr.szBodyPicName;
                SnapPicture(Path.Combine(jpgPath, szFacePicName), bodybuff, PictureHead.nBodyPicLen);
                iOffSet += (int)PictureHead.nBodyPicLen;
            }
        }
        #endregion

        #region 人脸抓拍
        /// <summary>
        /// Returns false without writing anything for a null name, an empty buffer or a zero
        /// length. Otherwise it writes the first nDatalen bytes of fileBuf.
        /// </summary>
        public bool SnapPicture(String fileName, byte[] fileBuf, ulong nDatalen)
        {
            if (fileName == null || fileBuf.Length == 0 || nDatalen == 0)
            {
                return false;
            }
            // File.Create truncates an existing file, so a picture that arrives again under the
            // same name replaces the earlier image.
            using (System.IO.FileStream fs = System.IO.File.Create(fileName))
            {
                fs.Write(fileBuf, 0, (int)nDatalen);
                fs.Close();
                return true;
            }
        }

        #endregion

        #region 人脸布控连接
        /// <summary>
        /// Tears down in order: logout, then the list and monitor channels, whose stop methods
        /// clear their handles, then m_lLogin. Because m_lLogin is zeroed before Reconnection, a
        /// nonzero result means it was set again during that call, and only then are both channels
        /// restarted.
        /// </summary>
        public void DisConnectCallBackFun(uint LoginID, string IPAddress, long Port, IntPtr User)
        {
            DeviceObject.objVideo.Video_Logout(DeviceObject.videoDeviceInfo.m_lLogin);
            DeviceObject.VideoFun.StopOperationList();
            DeviceObject.VideoFun.StopReceiveMonitor();
            DeviceObject.videoDeviceInfo.m_lLogin = 0;
            uint nLoginID = Reconnection(IPAddress, Port);
            if (nLoginID != 0)
            {
                // The result of the start call is ignored; the callback is registered only if a
                // list handle is held afterwards.
                DeviceObject.objVideo.Video_StartListManagement(DeviceObject.videoDeviceInfo.m_lLogin, 0);//启动名单管理通信
                if (DeviceObject.videoDeviceInfo.m_lWBHandle != 0)
                {
                    // The stored delegate is the one StopOperationList later passes to
                    // Video_DeleteListManagementCallBack.
                    DeviceObject.ListManagementCallBack = new VideoNetAPI.ListManagementCallBack(DeviceObject.VideoFun.ListManagementCallback);
                    DeviceObject.objVideo.Video_SetListManagementCallBack(DeviceObject.videoDeviceInfo.m_lWBHandle, DeviceObject.ListManagementCallBack, IntPtr.Zero);
                }
                StartReceiveFace();//启动人员监控功能
            }

            System.Threading.Thread.Sleep(1);
        }

        //重连
        private uint Reconnection(string ip, long port)
        {
            try
            {
                // When no row matches, login is still attempted with these empty values.
                string version = "";
                string psw = "";
                VIDEO_NET_DEVICEINFO m_Device = new VIDEO_NET_DEVICEINFO();
                int m_nError = 0;
                // Single quotes are doubled before the IP is placed inside the quoted SQL literal;
                // the port goes in as its decimal text.
                string safeIp = ip == null ? null : ip.Replace("'", "''");
                DataTableReader reader = SystemInfo.db.GetDataReader("SELECT * FROM VDI_MacInfo WHERE MacIP = '" + safeIp + "' AND MacPort = " + port.ToString());
               
                // Only the first matching row is used.
                if (reader.Read())
                {
                    version = reader["MacSeriesTypeName"].ToString();
                    psw = reader["MacConnPWD"].ToString();
                }
                // The port is cast to ushort, so values above 65535 wrap: 70000 becomes 4464.
                DeviceObject.objVideo.Video_Login(ip, (ushort)port, version, psw, ref m_Device, ref m_nError);
            }
            catch
            {
            }
            // Any exception is swallowed, and the caller gets whatever m_lLogin holds at this
            // point.
            return DeviceObject.videoDeviceInfo.m_lLogin;
        }

        //子连接断开回调
        public void SubDisConnectCallBack(uint lLoginID, SubConnType type, int nChannel, IntPtr nUser)
        {
            // A dropped preview connection needs no action here; a monitor drop stops monitoring
            // and a list drop stops list management.
            if (type == SubConnType.conn_realTimePlay)//实时预览
            {
            }
            else if (type == SubConnType.conn_faceMonitor)//人员布控连接断开
            {
                StopReceiveMonitor();
            }
            else if (type == SubConnType.conn_faceBlackAndWhitelList)// 名单管理
            {
                StopOperationList();
            }
        }

        #endregion

        /// <summary>
        /// Read from settings when the object is created; it is both the folder for saved pictures
        /// and the path given to Video_ListManagementData.
        /// </summary>
        public string jpgPath = Settings.Default.PicturePath;
        /// <summary>
        /// 停止布控
        /// </summary>
        public void StopReceiveMonitor()
        {
            // A zero handle means monitoring is already stopped, so repeated calls do nothing. The
            // callback is removed before the channel is stopped, then the handle is cleared.
            if (DeviceObject.videoDeviceInfo.m_lPicHandle != 0)
            {
                DeviceObject.objVideo.Video_DeleteFaceMonitorCallBack(DeviceObject.videoDeviceInfo.m_lPicHandle, DeviceObject.FaceMonitorCallBack, IntPtr.Zero);
                DeviceObject.objVideo.Video_StopReceiveFaceMonitor(DeviceObject.videoDeviceInfo.m_lPicHandle);
                DeviceObject.videoDeviceInfo.m_lPicHandle = 0;
            }
            return;
        }

        /// <summary>
        /// 停止名单管理
        /// </summary>
        public void StopOperationList()
        {
            // Same teardown as monitoring, but afterwards list management is started again on the
            // current login, and no callback is registered here.
            if (DeviceObject.videoDeviceInfo.m_lWBHandle != 0)
            {
                DeviceObject.objVideo.Video_DeleteListManagementCallBack(DeviceObject.videoDeviceInfo.m_lWBHandle, DeviceObject.ListManagementCallBack, IntPtr.Zero);
                DeviceObject.objVideo.Video_StopListManagement(DeviceObject.videoDeviceInfo.m_lWBHandle);
                DeviceObject.videoDeviceInfo.m_lWBHandle = 0;
                if (!DeviceObject.objVideo.Video_StartListManagement(DeviceObject.videoDeviceInfo.m_lLogin, 0))
                {
                    return;
                }
            }
            return;
        }

        public bool MessCallback(uint lLoginID, IntPtr pBuf, int dwBufLen, IntPtr nUser)
        {
            // Reads an alarm struct from the buffer and returns true for every message.
            SDK_AlarmInfo info = (SDK_AlarmInfo)Marshal.PtrToStructure(pBuf, typeof(SDK_AlarmInfo));
            return true;
        }

        private Base Pub = new Base();
        /// <summary>
        /// pConfig says which operation the reply is for, and pBuffer holds that operation's
        /// payload of lbufsize bytes. Results go into DeviceObject fields, and the method always
        /// returns 0.
        /// </summary>
        public int ListManagementCallback(uint lSubFaceHandle, IntPtr pBuffer, int lbufsize, IntPtr pConfig, IntPtr nUser)
        {
            VIDEO_SDK_SMART_WB_CONFIG_EX WbExtend = new VIDEO_SDK_SMART_WB_CONFIG_EX();
            VIDEO_SDK_FILEINDEX_INFO_EX FileIndexInfo = new VIDEO_SDK_FILEINDEX_INFO_EX();
            WbExtend = (VIDEO_SDK_SMART_WB_CONFIG_EX)Marshal.PtrToStructure(pConfig, typeof(VIDEO_SDK_SMART_WB_CONFIG_EX));
            FileIndexInfo = StructUtils.ConverBytesToStructure<VIDEO_SDK_FILEINDEX_INFO_EX>(WbExtend.uSmart.stUserInfo);

            // Mode 6 is a separate if, so after storing the error code it matches none of the
            // branches below.
            if (6 == WbExtend.iOpMode)//错误代码获取
            {
                DeviceObject.objVideo.ErrorCode = WbExtend.iErrorCode;
            }
            if (2 == WbExtend.iOpMode)//获取用户对应的照片
            {
                DeviceObject.videoDeviceInfo.UserInfo = FileIndexInfo;
                // Each photo reply replaces the previous buffer with a full copy of the payload.
                DeviceObject.videoDeviceInfo.PhotoImage = new byte[lbufsize];
                Marshal.Copy(pBuffer, DeviceObject.videoDeviceInfo.PhotoImage, 0, lbufsize);
            }
            else if (1 == WbExtend.iOpMode)//搜索用户信息
            {
                DeviceObject.objVideo.ErrorCode = WbExtend.iErrorCode;
                // The count is limited by the buffer. If iAllNums is 50 but only 20 records fit,
                // 20 are read, while iUserCount below still records 50.
                int userCount = CountInBuffer(WbExtend.iAllNums, lbufsize, typeof(SDK_FILEINDEX_INFO));
                SDK_FILEINDEX_INFO[] USER = new SDK_FILEINDEX_INFO[userCount];
                // Both lists are replaced on every search reply, so only the latest page is kept.
                DeviceObject.videoDeviceInfo.iUserList = new List<string>();
                DeviceObject.videoDeviceInfo.FileIndexInfoList = new List<SDK_FILEINDEX_INFO>();
                for (int i = 0; i < userCount; i++)
                {
                    USER[i] = (SDK_FILEINDEX_INFO)Marshal.PtrToStructure(IntPtr.Add(pBuffer, Marshal.SizeOf(typeof(SDK_FILEINDEX_INFO)) * i), typeof(SDK_FILEINDEX_INFO));
                    // When CheckIsSave is true, only user IDs are collected; otherwise the full
                    // records are kept as well.
                    if (DeviceObject.videoDeviceInfo.CheckIsSave)
                    {
                        DeviceObject.videoDeviceInfo.iUserList.Add(USER[i].uUserInfo.userid);
                    }
                    else
                    {
                        DeviceObject.videoDeviceInfo.FileIndexInfoList.Add(USER[i]);
                        DeviceObject.videoDeviceInfo.iUserList.Add(USER[i].uUserInfo.userid);
                    }
                }
                DeviceObject.videoDeviceInfo.iUserCount = WbExtend.iAllNums;
            }
            else if (19 == WbExtend.iOpMode)//人员信息统计
            {
                SDK_SMART_CUSTOM_ATTEND_STATISTICS customAttendStatistics = StructUtils.ConverBytesToStructure<SDK_SMART_CUSTOM_ATTEND_STATISTICS>(WbExtend.uSmart.stAttendInfo);
                int attendCount = CountInBuffer(customAttendStatistics.iCount, lbufsize, typeof(SDK_SMART_FACE_CMP_QUERY_INFO));
                SDK_SMART_FACE_CMP_QUERY_INFO[] smart_Face_CMP_Query_Info = new SDK_SMART_FACE_CMP_QUERY_INFO[attendCount];
                // Mode 19 appends to VideoCmpQueryInfoList without clearing it, and only when the
                // error code is 1 and the count is positive.
                if (WbExtend.iErrorCode == 1 && customAttendStatistics.iCount > 0)
                {
                    for (int i = 0; i < attendCount; i++)
                    {
                        smart_Face_CMP_Query_Info[i] = (SDK_SMART_FACE_CMP_QUERY_INFO)Marshal.PtrToStructure(IntPtr.Add(pBuffer, Marshal.SizeOf(typeof(SDK_SMART_FACE_CMP_QUERY_INFO)) * i), typeof(SDK_SMART_FACE_CMP_QUERY_INFO));
                        DeviceObject.VideoCmpQueryInfoList.Add(smart_Face_CMP_Query_Info[i]);
                    }
                }
            }
            else if (20 == WbExtend.iOpMode)//查询比对信息
            {
                SDK_FACE_CMP_QUERY_CONDITION faceCmpQueryInfo = StructUtils.ConverBytesToStructure<SDK_FACE_CMP_QUERY_CONDITION>(WbExtend.uSmart.stCmpInfo);
                // The counts are stored even when no records are read; records are appended only
                // when IsStoreLogs is true and the error code is 1.
                DeviceObject.videoDeviceInfo.iCount = faceCmpQueryInfo.iCount;
                DeviceObject.videoDeviceInfo.iTotalCount = faceCmpQueryInfo.iTotalCount;
                int cmpCount = CountInBuffer(faceCmpQueryInfo.iCount, lbufsize, typeof(SDK_SMART_FACE_CMP_QUERY_INFO));
                SDK_SMART_FACE_CMP_QUERY_INFO[] smart_Face_CMP_Query_Info = new SDK_SMART_FACE_CMP_QUERY_INFO[cmpCount];
                if (DeviceObject.videoDeviceInfo.IsStoreLogs)
                {
                    if (WbExtend.iErrorCode == 1 && faceCmpQueryInfo.iCount > 0)
                    {
                        for (int i = 0; i < cmpCount; i++)
                        {
                            smart_Face_CMP_Query_Info[i] = (SDK_SMART_FACE_CMP_QUERY_INFO)Marshal.PtrToStructure(IntPtr.Add(pBuffer, Marshal.SizeOf(typeof(SDK_SMART_FACE_CMP_QUERY_INFO)) * i), typeof(SDK_SMART_FACE_CMP_QUERY_INFO));
                            DeviceObject.VideoCmpQueryInfoList.Add(smart_Face_CMP_Query_Info[i]);
                        }
                    }
                }
            }
            else if (21 == WbExtend.iOpMode)//获取用户艺术照
            {
                // The whole payload is copied into SnapPhotoBuf, replacing any earlier one.
                DeviceObject.objVideo.SnapPhotoBuf = new byte[lbufsize];
                Marshal.Copy(pBuffer, DeviceObject.objVideo.SnapPhotoBuf, 0, lbufsize);
            }
            else if (4 == WbExtend.iOpMode)//单个用户插入
            {
                DeviceObject.objVideo.ErrorCode = WbExtend.iErrorCode;
            }

            return 0;
        }

        //处理名单管理
        public bool Process(VIDEO_SDK_SMART_WB_CONFIG_EX pConfig)
        {
            // The block is sized to the struct and freed in finally even if the call throws, so
            // the pointer is only valid during Video_ListManagementData.
            IntPtr PC = Marshal.AllocHGlobal(Marshal.SizeOf(pConfig));
            try
            {
                // fDeleteOld is false because the freshly allocated block holds no earlier
                // structure to release.
                Marshal.StructureToPtr(pConfig, PC, false);
                return DeviceObject.objVideo.Video_ListManagementData(DeviceObject.videoDeviceInfo.m_lWBHandle, PC, Marshal.SizeOf(typeof(VIDEO_SDK_SMART_WB_CONFIG_EX)), jpgPath);
            }
            finally
            {
                Marshal.FreeHGlobal(PC);
            }
        }
    }
}
