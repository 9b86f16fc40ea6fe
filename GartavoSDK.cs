using System.Runtime.InteropServices;

namespace Gartavo
{
    /// <summary>
    /// Command codes for device configuration. Values start at 20, and each unassigned member is
    /// one more than the one before it. The device matches on the number, not the name, so
    /// inserting, removing or reordering a member without an explicit value shifts every later code
    /// up to the next explicit one. For example, E_SDK_VIDEO_PREVIEW comes out as 97 only because
    /// the run from 20 is unbroken, which is what lets E_SDK_CONFIG_NET_DECODER_V2 = 98 follow
    /// without a gap.
    /// </summary>
    public enum VIDEO_SDK_CONFIG_TYPE
    {
        E_SDK_CONFIG_NOTHING = 20, //没有动作
        E_SDK_CONFIG_USER,
        E_SDK_CONFIG_ADD_USER,     //添加用户
        E_SDK_CONFIG_MODIFY_USER,  //修改用户信息
        E_SDK_CONFIG_DELETE_USER,  //删除用户
        E_SDK_CONFIG_ADD_GROUP,    //添加用户组
        E_SDK_CONFIG_MODIFY_GROUP, //修改用户组 
        E_SDK_COFIG_DELETE_GROUP,  //删除用户组 
        E_SDK_CONFIG_MODIFY_PSW,   //修改密码 
        /*能力集合里分支项*/
        E_SDK_CONFIG_ABILITY_SYSFUNC,   //系统能力级
        E_SDK_CONFIG_ABILTY_ENCODE,     //编码能力级
        E_SDK_CONFIG_ABILITY_PTZPRO,    //云台能力级
        E_SDK_COMFIG_ABILITY_COMMPRO,   //串口能力级
        E_SDK_CONFIG_ABILITY_MOTION_FUNC,   //移动侦测的能力集
        E_SDK_CONFIG_ABILITY_BLIND_FUNC,    //遮挡的能力集
        E_SDK_CONFIG_ABILITY_DDNS_SERVER,   //DDNS服务能力级
        E_SDK_CONFIG_ABILITY_TALK,          //语音对讲能力集
        /*系统配置项*/
        E_SDK_CONFIG_SYSINFO,       //系统信息，只有读操作
        E_SDK_CONFIG_SYSNORMAL,     //常规参数
        E_SDK_CONFIG_SYSENCODE,     //编码参数
        E_SDK_CONFIG_SYSNET,        //网络参数
        E_SDK_CONFIG_PTZ,           //云台参数
        E_SDK_CONFIG_COMM,          //串口
        E_SDK_CONFIG_RECORD,        //录象
        E_SDK_CONFIG_MOTION,        //移动侦测
        E_SDK_CONFIG_SHELTER,       //遮挡
        E_SDK_CONFIG_VIDEO_LOSS,    //视频丢失
        E_SDK_CONFIG_ALARM_IN,      //外部告警输入
        E_SDK_CONFIG_ALARM_OUT,     //外部告警输出
        E_SDK_CONFIG_DISK_MANAGER,   //磁盘管理
        E_SDK_CONFIG_OUT_MODE,       //视频输出模式
        E_SDK_CONFIG_CHANNEL_NAME,  //通道名称
        E_SDK_CONFIG_AUTO,          //设备自动维护
        E_SDK_CONFIG_DEFAULT,       //恢复默认配置
        E_SDK_CONFIG_DISK_INFO,     //获取硬盘信息相关
        E_SDK_CONFIG_LOG_INFO,      //获取日志信息相关
        E_SDK_CONFIG_NET_IPFILTER,  //IP过虑器
        E_SDK_CONFIG_NET_DHCP,      //DHCP的ip获取
        E_SDK_CONFIG_NET_DDNS,      //ddns域名服务配置
        E_SDK_CONFIG_NET_EMAIL,     //Email邮箱配置
        E_SDK_CONFIG_NET_MULTICAST, //多播组配置
        E_SDK_CONFIG_NET_NTP,       //NTP校时的配置
        E_SDK_CONFIG_NET_PPPOE,     //PPPOE拨号上网的配置
        E_SDK_CONFIG_NET_DNS,       //设置DNS服务器
        E_SDK_CONFIG_NET_FTPSERVER, //设置FTP服务器
        E_SDK_CONFIG_SYS_TIME,      //系统时间的校准
        E_SDK_CONFIG_CLEAR_LOG,     //清除服务器的日志
        E_SDK_REBOOT_DEV,           //服务器重启

        E_SDK_CONFIG_ABILITY_LANG,  //语言类型的支持能力集
        E_SDK_CONFIG_VIDEO_FORMAT,  //视频制式 PAL NTSC
        E_SDK_CONFIG_COMBINEENCODE, //画中画参数设置
        E_SDK_CONFIG_EXPORT,        //配置导出
        E_SDK_CONFIG_IMPORT,        //配置导入
        E_SDK_LOG_EXPORT,           //日志导出
        E_SDK_CONFIG_COMBINEENCODEMODE, //画中画合成模式
        E_SDK_WORK_STATE,           //获取服务器状态
        E_SDK_ABILITY_LANGLIST,     //多国语言列表
        E_SDK_CONFIG_NET_ARSP,      //自适应ARSP服务器地址配置——该协议已作废，停止维护
        E_SDK_CONFIG_SNAP_STORAGE,  //拍照存储配置 —— 拍照存储到SD卡

