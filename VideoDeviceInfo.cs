using System.Collections.Generic;

namespace Gartavo
{
    /// <summary>
    /// 人脸设备的状态：登录和子连接句柄，名单管理的结果
    /// </summary>
    public class VideoDeviceInfo
    {
        public uint m_lLogin = 0;      // 登录句柄，0 表示未登录
        public uint m_lPicHandle = 0;  // 人员监控句柄
        public uint m_lWBHandle = 0;   // 名单管理句柄

        public VIDEO_SDK_FILEINDEX_INFO_EX UserInfo;   // 获取照片时的用户信息（模式 2）
        public byte[] PhotoImage;                      // 用户照片（模式 2）
        public List<string> iUserList = new List<string>();                                   // 用户 ID（模式 1）
        public List<SDK_FILEINDEX_INFO> FileIndexInfoList = new List<SDK_FILEINDEX_INFO>();   // 用户记录（模式 1）
        public bool CheckIsSave = false;   // 只取用户 ID
        public int iUserCount = 0;         // 设备上的用户总数
        public int iCount = 0;             // 本次比对记录数（模式 20）
        public int iTotalCount = 0;        // 比对记录总数（模式 20）
        public bool IsStoreLogs = false;   // 保存比对记录
    }
}
