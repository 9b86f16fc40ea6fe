/*
 * Declares the data shapes passed to and from native code: the flags and result record for the
 * Windows shell call SHGetFileInfo, and many structs and enums for a video and face-recognition
 * device SDK, covering configuration, capture records, comparison queries, picture headers, door
 * settings and result codes. There are no methods. Each type's field order, fixed buffer lengths
 * and FieldOffset values define how the marshaler copies it to or from unmanaged memory. Union
 * types overlay several views on the same bytes. Nested structs must keep their own layouts so
 * that the offsets of the fields after them stay correct.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace Gartavo
{
    /// <summary>
    /// Bit flags combined with OR to form the uFlags argument of SHGetFileInfo. For example, ICON |
    /// SmallIcon is 0x100 | 0x1 = 0x101, which requests the small icon. LargeIcon is 0, so the
    /// large icon is what results when the SmallIcon bit is absent. SysIconIndex asks for the
    /// image-list index in iIcon rather than a handle in hIcon.
    /// </summary>
    public enum SHGFI : int
    {
        /// <summary>get icon</summary>
        ICON = 0x000000100,
        /// <summary>get display name</summary>
        DISPLAYNAME = 0x000000200,
        /// <summary>get type name</summary>
        TYPENAME = 0x000000400,
        /// <summary>get small icon</summary>
        SmallIcon = 0x000000001,
        /// <summary>get large icon</summary>
        LargeIcon = 0x000000000,
        /// <summary>get system icon index</summary>
        SysIconIndex = 0x000004000,
        /// <summary>将SHGetFileInfo的dwFileattributes参数设置为FILE_ATTRIBUTE_NORMAL，这样，无论文件是否存在SHGetFileInfo都会返回成功</summary>
        UseFileAttributes = 0x000000010,
    }


    /// <summary>
    /// Receives the results of SHGetFileInfo. The struct has no StructLayout attribute, so C# gives
    /// it sequential layout. Which fields hold meaningful data depends on the SHGFI flags passed to
    /// the call.
    /// </summary>
    public struct SHFileInfo
    {
        /// <summary>icon of type IntPtr</summary>
        public IntPtr hIcon;
        /// <summary>
        /// Icon index, filled when the request includes SysIconIndex or ICON.
        /// </summary>
        public Int32 iIcon;
        /// <summary>
        /// File attribute bits returned by the shell call.
        /// </summary>
        public uint dwAttribs;
        /// <summary>
        /// Inline ANSI buffers of MAX_PATH (260) and 80 characters, filled by the shell call.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string pszDisplayName;
        /// <summary>
        /// The type name, such as a file type's description, is truncated to fit the 80-character
        /// inline buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string pszTypeName;
    }

    /// <summary>
    /// Explicit layout with Pack = 1: every field sits at the byte offset given in its FieldOffset
    /// attribute rather than one computed by the runtime. The gaps between offsets show how many
    /// native bytes each member occupies.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 192, Pack = 1)]
    public struct SDK_CONFIG_NORMAL
    {
        /// <summary>
        /// The system time occupies bytes 0 to 31, because the next field starts at 32.
        /// </summary>
        [FieldOffset(0)]
        public VIDEO_SDK_SYSTEM_TIME sysTime;  // 系统时间
        /// <summary>
        /// Each int field takes 4 bytes, so consecutive ints advance the offset by 4.
        /// </summary>
        [FieldOffset(32)]
        public int iLocalNo; // 本机编号 
        /// <summary>
        /// The overwrite mode is kept as a raw int code.
        /// </summary>
        [FieldOffset(36)]
        public int iOverWrite; // 覆盖方式
        /// <summary>
        /// The snapshot interval is a plain int.
        /// </summary>
        [FieldOffset(40)]
        public int iSnapInterval; // 抓图时间间隔
        /// <summary>
        /// A fixed inline 64-byte buffer spanning offsets 44 to 107, which is why the next field
        /// starts at 108. Declaring it requires the assembly to compile with unsafe code enabled.
        /// </summary>
        [FieldOffset(44)]
        public unsafe fixed byte sMachineName[64]; // 机器名称
        /// <summary>
        /// The fields from here to 140 are consecutive 4-byte ints.
        /// </summary>
        [FieldOffset(108)]
        public int iVideoStartOutPut; // 视频是否起始输出
        /// <summary>
        /// The auto-logout setting is an int.
        /// </summary>
        [FieldOffset(112)]
        public int iAutoLogout; // 自动注销
        /// <summary>
        /// The video standard is an int code.
        /// </summary>
        [FieldOffset(116)]
        public int iVideoFormat; // 视频制式
        /// <summary>
        /// The system language is an int code.
        /// </summary>
        [FieldOffset(120)]
        public int iLanguage; // 系统语言
        /// <summary>
        /// The date format is an int code.
        /// </summary>
        [FieldOffset(124)]
        public int iDateFormat;   // 日期格式
        /// <summary>
        /// The date separator is an int code.
        /// </summary>
        [FieldOffset(128)]
        public int iDateSeparator;    // 日期分隔符
        /// <summary>
        /// The time format is an int code.
        /// </summary>
        [FieldOffset(132)]
        public int iTimeFormat;   // 时间格式
        /// <summary>
        /// The daylight-saving rule is an int code.
        /// </summary>
        [FieldOffset(136)]
        public int iDSTRule;   // 夏令时规则
        /// <summary>
        /// The workday setting is an int.
        /// </summary>
        [FieldOffset(140)]
        public int iWorkDay;   // 工作日
        /// <summary>
        /// Each DSTPoint spans 24 bytes, since the start point at 144 is followed by the end point
        /// at 168.
        /// </summary>
        [FieldOffset(144)]
        public DSTPoint dDSTStart;  // 夏令时开始时间
        /// <summary>
        /// The DST end point occupies offsets 168 to 191.
        /// </summary>
        [FieldOffset(168)]
        public DSTPoint dDSTEnd;    // 夏令时结束时间
        /// <summary>
        /// The Iranian calendar enable flag is an int.
        /// </summary>
        [FieldOffset(192)]
        public int iIranCalendarEnable; // 伊朗历使能
        /// <summary>
        /// Font size uses the codes listed beside it.
        /// </summary>
        [FieldOffset(196)]
        public int iFontSize;  // 字体大小，0-小，1-标准，2-大
        /// <summary>
        /// By default a bool field is marshaled as a 4-byte Win32 BOOL, which matches the 4-byte
        /// step to offset 204.
        /// </summary>
        [FieldOffset(200)]
        public bool bEnable;    // 时间同步使能
        /// <summary>
        /// The time zone is an int code.
        /// </summary>
        [FieldOffset(204)]
        public int iTimeZone; // 时区
        /// <summary>
        /// A 64-byte array copied inline from offsets 208 to 271. It is a managed array, so it must
        /// hold exactly 64 elements when marshaling to native.
        /// </summary>
        [FieldOffset(208)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szAddr; // NTP地址（URL和IP）
        /// <summary>
        /// The port number follows the 64-byte address buffer.
        /// </summary>
        [FieldOffset(272)]
        public int iPort; // 端口
        /// <summary>
        /// The time-sync interval is an int.
        /// </summary>
        [FieldOffset(276)]
        public int itime_inter; // 校时间隔(分)
        /// <summary>
        /// The time-zone conversion mode is an int.
        /// </summary>
        [FieldOffset(280)]
        public int iTimeZoneConversionMode; ///< 时区换算模式（年、月、日、时、分、秒）
        /// <summary>
        /// A second fixed 64-byte inline buffer, spanning 284 to 347.
        /// </summary>
        [FieldOffset(284)]
        public unsafe fixed byte szModel[64]; // 设备型号
        /// <summary>
        /// The flag lies immediately after the model buffer.
        /// </summary>
        [FieldOffset(348)]
        public int nTimeEnable; // 像素使能
        /// <summary>
        /// The last field, at offset 352.
        /// </summary>
        [FieldOffset(352)]
        public int nTimeLen; // 叠加信息长度
    }

    /// <summary>
    /// Packs a time of day into four single-byte fields. The order, milliseconds first and hour
    /// last, must match the native struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_DAY_TIME
    {
        /// <summary>
        /// Each member is one byte, so values are limited to 0 to 255.
        /// </summary>
        public Byte millisec;
        /// <summary>
        /// Seconds, one byte.
        /// </summary>
        public Byte second;
        /// <summary>
        /// Minutes, one byte.
        /// </summary>
        public Byte minute;
        /// <summary>
        /// Hours, one byte.
        /// </summary>
        public Byte hour;
    }


    /// <summary>
    /// One face-capture record as delivered by the device. Sequential layout means the field order
    /// here must match the native record exactly. Inserting, removing or resizing a field shifts
    /// everything after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_FACE_ATTR
    {
        /// <summary>
        /// The visit count is an int.
        /// </summary>
        public int nvisits;/*该人脸的出现次数*/
        /// <summary>
        /// The picture type uses the codes listed beside it.
        /// </summary>
        public int nPicType;/*图片类型，1：单张人脸图，2：整图，3：大图，8：合成图 */
        /// <summary>
        /// Face quality is an int score.
        /// </summary>
        public int nFaceQuality;/*图片质量分数[0-100]*/
        /// <summary>
        /// The composite picture length is an int.
        /// </summary>
        public int nPicLen;/*抓拍合成图长度*/
        /// <summary>
        /// The picture ID is an int.
        /// </summary>
        public int nPicID;/*抓拍图片信息ID，与PIC相关信息搭配使用*/
        /// <summary>
        /// The face ID is an int.
        /// </summary>
        public int nFaceID;/*抓拍人脸ID，区分人脸属性，唯一确定一个人脸*/
        /// <summary>
        /// The capture mode is an int code.
        /// </summary>
        public int nFaceOrHead;/*抓拍模式：0 - 人脸模式，1 - 人头模式*/
        /// <summary>
        /// The scene-picture flag is an int.
        /// </summary>
        public int byIsScenePic;/*是否场景图 0-不是场景图 1-是场景图*/
        /// <summary>
        /// A nested struct copied inline, so its size determines where the following fields fall.
        /// </summary>
        public SDK_FACE_ATTRIBUTE_S stFaceAttribute;/*人脸属性信息*/
        /// <summary>
        /// The picture-size struct is copied inline.
        /// </summary>
        public FACEPIC_SIZE_S stFacePicSize;/*抓拍图抓拍原图大小*/
        /// <summary>
        /// The face-position struct is copied inline.
        /// </summary>
        public FACE_POSITION_S stFacePosition;/*人脸位置*/
        /// <summary>
        /// ByValTStr strings are inline, fixed-length character arrays in native memory. Since no
        /// CharSet is given, they use ANSI, one byte per character. Longer managed strings are
        /// truncated to fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String stFaceTime;/*抓拍时间*/
        /// <summary>
        /// The UUID is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String stDevUUID;/*设备UUId*/
        /// <summary>
        /// The OSD text is a 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String stOsd;/*抓拍OSD*/

        /// <summary>
        /// A union, so only one of its views is meaningful for a given record.
        /// </summary>
        public UNION_INFO uInfo;  /*智能规则联动信息 */
        /// <summary>
        /// The feature type is an int.
        /// </summary>
        public int nFeatureType;// 特征类型
        /// <summary>
        /// The feature length is an int.
        /// </summary>
        public int nFeatureLen;//特征长度
        /// <summary>
        /// The feature value is held in a union type copied inline.
        /// </summary>
        public UNION_FEATURE facefeature;//特征值
        /// <summary>
        /// The UTC capture time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String stFaceUtcTime;/*抓取时间*/
        /// <summary>
        /// Records whether a face attribute is present, as an int.
        /// </summary>
        public int byHasFaceAttr;/*是否有人脸属性*/
        /// <summary>
        /// The face picture file name is an 80-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public String stFacePicname;/*抓拍图片文件名称*/
        /// <summary>
        /// The panorama picture file name is an 80-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public String stFramePicname;/*抓拍全景图片文件名称*/
        /// <summary>
        /// The face picture length is an int.
        /// </summary>
        public int nFacePicLen;/*抓拍合成图长度*/
        /// <summary>
        /// The frame picture length is an int.
        /// </summary>
        public int nFramePicLen;/*抓拍全景图长度*/
        /// <summary>
        /// Liveness uses the codes listed beside it.
        /// </summary>
        public int nLiveNess; /*活体标记，0 无 1假体 2真体*/
        /// <summary>
        /// The liveness confidence is a 4-byte float.
        /// </summary>
        public float fLiveScore;/*人脸活体置信度*/
        /// <summary>
        /// The body picture name is an 80-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public String szBodyPicName;/*人体图片文件名称*/
        /// <summary>
        /// The body picture length is an int.
        /// </summary>
        public int nBodyPicLen;/*人体图片长度*/
        /// <summary>
        /// The structured information length is an int.
        /// </summary>
        public int nStructureInfoLen;/*结构化信息长度*/
        /// <summary>
        /// The temperature correction setting is a float.
        /// </summary>
        public float fTempSet;//人脸测温校正设置值，0.1Mod
        /// <summary>
        /// The body temperature is a float.
        /// </summary>
        public float fTempBody;//人脸本体温度，0.1Mod
        /// <summary>
        /// The ambient temperature is a float.
        /// </summary>
        public float fTempEnvir; //人脸环境温度,0.1Mod
        /// <summary>
        /// The GPIO alarm flag is an int.
        /// </summary>
        public int nGPIOalarmflag;//GPIO温度报警标记
        /// <summary>
        /// A 316-byte reserved tail that keeps the managed size equal to the native record. When
        /// writing, the array must have exactly 316 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 316)]
        public Byte[] sRes;
    }
    /// <summary>
    /// Face attributes as one byte per attribute, followed by a reserved string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_FACE_ATTRIBUTE_S
    {
        /// <summary>
        /// Age, one byte.
        /// </summary>
        public Byte byAge;          /*Age 0-11，调用设备过程，需要逐位判断*/
        /// <summary>
        /// Gender, one byte.
        /// </summary>
        public Byte byGender;		/*Gender 0-male, 1-femal；*/
        /// <summary>
        /// Glasses, one byte.
        /// </summary>
        public Byte byGlasses;		/*Glasses,0-No Glasses，1-Wearing Glasses*/
        /// <summary>
        /// Mask, one byte.
        /// </summary>
        public Byte byMask;		    /*Mask，0-No Mask，1-Wearing Mask   */
        /// <summary>
        /// Race, one byte.
        /// </summary>
        public Byte byRace;			/*Race,0-Han，1-Uighur，2-Caucasian，3-Mongol,
                                                     4-Hui，5-Tibetan，6-korean*/
        public Byte byEye;			/*Eye,0-睁眼，1-闭眼*/
        /// <summary>
        /// Mouth state, one byte.
        /// </summary>
        public Byte byMouth;			/*Mouth,0-no mouth open , 1-mouth open , 2-mouth open and tongue out */
        /// <summary>
        /// Beard, one byte.
        /// </summary>
        public Byte byBeard;			/*Beard,0-no beard，1-beard*/
        /// <summary>
        /// Emotion, one byte.
        /// </summary>
        public Byte byEmotion;		/*Emotion, 基本表情
                                                     0：神色自若 1：高兴(惊喜)  2：悲伤(伤心、郁闷)  3：生气  4：回避(厌恶) 5：惊呆*/
        public Byte byAttractive;	/*Attractive,1-10  颜值水平*/

        /* 在此前添加结构体成员, 不影响老版本兼容 */
        public Byte bySmile;               /*Smile, 0-close 1-open */
        /// <summary>
        /// Sunglasses, one byte.
        /// </summary>
        public Byte bySunglass;            /* Sunglass， 0-open 1-close*/

        /* 添加人头属性 */
        public Byte byHat;                 /* 帽子,0-close 1-open */
        /// <summary>
        /// Head attributes, one byte each.
        /// </summary>
        public Byte byIsCalling;           /* 是否在打电话,,0-close 1-open */
        /// <summary>
        /// Upper-body colour spans the full byte range.
        /// </summary>
        public Byte byUpperbodyColor;      /* 上半身的颜色,0-0xff */
        /// <summary>
        /// Upper-body style, one byte.
        /// </summary>
        public Byte byUpperbodyStyle;      /* 上半身的样式,0-close 1-open */
        /// <summary>
        /// Hair style, one byte.
        /// </summary>
        public Byte byHairStyle;           /* 发型,0-close 1-open */

        /* 添加预留字段 */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public String byRes;
    }

    /// <summary>
    /// Both the query request and its result counts, in one struct. The fields are laid out
    /// sequentially in the order the native call expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_FACE_CMP_QUERY_CONDITION
    {
        /// <summary>
        /// The channel number is an int.
        /// </summary>
        public Int32 iChannel; /* 通道号,0表示查询所有通道 1表示查询通道1, 使用此字段时传入的aDevIDList参数无效*/

        /// <summary>
        /// The start time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String sStartTime; /* 比对开始时间*/

        /// <summary>
        /// The end time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String sEndTime; /* 比对结束时间*/

        /// <summary>
        /// The name is a 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String sName; /* 姓名,模糊查询时去掉，816目前不支持模糊查询*/

        /// <summary>
        /// The user ID is a 36-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public String sUserID;/* 客户端自定义的ID,816目前不支持*/
        /// <summary>
        /// An int code compared directly against the library's mode value.
        /// </summary>
        public Int32 sLibMode;  /* 直接跟sLibMode(SDK_SMART_FACE_LIB_INFO)进行比较,除此之外这里支持SDK_SMART_FACE_LIB_INFO不支持的1, 1: 白名单1, 2:黑名单3:客流 4:临时人员 5:游客
                                                                                         6: 科学家 7: 科学家+游客*  */
        public Int32 iPage;/* 查询结果分页的索引*/
        /// <summary>
        /// Together with iPage, this selects one page of results. For example, iPage 2 with
        /// iPageCount 10 refers to the third or second group of ten, depending on whether the
        /// native side counts pages from zero.
        /// </summary>
        public Int32 iPageCount;/* 每页显示的条数*/
        /// <summary>
        /// Whether this call queries or fetches a page.
        /// </summary>
        public Int32 iQueryOrPaged; /* 0: 查询     1: 查询翻页结果*/

        /// <summary>
        /// An 832-byte reserved block. It fixes the offset of iTotalCount and iCount after it, so
        /// its length must not change.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 832)]
        public byte[] sRes;/*232字节用于按照图片质量和相似度查询*/
        /// <summary>
        /// The total result count is an int.
        /// </summary>
        public Int32 iTotalCount;   /* 查询结果总数*/
        /// <summary>
        /// The count returned by this call is an int.
        /// </summary>
        public Int32 iCount;        /* 本次查询个数*/
    }
    /// <summary>
    /// The result of comparing a captured face with a library entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_FACE_COMPARE_INFO
    {
        /// <summary>
        /// The similarity is a 4-byte float.
        /// </summary>
        public float fCompareResult;             // 相似度数值
        /// <summary>
        /// The alarm value is an int code.
        /// </summary>
        public Int32 nFaceAlarm;                // 布控报警值 1：白名单报警，2: 黑名单报警
        /// <summary>
        /// The comparison time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String stCompareTime;            // "YYYY-MM-DD hh:mm:ss"
        /// <summary>
        /// The index information is copied inline.
        /// </summary>
        public VIDEO_SDK_FILEINDEX_INFO_EX stIndexInfo;  // 比对图像索引信息 
        /// <summary>
        /// The first comparison time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szFirstCmpTime;
        /// <summary>
        /// The update time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUpdateCmpTime;
        /// <summary>
        /// A 920-character reserved area that pads the struct to its native size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 920)]
        public string stRes;
    }


    /// <summary>
    /// The header that precedes picture data. It is 256 bytes in total: the first 28 bytes are
    /// fields; picnumber and filename occupy bytes 28 to 155; eleven UInt32 lengths fill bytes 156
    /// to 199; res covers 200 to 251; and headend sits at 252.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_PICTURE_HEAD
    {
        /// <summary>
        /// Expected to hold the marker value named in its comment.
        /// </summary>
        public UInt16 headflag;/*帧头部标志，设置为0xfc51硬件固有*/
        /// <summary>
        /// The data tag, one byte.
        /// </summary>
        public byte tag;       /*数据标签，指明数据类型*/
        /// <summary>
        /// The frame type, one byte.
        /// </summary>
        public byte frametype; /*帧类型，标明I帧，P帧等*/
        /// <summary>
        /// The frame information, one byte.
        /// </summary>
        public byte frameinfo; /*帧信息，标识帧结构等等*/
        /// <summary>
        /// The version, one byte.
        /// </summary>
        public byte version;   /*版本号，0x20标识目前的结构版本*/
        /// <summary>
        /// The header kind, a UInt16.
        /// </summary>
        public UInt16 messageid;/*文件头和帧头的结构化长度区分，值为0，代表文件头  1，特征值模式下抓拍图片*/
        /// <summary>
        /// The width, a UInt16.
        /// </summary>
        public UInt16 width;/*视频宽*/
        /// <summary>
        /// The height, a UInt16.
        /// </summary>
        public UInt16 height;/*视频高*/
        /// <summary>
        /// The data size, a UInt32.
        /// </summary>
        public UInt32 ndatasize;/*数据长度*/
        /// <summary>
        /// The device ID, a UInt32.
        /// </summary>
        public UInt32 deviceid;
        /// <summary>
        /// The channel ID, a UInt32.
        /// </summary>
        public UInt32 channelid;
        /// <summary>
        /// The stream ID, a UInt32.
        /// </summary>
        public UInt32 streamid;
        /// <summary>
        /// Despite its name, a raw 64-byte array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public Byte[] picnumber;/*图片数量*/
        /// <summary>
        /// The file name is raw bytes, not a string, so the caller decodes it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public Byte[] filename;/*文件名称*/
        /// <summary>
        /// The feature flag is a UInt32.
        /// </summary>
        public UInt32 featureEn;/*是否有特征值 0 无特征值 1 有特征值*/
        /// <summary>
        /// The feature length is a UInt32.
        /// </summary>
        public UInt32 nFeatureLen;/*特征值长度*/
        /// <summary>
        /// The decryption ID is a UInt32.
        /// </summary>
        public UInt32 nDevKeyID;/*临时的解密ID*/
        /// <summary>
        /// The structured information length is a UInt32.
        /// </summary>
        public UInt32 nAttrInfoLen;/*结构化信息长度，0 表示无结构化信息*/
        /// <summary>
        /// The comparison information length is a UInt32.
        /// </summary>
        public UInt32 nCmpInfoLen;/*比对信息长度*/
        /// <summary>
        /// The user information length is a UInt32.
        /// </summary>
        public UInt32 nUserInfo1Len;/*用户长度信息1*/
        /// <summary>
        /// The face picture length is a UInt32.
        /// </summary>
        public UInt32 nFacePicLen;/*抓拍合成图长度*/
        /// <summary>
        /// The frame picture length is a UInt32.
        /// </summary>
        public UInt32 nFramePicLen;/*抓拍全景图长度*/
        /// <summary>
        /// The library picture length is a UInt32.
        /// </summary>
        public UInt32 nLibPicLen;/*底图长度*/
        /// <summary>
        /// The body picture length is a UInt32.
        /// </summary>
        public UInt32 nBodyPicLen;/*人体图片长度*/
        /// <summary>
        /// The total picture length is a UInt32.
        /// </summary>
        public UInt32 nPicTotalLen;/*图片总长度*/
        /// <summary>
        /// A 52-byte padding block that places headend at offset 252.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
        public byte[] res;/*边界对齐*/
        /// <summary>
        /// The end-of-header marker, the last 4 bytes.
        /// </summary>
        public UInt32 headend;/*头部结构结尾标记*/
    }

    /// <summary>
    /// Identifies a device, channel and stream, and switches on each category of face-monitor data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_FACEMONITOR_INFO_FLAG
    {
        /// <summary>
        /// The device ID is an int.
        /// </summary>
        public int nDeviceId;
        /// <summary>
        /// The channel ID is an int.
        /// </summary>
        public int nChnnelId;
        /// <summary>
        /// The stream ID is an int.
        /// </summary>
        public int nStreamId;
        /// <summary>
        /// The enable flags use 0 for disabled and 1 for enabled.
        /// </summary>
        public int nFaceAttrEn; /*获取人脸属性的使能标识，0禁用 1 不禁用*/
        /// <summary>
        /// An enable flag.
        /// </summary>
        public int nFaceCmpInfoEn;/*获取人脸比对信息的使能标识 0 禁用 1 不禁用*/
        /// <summary>
        /// An enable flag.
        /// </summary>
        public int nCaptureEn;/*获取抓拍设备的状态使能标识 0 禁用 1 不禁用*/
        /// <summary>
        /// An enable flag.
        /// </summary>
        public int nFramePicEn;/*获取全景图 0 禁用 1不禁用*/
        /// <summary>
        /// An enable flag.
        /// </summary>
        public int nLibPicEn;/*获取底图 0 禁用 1不禁用*/
        /// <summary>
        /// An enable flag.
        /// </summary>
        public int nBodyPicEn;/*获取人体图片 0 禁用 1不禁用*/
        /// <summary>
        /// An enable flag.
        /// </summary>
        public int nUserExDataEn;/*是否获取用户扩展信息 0 禁用 1不禁用*/

    }

    /// <summary>
    /// A file index entry. It has no StructLayout attribute, so it defaults to sequential layout,
    /// and two of its members are unions.
    /// </summary>
    public struct SDK_FILEINDEX_INFO
    {
        /// <summary>
        /// The library and file indexes are copied inline.
        /// </summary>
        public SDK_INDEX_INFO findex;/*文件索引号*/
        /// <summary>
        /// The alarm state is an int.
        /// </summary>
        public Int32 enable;/*人脸比对结果报警状态，0:正常；同LookType（SDK_FACE_LOOK_TYPE）联合使用，表示白、黑名单报警*/
        /// <summary>
        /// The user information union is copied inline.
        /// </summary>
        public UNION_USERINFO uUserInfo;/*用户信息字段*/
        /// <summary>
        /// Shares its 4 bytes between a checksum and a list ID.
        /// </summary>
        public UNION_CHECK uCheck;/*已有字段，此处数值应该为nPicID与人脸属性信息的nPicID相同，可作为判断本索引是否与人脸属性相匹配*/
    }
    /// <summary>
    /// A pair of 32-bit indexes.
    /// </summary>
    public struct SDK_INDEX_INFO
    {
        /// <summary>
        /// The library index.
        /// </summary>
        public Int32 libindex;
        /// <summary>
        /// The file index.
        /// </summary>
        public Int32 fileindex;
    }

    /// <summary>
    /// A start and end time of day at minute resolution, one byte per part.
    /// </summary>
    public struct TimeSlot
    {
        /// <summary>
        /// The start hour.
        /// </summary>
        public Byte StartHour;
        /// <summary>
        /// The start minute.
        /// </summary>
        public Byte StartMinute;
        /// <summary>
        /// The end hour.
        /// </summary>
        public Byte EndHour;
        /// <summary>
        /// The end minute.
        /// </summary>
        public Byte EndMinute;
    }
    /// <summary>
    /// One schedule segment of 12 bytes: two single bytes, two reserved bytes, then two 4-byte
    /// SDK_DAY_TIME values.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_SEG_TIME
    {
        /// <summary>
        /// The enable flag is one byte.
        /// </summary>
        public Byte bEnable;
        /// <summary>
        /// The task flag is one byte.
        /// </summary>
        public Byte byTask; //联动条件的智能规则排程标志,1=VCA,8=人脸抓拍打包布控对比,0=录像,2=抓图
        /// <summary>
        /// Two reserved bytes that align stBgnTime to a 4-byte boundary. The array must hold
        /// exactly 2 elements when writing.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] byRes;
        /// <summary>
        /// The begin time is copied inline.
        /// </summary>
        public SDK_DAY_TIME stBgnTime;
        /// <summary>
        /// The end time is copied inline.
        /// </summary>
        public SDK_DAY_TIME stEndTime;
    }
    /// <summary>
    /// A weekly schedule.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_SCHWEEK_TIME
    {
        /// <summary>
        /// Exactly 28 segments copied inline, 28 × 12 = 336 bytes. The managed array must have 28
        /// elements before marshaling to native.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28,
                    ArraySubType = UnmanagedType.Struct)]
        public SDK_SEG_TIME[] stSegTime;
    }

    /// <summary>
    /// Attendance statistics query parameters and result counts, shaped like the face comparison
    /// query.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_SMART_CUSTOM_ATTEND_STATISTICS
    {
        /// <summary>
        /// The channel.
        /// </summary>
        public Int32 iChannel;
        /// <summary>
        /// The start time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String byStartTime;
        /// <summary>
        /// The end time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String byEndTime;
        /// <summary>
        /// The name is a 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String byName;
        /// <summary>
        /// The user ID is a 36-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public String byUserID;
        /// <summary>
        /// The page index.
        /// </summary>
        public Int32 iPage;
        /// <summary>
        /// The page size.
        /// </summary>
        public Int32 iPageCount;
        /// <summary>
        /// Whether this is a query or a paging call.
        /// </summary>
        public Int32 iQueryOrPaged;
        /// <summary>
        /// The query status.
        /// </summary>
        public Int32 iQueryStatus;
        /// <summary>
        /// A single-day or statistics mode.
        /// </summary>
        public Int32 iQuerySomedayOrStatistic;
        /// <summary>
        /// An 828-byte reserved block that fixes the offset of the counts after it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 828)]
        public byte[] byRes;
        /// <summary>
        /// The total count is an int.
        /// </summary>
        public Int32 iTotalCount;
        /// <summary>
        /// The returned count is an int.
        /// </summary>
        public Int32 iCount;
    }

    /// <summary>
    /// Smart door settings as one sequential native block. Mixed field sizes here create implicit
    /// padding, so reordering or retyping any member moves every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_SMART_DOOR
    {
        /// <summary>
        /// An int flag.
        /// </summary>
        public int bMaskTemperture;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int aMaskIo;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nNoMaskCompTemp;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nContinuMeasure;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int byTemperatureMt;
        /// <summary>
        /// A 4-byte float.
        /// </summary>
        public float sTempeuture;
        /// <summary>
        /// An int code.
        /// </summary>
        public int nTemperatureUnit;
        /// <summary>
        /// An int code.
        /// </summary>
        public int aCorrectMode;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nSmartTime;
        /// <summary>
        /// Exactly 3 inline schedule segments, 36 bytes in total.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.Struct)]
        public SDK_SEG_TIME[] stSmartTimePeriod;
        /// <summary>
        /// An int correction value.
        /// </summary>
        public int nHightTempCorrection;
        /// <summary>
        /// An int correction value.
        /// </summary>
        public int nLowTempCorrection;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int bTemperatureShowEnble;
        /// <summary>
        /// A weekly schedule of 336 bytes copied inline.
        /// </summary>
        public SDK_SCHWEEK_TIME aTime;
        /// <summary>
        /// A 4-byte float offset.
        /// </summary>
        public float aOffsetTemp;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int bydoorEnable;
        /// <summary>
        /// Raw 20-byte buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] slightTime;
        /// <summary>
        /// Raw 20-byte buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] elightTime;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int byscreenEnable;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int byShowDetectRatio;
        /// <summary>
        /// An int value.
        /// </summary>
        public int byDetectRatio;
        /// <summary>
        /// An int threshold.
        /// </summary>
        public int aSimilarity;
        /// <summary>
        /// An int threshold.
        /// </summary>
        public int aCertifySimilarity;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int byFilterTime;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int bTimeShowEnble;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int bIpShowEnble;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int bUUIDShowEnable;
        /// <summary>
        /// An int code.
        /// </summary>
        public int bDateShowType;
        /// <summary>
        /// An int flag.
        /// </summary>
        public int bCmpRecordKeepFlag;
        /// <summary>
        /// An int code.
        /// </summary>
        public int aMatchingmode;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nVistorImport;
        /// <summary>
        /// An int code.
        /// </summary>
        public int nHealthCodeType;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nOnline;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nIdentification;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int aTempratureIo;
        /// <summary>
        /// An int code.
        /// </summary>
        public int bControlType;
        /// <summary>
        /// A 2-byte field. Sequential layout adds 2 padding bytes after it so that the next int
        /// starts on a 4-byte boundary.
        /// </summary>
        public Int16 aIoTime;
        /// <summary>
        /// An int code.
        /// </summary>
        public int aIoType;
        /// <summary>
        /// An int code.
        /// </summary>
        public int byWgType;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nWiganPositive;
        /// <summary>
        /// An int duration.
        /// </summary>
        public int nPulseDuration;
        /// <summary>
        /// An int interval.
        /// </summary>
        public int nPulseIntervalTime;
        /// <summary>
        /// An int setting.
        /// </summary>
        public int nPrinterSetting;
        /// <summary>
        /// An int code.
        /// </summary>
        public int nLabelPaperSize;
        /// <summary>
        /// With the default ANSI character set, a char in a marshaled struct occupies one byte and
        /// is followed by 3 padding bytes before the next int.
        /// </summary>
        public char bIcCardNumType;
        /// <summary>
        /// An int card number.
        /// </summary>
        public int nPublicCardNum;
        /// <summary>
        /// An int card number start.
        /// </summary>
        public int nPublicCardNumS;
        /// <summary>
        /// An int card number end.
        /// </summary>
        public int nPublicCardNumE;
    }

    /// <summary>
    /// One row of a face comparison query result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_SMART_FACE_CMP_QUERY_INFO
    {
        /// <summary>
        /// The row ID is an int.
        /// </summary>
        public Int32 sLibRowid;
        /// <summary>
        /// The similarity is a 4-byte float.
        /// </summary>
        public float sLibSimilarity;
        /// <summary>
        /// The name is a 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String sName;
        /// <summary>
        /// The user ID is a 36-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public String sUserID;
        /// <summary>
        /// The snapshot time is a 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String sLibSnapTime;
        /// <summary>
        /// The channel ID.
        /// </summary>
        public Int32 sLibChannelid;
        /// <summary>
        /// The mode code.
        /// </summary>
        public Int32 sLibMode;
        /// <summary>
        /// The list ID.
        /// </summary>
        public Int32 sSysListID;
        /// <summary>
        /// The guest flag.
        /// </summary>
        public Int32 nLibGuest;
        /// <summary>
        /// The ten single-byte attribute fields plus the 2-byte sRes add up to 12 bytes.
        /// </summary>
        public Byte cLibAge;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibGender;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibGlasses;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibMask;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibRace;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibEye;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibAttractive;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibBeard;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cLibEmotion;
        /// <summary>
        /// One byte.
        /// </summary>
        public Byte cTemperatureStatus;
        /// <summary>
        /// Exactly 2 reserved bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] sRes;
        /// <summary>
        /// An 80-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public String sLibCpicname;
        /// <summary>
        /// An 80-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public String sBackPicName;
        /// <summary>
        /// An 80-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public String sBodyPicName;
        /// <summary>
        /// A 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String sFirstCmpTime;
        /// <summary>
        /// The temperature is a 4-byte float.
        /// </summary>
        public float fBodyTemperature;
        /// <summary>
        /// An extension length, an int.
        /// </summary>
        public Int32 exlen;
    }

    /// <summary>
    /// Both fields sit at offset 0, so they are two names for the same 4 bytes. Writing one
    /// overwrites the other.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct UNION_PARAM
    {
        /// <summary>
        /// The usage depends on the record it belongs to.
        /// </summary>
        [FieldOffset(0)]
        public int usrparam5;  /*智能规则联动信息 */
        /// <summary>
        /// Reads the same bytes as usrparam5.
        /// </summary>
        [FieldOffset(0)]
        public int nICNumber;//IC卡号通道号
    }

    /// <summary>
    /// A 4-byte union, read as either a checksum or a list ID.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct UNION_CHECK
    {
        /// <summary>
        /// The same bytes as syslistID.
        /// </summary>
        [FieldOffset(0)]
        public int checksum; /*数据校验和，所有字段必须使用2列byte进行转换运算*/
        /// <summary>
        /// Overlaps checksum.
        /// </summary>
        [FieldOffset(0)]
        public int syslistID;//   系统名单ID。
    }

    /// <summary>
    /// Device information reported after connecting.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VIDEO_NET_DEVICEINFO
    {
        /// <summary>
        /// A 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string SoftWareVersion; // 软件版本
        /// <summary>
        /// A 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string HardWareVersion; // 硬件版本
        /// <summary>
        /// A 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string EncryptVersion; // 加密版本
        /// <summary>
        /// The build time is copied inline.
        /// </summary>
        public VIDEO_SDK_SYSTEM_TIME BuildTime; // 版本发布时间
        /// <summary>
        /// A 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string SerialNumber; // 序列号
        /// <summary>
        /// The channel counts and port counts from here on are 4-byte ints.
        /// </summary>
        public Int32 ChanNum;// 视频输入通道数
        /// <summary>
        /// An output channel count.
        /// </summary>
        public Int32 VideoOutChannel;// 视频输出通道数
        /// <summary>
        /// An alarm input count.
        /// </summary>
        public Int32 AlarmInPortNum;// DVR报警输入个数
        /// <summary>
        /// An alarm output count.
        /// </summary>
        public Int32 AlarmOutPortNum;// DVR报警输出个数
        /// <summary>
        /// A talk input count.
        /// </summary>
        public Int32 TalkInChannel;// 对讲输入通道
        /// <summary>
        /// A talk output count.
        /// </summary>
        public Int32 TalkOutChannel;// 对讲输出通道
        /// <summary>
        /// An extra channel count.
        /// </summary>
        public Int32 ExtraChannel;// 网络输出通道数
        /// <summary>
        /// An audio input count.
        /// </summary>
        public Int32 AudioInChannel;// 音频输入通道数
        /// <summary>
        /// The combine switch setting.
        /// </summary>
        public Int32 CombineSwitch;// 合成开关
        /// <summary>
        /// A digital channel count.
        /// </summary>
        public Int32 DigChannel;// 数字通道个数，暂不支持，以后会用到
        /// <summary>
        /// The runtime is an unsigned 32-bit value.
        /// </summary>
        public UInt32 DeviceRunTime;// 设备已运行时间
        /// <summary>
        /// The device type code.
        /// </summary>
        public Int32 DeviceType;// 设备类型
        /// <summary>
        /// A 64-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string HardWare;//设备硬件型号 eg:NC HI35
        /// <summary>
        /// A 20-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string UpdateTime;//程序更新时间
        /// <summary>
        /// Without a MarshalAs attribute, this string is marshaled as a pointer to a separate ANSI
        /// string, not as an inline buffer like its neighbours. That makes it pointer-sized in the
        /// native layout.
        /// </summary>
        public string UpdateType; // 程序更新类型
        /// <summary>
        /// A 16-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string DeviceModel;//厂商定义的系列名，如HY7000系列 eg:XM-DBS-1200E
        /// <summary>
        /// A language code.
        /// </summary>
        public Int32 Language;//设备支持的语言
        /// <summary>
        /// A 32-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string OnvifModel;      // ONVIF标准传输的设备系列型号
        /// <summary>
        /// A 16-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string Protocol;      // 协议类型
        /// <summary>
        /// The smart-device type code.
        /// </summary>
        public Int32 Smarttype; // 智能设备具体类型,参考SMART_TYPE
    }
    /// <summary>
    /// Two views of the same smart-linkage bytes. Both views are 160 bytes in ANSI: the car view is
    /// 16 + 144, and the Wi-Fi view is 4 + 4 + 20 + 20 + 112.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct UNION_INFO
    {
        /// <summary>
        /// Starts at offset 0.
        /// </summary>
        [FieldOffset(0)]
        public SMART_CAR_INFO_XM_S stCarInfo;//车牌叠加智能信息
        /// <summary>
        /// Starts at offset 0 and shares its storage with stCarInfo.
        /// </summary>
        [FieldOffset(0)]
        public SMART_WIFIPROBE_INFO_XM_S stWifiProbeInfo;//WIFI探针叠加智能信息
    }
    /// <summary>
    /// License plate information followed by reserved space.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SMART_CAR_INFO_XM_S
    {
        /// <summary>
        /// A 16-character plate string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public String szCarPlateNum; /*车牌号*/
        /// <summary>
        /// 144 reserved characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 144)]
        public String byRes;/*预留字段*/
    };

    /// <summary>
    /// Wi-Fi probe information.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SMART_WIFIPROBE_INFO_XM_S
    {
        /// <summary>
        /// The signal strength is an int.
        /// </summary>
        public Int32 nSignalIntensity; /*信号强度(目前范围为-10到90)*/
        /// <summary>
        /// The channel is an int.
        /// </summary>
        public Int32 nChannel;          /*wifi信道范围(1-13)*/
        /// <summary>
        /// A 20-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public String szPhoneWifiMac;/*手机MAC*/
        /// <summary>
        /// A 20-character inline string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public String szRouteMac;/*路由MAC*/
        /// <summary>
        /// 112 reserved characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 112)]
        public String byRes;/*预留字段*/
    }
    /// <summary>
    /// Codes 1 to 8 select the kind of sub-connection to open.
    /// </summary>
    public enum SubConnType
    {
        /// <summary>
        /// Real-time monitoring.
        /// </summary>
        conn_realTimePlay = 0x01,		// 实时监视子连接 
        /// <summary>
        /// Voice talk.
        /// </summary>
        conn_talk = 0x02,				// 语音对讲子连接 
        /// <summary>
        /// Playback.
        /// </summary>
        conn_playback = 0x03,			// 回放子连接 
        /// <summary>
        /// Face pictures.
        /// </summary>
        conn_facepicture = 0x04,        // 上送人脸图片 
        /// <summary>
        /// Face comparison results.
        /// </summary>
        conn_faceCompareResult = 0x05, // 人脸比对结果 
        /// <summary>
        /// Face allow and block lists.
        /// </summary>
        conn_faceBlackAndWhitelList = 0x06,// 人脸黑白名单接口 
        /// <summary>
        /// License plate information.
        /// </summary>
        conn_CarLicensePlate = 0x07,// 车牌信息接口 
        /// <summary>
        /// Face monitoring information.
        /// </summary>
        conn_faceMonitor = 0x08 //人脸识别监测信息接口
    };
    #region sea_interface.h
    /// <summary>
    /// Numeric error codes. Values with no listed name, such as 465, 467, 468 and 472, still cast
    /// to this enum, but Enum.IsDefined returns false for them.
    /// </summary>
    public enum SEA_ResultCode
    {
        /// <summary>
        /// Invalid operation code.
        /// </summary>
        UNKNOW_OPERATOR = 461, //无效的操作码
        /// <summary>
        /// Parameter error.
        /// </summary>
        PARAMETER_ERROR = 462, //参数错误
        /// <summary>
        /// Unknown device ID.
        /// </summary>
        UNKNOW_DEVICEID = 463, //未知设备ID
        /// <summary>
        /// Unknown picture ID.
        /// </summary>
        UNKNOW_PIC = 464, //未知图片ID
        /// <summary>
        /// Custom ID or UUID already exists.
        /// </summary>
        CUSTOMIZEID_OR_UUID_EXISTED = 466, //唯一自定义ID或UUID已存在
        /// <summary>
        /// Wiegand card number already exists.
        /// </summary>
        WGCARDNO_EXIST = 469, //韦根卡号已存在
        /// <summary>
        /// ID card number already exists.
        /// </summary>
        IDCARDNO_EXIST = 470, //证件号码已存在
        /// <summary>
        /// Person already exists.
        /// </summary>
        PERSON_ALREADY_EXIST = 471, //该人员已存在
        /// <summary>
        /// No face detected.
        /// </summary>
        FACE_UNDETECTED = 473, //未检测到人脸
        /// <summary>
        /// Base64 picture decode failed.
        /// </summary>
        PIC_BASE64_DECODE_ERROR = 474, //图片base64解码失败
        /// <summary>
        /// Failed to resolve the image server IP from the URL.
        /// </summary>
        GET_URI_SERVER_IP_ERROR = 475, // 获取URL图片的服务器IP地址出错
        /// <summary>
        /// Failed to connect to the image server.
        /// </summary>
        GET_PICINFO_CONNECT_URI_IP_ERROR = 476, // 获取图片信息时连接URL的服务器IP地址出错
        /// <summary>
        /// Picture data from the URL too short.
        /// </summary>
        GET_URI_PIC_DATA_TOO_SHORT = 477, //  URL图片信息太短
        /// <summary>
        /// Failed to get the Wiegand facility code.
        /// </summary>
        GET_WGFACILITYCODE_ERROR = 478, // 获取韦根设备号失败
        /// <summary>
        /// Failed to get the access card number.
        /// </summary>
        GET_MJCARDNO_ERROR = 479, // 获取门禁卡号失败

    }
    #endregion
}