        E_SDK_CONFIG_NET_3G,        //3G网络属性配置  
        E_SDK_CONFIG_NET_MOBILE,    //手机监控服务器功能设置   
        E_SDK_CONFIG_UPGRADEINFO,   //在线升级模块
        E_SDK_CONFIG_NET_DECODER,   //网络解码器， 解码器，在线升级模块，简单隐私设置 共用一个能力集
        E_SDK_ABILITY_VSTD,			//视频制式能力集
        E_SDK_CONFIG_ABILITY_VSTD,  //视频制式
        E_SDK_CONFIG_NET_UPNP,      //UPNP配置
        E_SDK_CONFIG_NET_WIFI,      //无线网络配置
        E_SDK_CONFIG_NET_WIFI_AP_LIST,  //搜索到的无线网络列表
        E_SDK_CONFIG_SYSENCODE_SIMPLIIFY,   //简易隐私编码配置
        E_SDK_CONFIG_ALARM_CENTER,
        E_SDK_CONFIG_NET_ALARM, //告警服务器配置
        E_SDK_CONFIG_NET_MEGA,     //mega sever的配置
        E_SDK_CONFIG_NET_XINGWANG,     //XINGWANG sever的配置
        E_SDK_CONFIG_NET_SHISOU,
        E_SDK_CONFIG_NET_VVEYE,
        E_SDK_CONFIG_NET_PHONEMSG,     ///< 手机上传数据能力集
        E_SDK_CONFIG_NET_PHONEMEDIAMSG,        ///< 手机上传媒体数据能力集
        E_SDK_VIDEO_PREVIEW,            //  视屏预览配置项
        /// <summary>
        /// From here on, explicit values pin the codes. If the implicit run before this line grows
        /// past 97, it collides with 98. C# allows duplicate enum values, so that collision
        /// compiles without any warning.
        /// </summary>
        E_SDK_CONFIG_NET_DECODER_V2     = 98,       // 解码器配置
        E_SDK_CONFIG_NET_DECODER_V3     = 99,       // 解码器配置
        E_SDK_CONFIG_ABILITY_SERIALNO   = 100,     // 序列号  
        E_SDK_CONFIG_NET_RTSP = 101,       //rtsp服务器相关
        E_SDK_GUISET = 102,
        E_SDK_CATCHPIC = 103,

