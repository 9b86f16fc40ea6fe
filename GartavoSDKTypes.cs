using System;
using System.Runtime.InteropServices;

namespace Gartavo
{
    /// <summary>
    /// 夏令时时间点，6 个 int 共 24 字节（SDK_CONFIG_NORMAL 中 144 到 167）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DSTPoint
    {
        public int iYear;
        public int iMonth;
        public int iWeek;     // 第几周
        public int iWeekDay;  // 星期几
        public int Hour;
        public int Minute;
    }

    /// <summary>
    /// 抓拍原图大小
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FACEPIC_SIZE_S
    {
        public int nWidth;
        public int nHeight;
    }

    /// <summary>
    /// 人脸位置（左上角与右下角）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FACE_POSITION_S
    {
        public int nLeft;
        public int nTop;
        public int nRight;
        public int nBottom;
    }

    /// <summary>
    /// 特征值，最长 1024 字节（SDK_FACE_ATTR.nFeatureLen 给出有效长度）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UNION_FEATURE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] feature;
    }

    /// <summary>
    /// 用户信息字段：用户 ID，36 字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UNION_USERINFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public string userid;
    }

    /// <summary>
    /// 自定义数据 1，32 字节（后接 usrdata2..usrdata4）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UNION_DATA
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string usrdata1;
    }

    /// <summary>
    /// 预留 88 字节，使 VIDEO_SDK_FILEINDEX_INFO_EX 共 1024 字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UNION_RES
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 88)]
        public byte[] res;
    }

    /// <summary>
    /// 名单管理的附加信息，按 iOpMode 读取其中一段：stUserInfo 为 VIDEO_SDK_FILEINDEX_INFO_EX，
    /// stAttendInfo 为 SDK_SMART_CUSTOM_ATTEND_STATISTICS，stCmpInfo 为 SDK_FACE_CMP_QUERY_CONDITION，
    /// 三者各 1024 字节。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UNION_Smart
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] stUserInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] stAttendInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] stCmpInfo;
    }

    /// <summary>
    /// 报警消息（MessCallBack 的缓冲区）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_AlarmInfo
    {
        public int nChannel;
        public int iEvent;   // 报警事件
        public int iStatus;  // 0 结束，1 开始
        public VIDEO_SDK_SYSTEM_TIME SysTime;
    }
}
