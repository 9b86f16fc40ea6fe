using System;

namespace Gartavo
{
    /// <summary>
    /// 人脸设备 SDK 的封装：登录、人员监控和名单管理，句柄保存在 DeviceObject.videoDeviceInfo
    /// </summary>
    public class VideoSDK
    {
        public int ErrorCode = 0;      // 名单管理返回的错误码
        public byte[] SnapPhotoBuf;    // 用户艺术照（名单管理模式 21）

        //初始化 SDK：断线、子连接断线和报警消息回调
        public bool Video_Init(VideoNetAPI.DisConnectCallBack cbDisConnect, VideoNetAPI.SubDisConnectCallBack cbSubDisConnect, VideoNetAPI.MessCallBack cbMess)
        {
            return VideoNetAPI.VideoNet_Init(cbDisConnect, cbSubDisConnect, cbMess, IntPtr.Zero);
        }

        //登录，登录句柄保存在 m_lLogin（失败为 0，nError 为错误码）
        public uint Video_Login(string ip, ushort port, string user, string password, ref VIDEO_NET_DEVICEINFO deviceInfo, ref int nError)
        {
            DeviceObject.videoDeviceInfo.m_lLogin = VideoNetAPI.VideoNet_Login(ip, port, user, password, ref deviceInfo, ref nError);
            return DeviceObject.videoDeviceInfo.m_lLogin;
        }

        public bool Video_Logout(uint lLoginID)
        {
            return VideoNetAPI.VideoNet_Logout(lLoginID);
        }

        //启动人员监控，句柄保存在 m_lPicHandle
        public bool Video_StartReceiveFaceMonitor(uint lLoginID, int nChannel, ref SDK_FACEMONITOR_INFO_FLAG infoFlag)
        {
            DeviceObject.videoDeviceInfo.m_lPicHandle = VideoNetAPI.VideoNet_StartFaceMonitor(lLoginID, nChannel, ref infoFlag);
            return DeviceObject.videoDeviceInfo.m_lPicHandle != 0;
        }

        public bool Video_SetFaceMonitorCallBack(uint lPicHandle, VideoNetAPI.FaceMonitorCallBack cb, IntPtr dwUser)
        {
            return VideoNetAPI.VideoNet_SetFaceMonitorCallBack(lPicHandle, cb, dwUser);
        }

        public bool Video_DeleteFaceMonitorCallBack(uint lPicHandle, VideoNetAPI.FaceMonitorCallBack cb, IntPtr dwUser)
        {
            return VideoNetAPI.VideoNet_DeleteFaceMonitorCallBack(lPicHandle, cb, dwUser);
        }

        public bool Video_StopReceiveFaceMonitor(uint lPicHandle)
        {
            return VideoNetAPI.VideoNet_StopFaceMonitor(lPicHandle);
        }

        //启动名单管理，句柄保存在 m_lWBHandle
        public bool Video_StartListManagement(uint lLoginID, int nChannel)
        {
            DeviceObject.videoDeviceInfo.m_lWBHandle = VideoNetAPI.VideoNet_StartListManagement(lLoginID, nChannel);
            return DeviceObject.videoDeviceInfo.m_lWBHandle != 0;
        }

        public bool Video_SetListManagementCallBack(uint lWBHandle, VideoNetAPI.ListManagementCallBack cb, IntPtr dwUser)
        {
            return VideoNetAPI.VideoNet_SetListManagementCallBack(lWBHandle, cb, dwUser);
        }

        public bool Video_DeleteListManagementCallBack(uint lWBHandle, VideoNetAPI.ListManagementCallBack cb, IntPtr dwUser)
        {
            return VideoNetAPI.VideoNet_DeleteListManagementCallBack(lWBHandle, cb, dwUser);
        }

        public bool Video_StopListManagement(uint lWBHandle)
        {
            return VideoNetAPI.VideoNet_StopListManagement(lWBHandle);
        }

        /// <summary>
        /// 发送名单管理请求，应答交给名单管理回调。picPath 是插入用户时上传的照片；
        /// 这里的请求（用户搜索等）不带照片，所以不发送它。
        /// </summary>
        public bool Video_ListManagementData(uint lWBHandle, IntPtr pConfig, int nConfigSize, string picPath)
        {
            return VideoNetAPI.VideoNet_ListManagementData(lWBHandle, pConfig, nConfigSize);
        }
    }
}