        E_SDK_VIDEOCOLOR = 104,
        E_SDK_CONFIG_COMM485 = 105,
        E_SDK_COMFIG_ABILITY_COMMPRO485 = 106, //485能力级
        E_SDK_CONFIG_SYS_TIME_NORTC = 107,    //非本机时区时间设置
        E_SDK_CONFIG_REMOTECHANNEL = 108,   //远程通道号设置
        E_SDK_CONFIG_OPENTRANSCOMCHANNEL = 109, //打开串口透传通道
        E_SDK_CONFIG_CLOSETRANSCOMCHANNEL = 110, //关闭串口透传通道
        E_SDK_CONFIG_SERIALWIRTE = 111, //串口写
        E_SDK_CONFIG_SERIALREAD = 112,  //串口读
        E_SDK_CONFIG_CHANNELTILE_DOT = 113,     //点阵图相关
		E_SDK_CONFIG_CAMERA = 114,				//警车摄像机相关
		E_SDK_CONFIG_ABILITY_CAMERA = 115,		//摄像机能力集
		E_SDK_CONFIG_BUGINFO = 116,					// bug信息
		/// <summary>
		/// The members from here up to E_SDK_CFG_CUSTOMIZED_QT have no explicit values and count up
		/// from BUGINFO's 116. A member added or removed in this run changes every code after it
		/// until the explicit 218.
		/// </summary>
		E_SDK_CONFIG_STORAGENOTEXIST,	//!<存储位置不存在，对应SDK_NetDVR_Config
		E_SDK_CONFIG_STORAGELOWSPACE,	//!<存储空间不足，对应SDK_NetDVR_Config
		E_SDK_CONFIG_STORAGEFAILURE,	//!<存储失败，对应SDK_NetDVR_Config
		E_SDK_CFG_NETIPCONFLICT,		//!<IP冲突，对应SDK_NetDVR_Config
		E_SDK_CFG_NETABORT,				//!<网线断开，对应SDK_NetDVR_Config
		E_SDK_CONFIG_CHNSTATUS,         //!专用于录像/抓图通道状态信息的查询inBuffer=NULL
		E_SDK_CONFIG_CHNMODE,           //!<专用于查询出录像时通道启用的区域遮挡，移动侦测，区域检测
		E_SDK_CONFIG_NET_DAS,			//!< DAS配置
		E_SDK_CONFIG_CAR_INPUT_EXCHANGE,	//!< 传感器输入交换
		E_SDK_CONFIG_DELAY_TIME,	//!< 延迟录像时间
		E_SDK_CONFIG_NET_ORDER,	//!< 网络优先级配置
        E_SDK_CONFIG_ABILITY_NETORDER,  //!< 网络优先级配置能力集
        E_SDK_CONFIG_CARPLATE,	//!< 车牌号
        E_SDK_CONFIG_LOCALSDK_NET_PLATFORM,	//!< 本地转发平台配置
        E_SDK_CONFIG_GPS_TIMING,	//!< gps授时
        E_SDK_CONFIG_VIDEO_ANALYZE,	//!< 视频分析配置
        E_SDK_CONFIG_GODEYE_ALARM,	//!< 天眼相关配置
        E_SDK_CONFIG_NAT_STATUS_INFO,   //!< NAT状态信息配置
        E_SDK_CONFIG_BUGINFOSAVE,   //!<bug信息保存开关
        E_SDK_CONFIG_MEDIA_WATERMARK,   //!<媒体文件叠加水印
        E_SDK_CONFIG_ENCODE_STATICPARAM,   //!<编码静态参数
		E_SDK_CONFIG_LOSS_SHOW_STR,	//!< 信号丢失的图片叠加的文字
        E_SDK_CONFIG_DIGMANAGER_SHOW,   //!< 用于区分界面上ipc的显示格式
        E_SDK_CONFIG_ABILITY_ANALYZEABILITY,    //!< 发送智能分析品牌信息
        E_SDK_CONFIG_VIDEOOUT_PRIORITY,     //!< 视频输出优先级
        E_SDK_CONFIG_NAT,            //!< NAT  配置
        E_SDK_CONFIG_CPCINFO,//!< CPC信息
        E_SDK_CONFIG_STORAGE_POSITION,	//!< 设备存储位置
        E_SDK_CONFIG_ABILITY_CARSTATUSNUM,     //!< 车辆状态量数
        E_SDK_CFG_VPN,                          //!< icc专用VPN配置
        E_SDK_CFG_VIDEOOUT,         //!< 视频输出
        E_SDK_CFG_ABILITY_VGARESOLUTION,   //!< 后视分辨率配置能力集
        E_SDK_CFG_NET_LOCALSEARCH,  //!< 本地网络搜索 获取局域网ip
        E_SDK_CFG_NETPLAT_KAINENG,  //!< 凯能平台
        E_SDK_CFG_ENCODE_STATICPARAM_V2, //!<编码静态参数  V2 
        E_SDK_ABILITY_ENC_STATICPARAM, //!<编码静态参数能力级
		E_SDK_CFG_C7_PLATFORM,	//!<C7平台
		E_SDK_CFG_MAIL_TEST,	//!< 测试邮件
        E_SDK_CFG_NET_KEYBOARD,  //!< 网络键盘
        E_SDK_ABILITY_NET_KEYBOARD,  //!< 查询网络键盘能力级
        E_SDK_CFG_SPVMN_PLATFORM, //!< spvmn平台
        E_SDK_CFG_PMS,  //!< 姿态检测
        E_SDK_CFG_OSD_INFO, //! OSD信息
        E_SDK_CFG_KAICONG,  //!< 开聪平台配置
        E_SDK_CFG_DIGITAL_REAL, //!< 实时数字预览信息,字符集配置
        E_SDK_ABILITY_PTZCONTROL,
        E_SDK_CFG_XMHEARTBEAT,          //!< 信令心跳周期
        E_SDK_CFG_MONITOR_PLATFORM, //!< 监控平台
        E_SDK_CFG_PARAM_EX,     //!< 不使用实时设置接口的参数
        E_SDK_CFG_NETPLAT_ANJU_P2P,  //!< 安居P2P平台
        E_SDK_GPS_STATUS,   //!< gps状态
        E_SDK_WIFI_STATUS,  //!< wifi状态
        E_SDK_3G_STATUS,    //!< 3G状态
        E_SDK_DAS_STATUS,   //!< DAS状态
        E_SDK_ABILITY_DECODE_DELEY,     //!< 解码相关的保持能力级
        E_SDK_CFG_DECODE_PARAM,     //!< 解码相关配置
        E_SDK_CFG_VIDEOCOLOR_CUSTOM,    //!< 自定义颜色配置
        E_SDK_ABILITY_ONVIF_SUB_PROTOCOL,   //!< onvif子协议能力级
        E_SDK_CONFIG_EXPORT_V2,        //!!< 配置导出 增强版 区分导设备参数和配置文件
        E_SDK_CFG_CAR_BOOT_TYPE,    //!< 车机设备启动方式查询
        E_SDK_CFG_IPC_ALARM,            //!< IPC 报警配置
        E_SDK_CFG_NETPLAT_TUTK_IOTC,	 //!< TUTK IOTC配置
		E_SDK_CFG_BAIDU_CLOUD,	//!< 百度云
		E_SDK_CFG_SMARTDETECTION_CODEC,	//!< 接入智能分析芯片参数
		E_SDK_CFG_SMARTDETECTION_DETECT,	//!< 智能分析芯片能力
		E_SDK_CFG_SMARTDETECTION_CONTROL,	//!< 智能分析芯片控制
		E_SDK_CFG_SMARTDETECTION_LUMINANCE,	//!< 亮度异常检测
		E_SDK_CFG_SMARTDETECTION_MOVE,	//!< 异常移动检测
		E_SDK_CFG_SMARTDETECTION_OCCLUSION,	//!< 异常遮挡检测
		E_SDK_CFG_SMARTDETECTION_CROSSLINE,	//!< 人员绊线检测
		E_SDK_CFG_SMARTDETECTION_CROSSAREA,	//!< 人员边界入侵检测alarmIndex= SDK_PEA_E_SIGNALALARM 时使用该协议
		E_SDK_CFG_SMARTDETECTION_COLOR,	//!< 颜色方差异常检测 alarmIndex= SDK_PEA_E_SIGNALALARM 时使用该协议
		E_SDK_CFG_SMARTDETECTION_SOUND,	//!< 音频突变检测 alarmIndex= SDK_PEA_E_SIGNALALARM 时使用该协议
		E_SDK_CFG_SMARTDETECTION_LOSEOBJ,	//!< 物品遗弃与看护； alarmIndex= SDK_PEA_E_SIGNALALARM 时使用该协议
		E_SDK_CFG_CALIBRATION_GET_CAMERA_PARAMETER,	//!< NULL转化为通用的string
		E_SDK_CFG_CALIBRATION_SET_SUBCAMERA_CONNECTINFO,	//!< SDK_SMART_CALIBRATION_PARA_EX
		E_SDK_CFG_CALIBRATION_SET_POINTS,	//!< SDK_SMART_CALIBRATION_PARA
		E_SDK_CFG_CALIBRATION_ACTION,	//!< SDK_SMART_CALIBRATION_PARA
        E_SDK_CFG_CALIBRATION_MODE, //模式设置 FXP_PTZ_CONTROL_CALIBRATION
        E_SDK_CFG_CALIBRATION_ZOOMTIMES,
        E_SDK_CFG_CALIBRATION_PTZINFO,

