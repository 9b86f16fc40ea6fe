using System.Collections.Generic;

namespace Gartavo
{
    /// <summary>
    /// The device objects the whole program shares.
    /// </summary>
    public static class DeviceObject
    {
        public static FK623 objFK623 = new FK623();
        public static SocketClient socKetClient = new SocketClient();
        public static VideoSDK objVideo = new VideoSDK();
        public static VideoDeviceInfo videoDeviceInfo = new VideoDeviceInfo();
        public static VideoCommonFun VideoFun = new VideoCommonFun();
        public static VideoNetAPI.FaceMonitorCallBack FaceMonitorCallBack;
        public static VideoNetAPI.ListManagementCallBack ListManagementCallBack;
        public static List<SDK_SMART_FACE_CMP_QUERY_INFO> VideoCmpQueryInfoList = new List<SDK_SMART_FACE_CMP_QUERY_INFO>();
    }
}