		E_SDK_CFG_CALIBRATION_PANOTYPE,	//!< NULL转化为通用的string
        E_SDK_CFG_CALIBRATION_SETINFO_YW,                         //!< SDK_CFG_CALIBRATION_SETINFO_YW
        E_SDK_CFG_CALIBRATION_RESULT_YW,                          //!< SDK_CFG_CALIBRATION_RESULT_YW
        E_SDK_CFG_CALIBRATION_ENCRYPT,                            //!< SDK_CFG_CALIBRATION_RESULT_YW
        E_SDK_CFG_CALIBRATION_NAMING,                            //!< SDK_CFG_CALIBRATION_RESULT_YW
        E_SDK_CFG_FACECOMPARE_RESULT_ALARM,                       //!< SDK_CFG_FACECOMPARE_RESULT_ALARM
        E_SDK_CFG_SMARTFACE_COMMON_PARAMETER,                           //!< 通用配置 结构体SDK_FACE_COMM_PARAM_IN
        E_SDK_CFG_SMARTFACE_AREADETECTION,                              //!< 智能人脸区域设置 结构体SDK_NET_FACE_POLYGON
        E_SDK_CFG_SMARTFACE_AREASHIELDED,                               //!< 智能人脸屏蔽区域设置 结构体SDK_NET_FACE_POLYGON 详细数据为多边形
        E_SDK_CFG_SMARTFACE_VERSION,                              //!< 智能人脸能力级版本信息 结构体SDK_NET_FACE_VERSION
        E_SDK_CFG_SMARTFACE_ALARM,                                //!< 检测报警
        E_SDK_CFG_SMARTFACE_ALARM_NVR,                                 //!< 检测报警 NVR
        E_SDK_CFG_SMARTFACE_TEMPERATURE,                          //!< 温度
        E_SDK_CFG_SMART_DOOR,                          //!< 智能门禁
		E_SDK_CFG_SMARTDETECTION_MOVE_HUMAN,						//!< 异常移动(智体)
		E_SDK_CFG_SMARTDETECTION_CROSSLINE_HUMAN,						//!< 异常移动(智体)
		E_SDK_CFG_SMARTDETECTION_CROSSLINE_FACE,						//!< 异常移动(智体)
		E_SDK_CFG_DEVICEINFO,			//!< 设备额外信息
		E_SDK_CFG_LINKAGE_BIND,               //!< 头尾灯联动配置

		E_SDK_CFG_CUSTOMIZED_QT,                    //!< Qt定制

		/// <summary>
		/// Every value from here to the end of the enum is explicit. These codes do not depend on
		/// how many members come before them.
		/// </summary>
		E_SDK_CFG_OSD = 218,

		E_SDK_CFG_SMART = 219,                     /*!<智能主机带NVR状态配置项， \ref SDK_SMART_HOST*/
		E_SDK_CFG_EXPOSURE = 220,                       /*!<主机图像相关的配置信息， \ref SDK_MAIN_EXPOSURE*/
		E_SDK_CFG_SD_INFO = 221,                       /*!<SD卡信息， \ref SDK_MAIN_DISKSPACE*/
		E_SDK_CFG_FORMAT = 222,                    /*!<格式化SD卡， \ref SDK_MAIN_FORMAT*/
		E_SDK_CFG_EXPOSURE_MUIT = 223,              /*!<多图曝光明暗， \ref SDK_MAIN_EXPOSURE_MUIT*/
		E_SDK_CFG_AWBAUTO_MODE = 224,               /*!<自动白平衡模式， \ref SDK_AWBAutoMode*/
		E_SDK_CFG_NET_HTTPSERVER = 225,             /*!<http server， \ref SDK_HTTPSERVER*/
		E_SDK_CFG_SENIORSET = 226,          /*!< 高级设置， \ref SDK_SENIOR_SET*/
		E_SDK_CFG_FACE_CAPTURE_MODE = 227,      /*!< 人脸抓拍模式， \ref SDK_CFG_FACECAPTUREMODE*/
		E_SDK_NVR_SEARCH_FILE = 228,		/*!<NVR远程查询录像文件，输入:  SDK_NVR_SEARCH_INPUT, 输出:SDK_NVR_SEARCH_RESULT*/
		E_SDK_NVR_REALPLAY = 229,		/*!<NVR远程预览，输入:  SDK_NVR_RealPlay_INPUT,   输出:无*/
		E_SDK_NVR_REPLAY = 230,		/*!<NVR远程回放，输入:  SDK_NVR_PLAY_INPUT,输出:无*/
		E_SDK_NVR_OPUI = 231,	/*!<NVR远程控制NVR图形界面，输入:  SDK_NVR_OPUI_INPUT, 输出:无*/
		E_SDK_CFG_CHECKINFO = 232,     /*!<波段锁控制器的选择配置及恢复波段锁控制器的出厂设置，\ref SDK_CFG_CHECKINFO*/
		E_SDK_CFG_WIFI = 233,					/*!<WiFi配置,\ref SDK_CFG_WIFI*/
		E_SDK_CFG_WIFICONNECTSTAT = 234,      /*!<WiFi连接状态配置,\ref SDK_CFG_WIFICONNECTSTAT*/
		E_SDK_CFG_PLATFORMCONNECT = 235,      /*!<云台连接状态配置,\ref SDK_CFG_PLATFORMCONNECT*/
		E_SDK_CFG_PERSONATTR = 236,		/*!< 人体属性,\ref SDK_CFG_PERSONATTR*/
		E_SDK_CFG_FACEFRAMETRACK = 237,		/*!< 人脸框追踪,\ref SDK_FACE_FRAMETRACK*/

	}

    /**
        * @struct VIDEO_SDK_FILEINDEX_INFO_EX
        * @brief  人员属性信息扩展
        * @attention 无
      */
    public struct VIDEO_SDK_FILEINDEX_INFO_EX
    {
        /// int->unsigned int
        public int syslistid;
                                                      
        /// int->unsigned int
        public int libindex;

        /// int->unsigned int
        public int fileindex;

        /// int->unsigned int
        public int enable;

        /// int->unsigned int
        public int timelimit;

        /// int->unsigned int
        public int listmode;

        /// int->unsigned int
        public int count;

        /// <summary>
        /// sex has no size comment of its own. It is a 4-byte int, and its position fixes the
        /// offset of usrid after it.
        /// </summary>
        public int sex;

        /// unsigned['\x0024']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 36)]
        public string usrid;

        /// unsigned['\x0020']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string idcard;

        /// unsigned['\x0040']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string name;

        /// unsigned['\x0040']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string picname;

        /// unsigned['\x000C']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string nation;

        /// unsigned['\x0018']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string birth;

        /// unsigned['\x0010']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string phone;

        /// unsigned['\x0020']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string areacode;

        /// unsigned['\x0020']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string usrcode1;

        /// unsigned['\x0020']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string usrcode2;

        /// unsigned['\x000C']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string type;
        
        /// unsigned['\x0014']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string dTime;

        /// unsigned['\x0014']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string sTime;

        /// unsigned['\x0014']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string eTime;

        /// int->unsigned int
        public int usrparam1;

        /// int->unsigned int
        public int usrparam2;

        /// int->unsigned int
        public int usrparam3;

        /// int->unsigned int
        public int usrparam4;
        /// <summary>
        /// The union types are embedded by value. Their size and position count in the offsets of
        /// every field that follows.
        /// </summary>
        public UNION_PARAM uParam;

        /// unsigned['\x0020']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string resID;

        /// unsigned['\x0064']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string areaAddress;

        /// unsigned['\x0020']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string resname;
        /// <summary>
        /// uData sits between resname and usrdata2. Changing its size moves every later field.
        /// </summary>
        public UNION_DATA uData;

        /// unsigned['\x0018']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string usrdata2;

        /// unsigned['\x0020']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string usrdata3;

        /// unsigned['\x0024']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 36)]
        public string usrdata4;
        /// <summary>
        /// remark is a raw byte buffer rather than a string. The array should hold exactly 120
        /// bytes, so that the fixed 120-byte slot and the fields after it stay aligned.
        /// </summary>
        public UNION_RES uRes;

        /// unsigned char[120]
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 120, ArraySubType = UnmanagedType.U1)]
        public byte[] remark;
        
        /// unsigned['\x0010']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szIcNum;

        /// unsigned char
         public byte personType;

        /// unsigned char
         public byte personAttr;
        
        /// unsigned char[2]
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U1)]
        public byte[] res1;

        /// int->unsigned int
         public int periodType;

        /// unsigned['\x0010']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szIcNum2;

        /// unsigned['\x0010']
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szIcNum3;

        /// unsigned char[4]
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U1)]
        public byte[] resEx;
    }

   /// <summary>
   /// Return codes from SDK calls. Both 0 and 1 mean success, and every failure is negative. A
   /// check of the form "== VIDEONET_SUCCESS" therefore treats VIDEONET_NOERROR as a failure, while
   /// a check of the form "&gt;= 0" accepts both.
   /// </summary>
   public enum VIDEO_SDK_RET_CODE
    {
       /// <summary>
       /// -1 is a catch-all failure. The detailed codes start at -10000.
       /// </summary>
       VIDEONET_ERROR                       = -1,   //错误返回存在的错误没有详细分类(历史遗留)
       VIDEONET_NOERROR                     = 0,    //成功返回(历史遗留 建议使用VIDEONET_SUCCESS)
       VIDEONET_SUCCESS                     = 1,    //成功返回, 用于区分原始错误定义

       /* 基础错误码 */
       VIDEONET_SDK_NOTVALID                = -10000,   //SDK无效或者不可用
       VIDEONET_NO_INIT                     = -10001,   //SDK 没有经过初始化就被调用
       VIDEONET_ILLEGAL_PARAM               = -10002,   //用户参数不合法
       VIDEONET_INVALID_HANDLE              = -10003,   //句柄无效　
       VIDEONET_SDK_UNINIT_ERROR            = -10004,   //SDK清理资源出错
       VIDEONET_SDK_TIMEOUT                 = -10005,   //等待超时(用于异步操作)
       VIDEONET_SDK_MEMORY_ERROR            = -10006,   //内存不足
       VIDEONET_SDK_NET_ERROR               = -10007,   //网络错误
       VIDEONET_SDK_OPEN_FILE               = -10008,   //打开文件失败
       VIDEONET_SDK_UNKNOWNERROR            = -10009,   //SDK内部未知错误

       /* 连接相关的错误 */
       VIDEONET_DEV_VER_NOMATCH             = -11000,   //SDK版本和设备版本不匹配 (协议包版本不匹配)
       VIDEONET_SDK_NOTSUPPORT              = -11001,   //当前SDK未支持该功能

       VIDEONET_OPEN_CHANNEL_ERROR			= -11200,   //打开通道失败 (公安部扩展错误码)
       VIDEONET_CLOSE_CHANNEL_ERROR			= -11201,   //关闭通道失败 (公安部扩展错误码)
       VIDEONET_SUB_CONNECT_ERROR			= -11202,	//建立子连接失败 (公安部扩展错误码 网络传输失败)
       VIDEONET_SUB_CONNECT_SEND_ERROR      = -11203,   //建立子连接时，发送数据时发生错误
       VIDEONET_NATCONNECT_REACHED_MAX      = -11204,   //建立NAT连接时，已经达到最大连接数量
       
       VIDEONET_NOPOWER                     = -11300,   //用户无权限
       VIDEONET_PASSWORD_NOT_VALID          = -11301,   //密码不合法
       VIDEONET_LOGIN_USER_NOEXIST          = -11302,   //登录用户不存在
       VIDEONET_USER_LOCKED                 = -11303,   //用户被锁定
       VIDEONET_USER_IN_BLACKLIST           = -11304,   //用户被锁在黑名单中
       VIDEONET_USER_HAS_USED               = -11305,   //用户已被登录
       VIDEONET_USER_NOT_LOGIN              = -11306,   //用户未登录
       VIDEONET_CONNECT_DEVICE_ERROR        = -11307,   //连接设备失败
       
       VIDEONET_ACCOUNT_INPUT_NOT_VALID     = -11308,   //输入账户(用户、组)结构非法
       VIDEONET_ACCOUNT_OVERLAP             = -11309,   //用户/组重名
       VIDEONET_ACCOUNT_OBJECT_NONE         = -11310,   //指定用户不存在
       VIDEONET_ACCOUNT_OBJECT_NOT_VALID    = -11311,   //指定用户非法
       VIDEONET_ACCOUNT_OBJECT_IN_USE       = -11312,   //指定用户处于使用状态
       VIDEONET_ACCOUNT_SUBSET_OVERLAP      = -11313,   //子集超范围
       VIDEONET_ACCOUNT_PWD_NOT_VALID       = -11314,   //密码非法
       VIDEONET_ACCOUNT_PWD_NOT_MATCH       = -11315,   //密码不匹配
       VIDEONET_ACCOUNT_RESERVED            = -11316,   //保留账号

       /// <summary>
       /// These two codes come back after a configuration has been saved. They report that a
       /// restart or reboot is needed before the change takes effect, even though the value is
       /// negative like a failure.
       /// </summary>
       VIDEONET_OPT_RESTART                 = -11400,   //保存配置后重新启动即可生效
       VIDEONET_OPT_REBOOT                  = -11401,   //保存配置后需要重新启动
       VIDEONET_OPT_FILE_ERROR              = -11402,   //写文件失败
       VIDEONET_OPT_CAPS_ERROR              = -11403,   //查询该项能力失败
       VIDEONET_OPT_VALIDATE_ERROR          = -11404,   //验证该项数据合法性失败
       VIDEONET_OPT_CONFIG_NOT_EXIST        = -11405,   //请求的配置不存在

       VIDEONET_CTRL_PAUSE_ERROR            = -11500,   //暂停和继续操作失败
       VIDEONET_SDK_NOTFOUND                = -11501,   //未找到
       VIDEONET_CFG_NOT_ENABLE              = -11502,   //配置未开启
       VIDEONET_DECORD_FAIL                 = -11503,   //解码失败

       /* SOCKET错误*/
       VIDEONET_SOCKET_ERROR                = -11600,   //socket 建立错误
       VIDEONET_SOCKET_CONNECT              = -11601,   //socket 连接错误 
       VIDEONET_SOCKET_DOMAIN               = -11602,   //域名解析错误    
       VIDEONET_SOCKET_SEND                 = -11603,   //发送数据错误  

       VIDEONET_ARSP_NO_DEVICE              = -11604,   //设备端未准备或未开机
       VIDEONET_ARSP_BUSING                 = -11605,   //arsp处理忙，您的请求已经被服务器拒绝
       VIDEONET_ARSP_BUSING_SELECT          = -11606,   //ARSP处理忙， select 异常，服务器无响应
       VIDEONET_ARSP_BUSING_RECVICE          = -11607,   //ARSP处理忙， recvice 异常，服务器无响应

       VIDEONET_CONNECTSERVER_ERROR           = -11608,  //连接sdk视频转发服务器失败
       VIDEONET_CONNECT_FULL		= -11612,	//连接数已达上线。本命令定义为长连接类型的命令是关于连接数目达到上线
       VIDEONET_PIRATESOFTWARE              = -11700,
    }
    /// <summary>
    /// Request and result block for list operations. iOpMode, iErrorCode and the index fields are
    /// read and written across the call, so the field order must match the native layout exactly.
    /// </summary>
    public struct VIDEO_SDK_SMART_WB_CONFIG_EX{
        public int iOpMode;
        public int iWbmode;
        public int iOpFlag;
        /// <summary>
        /// Both iSyslistID and iSyslistid are present as separate fields. Each takes its own 4
        /// bytes, so neither can be dropped without moving everything after it.
        /// </summary>
        public int iSyslistID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 36)]
        public  string sUserID;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 36)]
        public  string sFaceID;
        public int iBodyLen;
        public int iErrorCode;
        public int iLibIndex;
        public int iFileIndex;
        public int iAllNums;
        public int iSyslistid;
        public int iFeatureType;
        public int iDataSize;
        public int iIsUpFeature;
        /// <summary>
        /// A 4-byte float. Its position fixes the offset of the fields after it.
        /// </summary>
        public  float oSimilarityl;
        public int iAddCover;
        /// <summary>
        /// stPosition has no access modifier, which makes it private. Private fields are still
        /// marshalled, so it takes up space in the layout even though outside code cannot read it.
        /// </summary>
        FACE_POSITION_S stPosition;
        /// <summary>
        /// Allocate sRes0 with exactly 76 bytes, and sRes below with 800. These reserved blocks
        /// keep uSmart and the struct's total size in line with the native definition.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 76)]
        public  byte[] sRes0;
        public  UNION_Smart uSmart;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 800)]
        public  byte[] sRes;
    }

    /// <summary>
    /// Device clock. All fields are whole numbers, and the field order is the native order. wday
    /// holds the weekday and isdst flags daylight saving time, as the device reports them.
    /// </summary>
    public struct VIDEO_SDK_SYSTEM_TIME
    {
        public int year;/*< 年 */

        public int month;/*< 月 */

        public int day;/*< 日 */

        public int wday;/*< 星期 */

        public int hour;/*< 时 */

        public int minute;/*< 分 */

        public int second;/*< 秒 */

        public int isdst;/*< 是否是dst时间 */
    }

    /// <summary>
    /// Action codes for list operations. They count up from OUT_INDEX = 1 without gaps, so
    /// DEL_COMPARE_RECORD is 27. After that, NAS_GET_FEATURE_QUALITY is pinned at 50 and
    /// OUT_LIBLIST at 100. A member inserted before 27 renumbers everything after it up to 50.
    /// </summary>
    public enum WBLIST_ACTION_TYPE
    {
         OUT_INDEX = 1,             //< 查询特征 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_PICINDEX
         OUT_PICTURE,               //< 目前已废弃 查询图片 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_PictureComOutput
         OUT_PICTURE_COMP,          //< 目前已废弃 1：N 比对 入参 SDK_PictureCmpInput 出参 SDK_PictureComOutput
         OUT_PICTURE_DEL,           //< 删除图片 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 无

         OUT_PICTURE_DELALL,            //< 删除所有库
         IN_PICTURE_ADD,                //< 添加布控库图片 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_PICINDEX
         IN_PICTURE_ADD_SNAP,			//< 添加到白名单 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_PICINDEX
		 IN_PICTURE_GET_FEATURE,		//< 获取图片特征 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_FEATURE
		 IN_INDEX_GET_FEATURE,			//< 获取指定索引特征 入参 SDK_OUT_PICINDEX 出参 SDK_OUT_FEATURE

		OUT_PICTURE_USER_INFO,				//< 查询字段
		IN_PICTURE_USER_INFO_UPDATA,		//< 修改字段

		IN_PICTURE_GET_SIMILARITY_PIC_MSG,	//< 点击相似人脸 从大图拉取详细信息
		IN_PICTURE_GET_FEA_AND_ALARM,		//< 触发继电器 图片比对过程 目前只返回报警信息(在EVENT_IVS_FMINFO里)，需要返回特征时请调用IN_PICTURE_GET_FEATURE
		IN_COPY_DATEBASE,					//< 一键存储需要的布控库
		IN_MODIFY_PICTURE_MESSAGE,			//< 修改后 详细接口 入参 SDK_OUT_PICINDEX 出参 SDK_OUT_PICINDEX
		IN_FEATURE_ADD,						//< 添加布控库特征 入参 SDK_OUT_FEATURE 出参 SDK_OUT_PICINDEX
		IN_FEATURE_UPDATE,					//< 修改图片库信息 入参 SDK_OUT_PICINDEX 出参 SDK_OUT_PICINDEX
		IN_PICTUPE_GET_CMPINFO,				//< 相似人脸
		OUT_CHECKON_INFO,
		OUT_CMP_INFO,
		OUT_CMP_PIC_DOWN,					//< 图片下载
		OUT_WBLIST_EN,
		IN_TIME_PERIOD_ADD,                 //< 添加时间段入侵检测布控库图片 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_PICINDEX
		UP_TIME_PERIOD_MODIFY,              //< 时间段入侵检测藉由单张大图修改更新布控库图片 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_PICINDEX
		UP_PERSON_TYPE_MODIFY,              //< 人头类型布控库图片 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_PICINDEX
		OUT_PERSON_TYPE_ATTR_DEL, 			//< 删除人头类型布控属性库图片 入参VIDEO_SDK_FILEINDEX_INFO_EX出参无
		DEL_COMPARE_RECORD,					//<删除比对记录500条(清除实时比对结果库数据)
		/// <summary>
		/// Explicit value. It does not move when members are added above it, as long as the run
		/// before it stays below 50.
		/// </summary>
		NAS_GET_FEATURE_QUALITY = 50,	//< 获取图片特征与图片质量分 入参 SDK_FILE_INFO-idcard-PersonComInput 出参 SDK_OUT_FEATURE_X
		/// <summary>
		/// The list-library actions start at 100 and count up: 101 adds, 102 modifies, 103 deletes.
		/// </summary>
		OUT_LIBLIST = 100,//<获取名单库列表信息，出参 SDK_LIBLIST_INFO 
		IN_LIBLIST_ADD,  //< 向设备添加名单库列表信息。入参SDK_LIBLIST_INFO 出参 无
		IN_LIBLIST_MODIFY,//< 修改设备上名单库信息。入参SDK_LIBLIST_INFO 出参 无
		IN_LIBLIST_DELETE,//< 删除设备上名单库信息。入参SDK_LIBLIST_INFO 出参 无

	}
    /// <summary>
    /// Result codes for list operations. Only WB_OK is positive, and every failure is a distinct
    /// negative number from -1 to -28, so a negative result can be mapped back to one specific
    /// cause.
    /// </summary>
    public enum XM_WB_ERROR_CODE
    {
        WB_OK = 1,              //!< 成功
        WB_FAILE = -1,                 // !< 通用错误码，当前操作过程中遇到问题通过该错误码返回，一般都是真对参数之外的错误。
        WB_COLLECT_ERROR = -2,        // !< 探测器，推送失败
        WB_FILEINDEX_ERROR = -3,         // !< 最大下发数量
        WB_LIB_FULL = -4,            // !< 库满
        WB_ADD_TIME_OUT = -5,          //!< 时间有效性
        WB_PARA_ERROR = -6,            //!< 参数错误
        WB_FILE_BIG = -7,          ///< 图片过大
        WB_SPACE_ERROR = -8,        ///< 系统发生错误,内存不足
        WB_FILE_OPEN_ERROR = -9,      ///< 数据库无法打开
        WB_NO_DBFILE = -10,        ///< 不存在数据库文件
        WB_FILE_ERROR = -11,       ///< 文件操作失败
        WB_DBFILE_BAD = -12,        ///< 数据库格式错误
        WB_PIC_QUALITY_ERROR = -13,   ///< 质量太低
        WB_FILE_WHSIZE_ERROR = -14,  ///< 文件长宽维度太小
        WB_FILE_FACE_ERROR = -15,       ///< 图片无脸或者含多张脸，最大脸不符合要求
        WB_PIC_FORMAT_ERROR = -16,     ///< 图片格式不正常
        WB_FACE_AREA_ERROR = -17,       ///< 脸部区域不符合
        WB_FACE_HAND_ERROR = -18,      ///< 遮挡鼻子或下巴
        /// <summary>
        /// Comment on this member says this value is returned in many situations. It does not point
        /// to one particular cause.
        /// </summary>
        WB_FACE_BUSY = -19,             ///< 忙或者解码失败，很多情况下直接返回此值
        WB_FILE_WRITE_ERROR = -20,      ///< 写入特征文件失败
        WB_FILE_DELETE_ERROR = -21,     ///< 删除图片特征失败
        WB_ADD_NAMELIST_FAIL = -22,     ///< 新增名单失败
        WB_ADD_NAMELIST_FAIL_FOR_NAMELIS_FULL = -23, ///< 名单已经达到最大不能在新增名单
        WB_DELETE_NAMELIST_FAIL = -24,             ///< 删除名单失败
        /// <summary>
        /// Deletion is refused with this code when the list is a system list. The same rule applies
        /// to modifying, with -27.
        /// </summary>
        WB_DELETE_NAMELIST_FAIL_FOR_SYSTEM_NAMELIS = -25, ///< 名单是系统名单不能删除
        WB_MODIFY_NAMELIST_FAIL = -26                  ,  ///< 修改名单失败
        WB_MODIFY_NAMELIST_FAIL_FOR_SYSTEM_NAMELIS = -27 ,  ///< 名单是系统名单不能修改
        WB_Clean_NAMELIST_FAIL = -28 ,  ///< 名单by名单库索引 ，删除名单
    }
}
