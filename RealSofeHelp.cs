using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Collections.Concurrent;

namespace Gartavo
{
    #region 返回对象类
    /// <summary>
    /// 返回基础结构体
    /// </summary>
    public class _AnswerInfo
    {
        /// <summary>
        /// 描述当前返回的动作为什么
        /// </summary>
        public string cmd;

        /// <summary>
        /// 返回的状态值
        /// </summary>
        public int result_code;
    }
    /// <summary>
    /// 返回的 人员列表 结构体
    /// </summary>
    public class UserListInfo<T>
    {
        /// <summary>
        /// 返回值
        /// </summary>
        public int packageId;

        /// <summary>
        /// 总数
        /// </summary>
        public int usersCount;

        /// <summary>
        /// 返回的人员数组
        /// </summary>
        public List<T> users;


        /// <summary>
        /// 构造函数
        /// </summary>
        public UserListInfo()
        {
        }
    }

    /// <summary>
    /// 返回 人员数据 的结构体
    /// </summary>
    public class PersonInfo<T>
    {
        /// <summary>
        /// 返回值
        /// </summary>
        public int packageId;

        /// <summary>
        /// 返回个数
        /// </summary>
        public int usersCount;

        /// <summary>
        /// 返回的数组
        /// </summary>
        public T[] users;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PersonInfo()
        {
        }
    }

    /// <summary>
    /// 用来返回GetUserInfo的对象结构
    /// </summary>
    public class GetUsers
    {
        /// <summary>
        /// Field names must match the device's JSON keys exactly, because Json.NET maps members by
        /// name. Renaming a field, including spellings such as vaildStart, breaks serialization
        /// unless a JsonProperty attribute keeps the old name.
        /// </summary>
        public string userId;

        public string name;

        public int privilege;

        public string card;

        public string pwd;

        public List<string> fps;

        public string face;

        public List<string> palm;

        public string photo;

        public string vaildStart;

        public string vaildEnd;

        /// <summary>
        /// Serialized as a nested object with one string list per weekday, taken from the fields of
        /// TimeGroups.
        /// </summary>
        public TimeGroups timeGroups;

        public string userNo;
    }

    /// <summary>
    /// 返回 记录数据 的结构体
    /// </summary>
    public class RecordInfo<T>
    {
        /// <summary>
        /// 设备中记录总数
        /// </summary>
        public int allLogCount;

        /// <summary>
        /// 包含的记录数据
        /// </summary>
        public List<T> logs;

        /// <summary>
        /// 这次返回的数量
        /// </summary>
        public int logsCount;

        /// <summary>
        /// 包 代码
        /// </summary>
        public int packageId;
    }
    #endregion

    #region Http发送要用的 Cmd 对象
    /// <summary>
    /// 用作操作设备的 Cmd 动作。比如：重启，签到模式，连接到server等
    /// </summary>
    public class DeviceCmd
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="cmd">当前的动作，必选</param>
        public DeviceCmd(string cmd)
        {
            this.cmd = cmd;
        }
        /// <summary>
        /// 动作，必选
        /// </summary>
        public string cmd;
    }


    /// <summary>
    /// 该对象用于 获取ID列表 的参数结构体
    /// </summary>
    public class GetUserIdListCmd
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="packageId">传入分页期值</param>
        public GetUserIdListCmd(int packageId)
        {
            // The page index starts at 0. The caller raises it to fetch later pages.
            this.packageId = packageId;
        }
        /// <summary>
        /// 包索引，从0开始
        /// </summary>
        public int packageId;
    }

    /// <summary>
    /// 设置用户信息时，携带Json的集合结构体
    /// </summary>
    public class SetUserInfoCmd<T>
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="users">人员集合列表</param>
        public SetUserInfoCmd(List<T> users)
        {
            this.users = users;
        }

        /// <summary>
        /// 人员列表
        /// </summary>
        public List<T> users;
    }

    /// <summary>
    /// 从设备中获取 人员信息 的参数结果体
    /// </summary>
    public class GetUserInfoCmd
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="packageId">当前分包索引</param>
        /// <param name="usersId">用户工号集合</param>
        public GetUserInfoCmd(int packageId, List<string> usersId)
        {
            // The usersId list is stored by reference, not copied. Changes the caller makes before
            // serialization will be sent.
            this.packageId = packageId;
            this.usersId = usersId;
        }

        /// <summary>
        /// 包索引，从0开始
        /// </summary>
        public int packageId;

        /// <summary>
        /// 需要获取的人员列表ID集合
        /// </summary>
        public List<string> usersId;
    }

    /// <summary>
    /// 从设备中 删除人员信息 的参数结果体
    /// </summary>
    public class DeleteUserInfoCmd
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="usersCount">要删除的人员总数</param>
        /// <param name="usersId">ID列表</param>
        public DeleteUserInfoCmd(int usersCount, List<string> usersId)
        {
            // usersCount is stored exactly as given and is not checked against usersId.Count. The
            // caller has to keep the two in agreement.
            this.usersCount = usersCount;
            this.usersId = usersId;
        }

        /// <summary>
        /// 用户数量
        /// </summary>
        public int usersCount;

        /// <summary>
        /// 用户工号集合
        /// </summary>
        public List<string> usersId;
    }

    /// <summary>
    /// 设置 人员信息 返回的错误结果体
    /// </summary>
    public class SetUsersErorr
    {
        /// <summary>
        /// 错误错误号集合
        /// </summary>
        public List<int> failCode;

        /// <summary>
        /// Id列表
        /// </summary>
        public List<string> usersId;
    }

    /// <summary>
    /// 开关锁的结果体
    /// </summary>
    public class SetDoor
    {
        /// <summary>
        /// 可选值：“open”为开门,”closed”为关门。
        /// </summary>
        public string doorStatus;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="doorStatus">可选值：“open”为开门,”closed”为关门。</param>
        public SetDoor(string doorStatus)
        {
            // Only "open" and "closed" are listed as valid values, and this constructor does not
            // check the string.
            this.doorStatus = doorStatus;
        }
    }

    /// <summary>
    /// 同步设备本地时间的结构体
    /// </summary>
    public class SetTimeCmd
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="syncTime">同步时间</param>
        public SetTimeCmd(string syncTime)
        {
            this.syncTime = syncTime;
        }

        /// <summary>
        /// 同步时间
        /// </summary>
        public string syncTime;
    }

    /// <summary>
    /// http接收时间时用 的dao
    /// </summary>
    public class httpTime
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string time;
    }

    /// <summary>
    /// 用于设置员工时间组的对象
    /// </summary>
    public class SetUsersTimeGroupsCmd
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="userId">用户id字符串列表</param>
        /// <param name="timeGroups">时间组对象</param>
        public SetUsersTimeGroupsCmd(List<string> userId, TimeGroups timeGroups)
        {
            // The parameter is named userId, but it fills the usersId field, and that field name
            // is what gets serialized.
            usersId = userId;
            this.timeGroups = timeGroups;
        }

        /// <summary>
        /// 用户id字符串列表
        /// </summary>
        public List<string> usersId;

        /// <summary>
        /// 时间组对象
        /// </summary>
        public TimeGroups timeGroups;
    }

    /// <summary>
    /// 时间组
    /// </summary>
    public class TimeGroups
    {
        /// <summary>
        /// 周一
        /// </summary>
        public List<string> mon;

        /// <summary>
        /// 周二
        /// </summary>
        public List<string> tue;

        /// <summary>
        /// 周三
        /// </summary>
        public List<string> wed;

        /// <summary>
        /// 周四
        /// </summary>
        public List<string> thu;

        /// <summary>
        /// 周五
        /// </summary>
        public List<string> fri;

        /// <summary>
        /// 周六
        /// </summary>
        public List<string> sat;

        /// <summary>
        /// 周日
        /// </summary>
        public List<string> sun;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="mon">周一</param>
        /// <param name="tue">周二</param>
        /// <param name="wed">周三</param>
        /// <param name="thu">周四</param>
        /// <param name="fri">周五</param>
        /// <param name="sat">周六</param>
        /// <param name="sun">周日</param>
        public TimeGroups(List<string> mon, List<string> tue, List<string> wed, List<string> thu, List<string> fri, List<string> sat, List<string> sun)
        {
            this.mon = mon;
            this.tue = tue;
            this.wed = wed;
            this.thu = thu;
            this.fri = fri;
            this.sat = sat;
            this.sun = sun;
        }
    }

    /// <summary>
    /// 身份证信息
    /// </summary>
    public class IDCard
    {
        /// <summary>
        /// 身份证号
        /// </summary>
        public string id;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// 生日
        /// </summary>
        public string birthday;

        /// <summary>
        /// 住址
        /// </summary>
        public string address;

        /// <summary>
        /// 民族
        /// </summary>
        public int nation;

        /// <summary>
        /// 性别
        /// </summary>
        public int sex;



        /// <summary>
        /// 当前图片的16进制字符串
        /// </summary>
        public string photo;
    }
    /// <summary>
    /// 固件升级检查对象
    /// </summary>
    public class UpdateFirmware
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="fileSize">文件大小</param>
        /// <param name="Md5">Md5校验字符串</param>
        public UpdateFirmware(int fileSize, string Md5)
        {
            // fileSize is an int, so the largest size it can hold is 2,147,483,647 bytes.
            this.fileSize = fileSize;
            this.Md5 = Md5;
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public int fileSize;

        /// <summary>
        /// md5校验
        /// </summary>
        public string Md5;
    }

    /// <summary>
    /// Mifare卡认证所需的key值
    /// </summary>
    public class SetAuthKey
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="key">认证key</param>
        /// <param name="cardSector">认证扇区</param>
        public SetAuthKey(string key, int cardSector)
        {
            this.key = key;
            this.cardSector = cardSector;
        }

        /// <summary>
        /// 认证key
        /// </summary>
        public string key;

        /// <summary>
        /// 认证的扇区
        /// </summary>
        public int cardSector;
    }

    /// <summary>
    /// Wraps an array of TimeGroups so it can be walked with foreach. It implements only the
    /// non-generic IEnumerable, so foreach produces object items unless the loop variable is typed
    /// TimeGroups, which adds a cast.
    /// </summary>
    public class TimeGroupsArray : System.Collections.IEnumerable
    {
        /// <summary>
        /// 下属的时间组数据
        /// </summary>
        public TimeGroups[] groups;
        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="groups">传入的开始数据对象</param>
        public TimeGroupsArray(TimeGroups groups)
        {
            // A single TimeGroups is wrapped as an array of length one. The loop runs exactly
            // once, and the one slot holds the same reference that was passed in, so a null
            // argument leaves a null element.
            this.groups = new TimeGroups[1];
            for (int i = 0; i < this.groups.Length; i++)
            {
                this.groups[i] = groups;
            }
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="groups">传入的开始数据对象集合</param>
        public TimeGroupsArray(TimeGroups[] groups)
        {
            // The array itself is copied, so resizing or replacing slots in the caller's array
            // does not affect this object. The elements are TimeGroups references, though, so
            // editing a day list still changes what the caller sees. A null array throws
            // NullReferenceException here.
            this.groups = new TimeGroups[groups.Length];
            for (int i = 0; i < this.groups.Length; i++)
            {
                this.groups[i] = groups[i];
            }
        }
        #endregion

        /// <summary>
        /// 返回TimeGroupsEnum枚举器
        /// </summary>
        /// <returns></returns>
        public TimeGroupsEnum GetTimeGroupsEnum()
        {

            // Each call hands out a fresh enumerator positioned before the first element. It
            // shares the groups array rather than copying it, so later writes to groups show up in
            // an enumeration already under way.
            return new TimeGroupsEnum(groups);
        }

        /// <summary>
        /// 返回TimeGroupsEnum枚举器,System.Collections.IEnumerable成员
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // TimeGroupsEnum implements IEnumerator, so the struct is boxed on return, and foreach
            // advances the boxed copy and never the caller's own enumerator value.
            return GetTimeGroupsEnum(); //调用上面定义的GetTimeGroupsEnum() 
        }


        /// <summary>
        /// 自定义枚举器
        /// </summary>
        public struct TimeGroupsEnum : System.Collections.IEnumerator
        {
            /// <summary>
            /// 该枚举器的下级数据
            /// </summary>
            public TimeGroups[] groups;
            /// <summary>
            /// Starts at -1 so the first MoveNext brings it to 0. Current is only valid after
            /// MoveNext has returned true.
            /// </summary>
            int position;
            /// <summary>
            /// Being a struct, copies of this enumerator keep separate positions; advancing one
            /// copy leaves the others where they were.
            /// </summary>
            public TimeGroupsEnum(TimeGroups[] groups)
            {
                this.groups = groups;
                position = -1;
            }


            /// <summary>
            /// 下一个
            /// </summary>
            /// <returns></returns>
            public bool MoveNext()
            {
                // Position keeps growing on every call, even after the end is reached. MoveNext
                // returns false once position equals Length; with an empty array that happens on
                // the first call.
                position++;
                return position < groups.Length;
            }


            /// <summary>
            /// 回到第一个数据之前
            /// </summary>
            public void ReSet()
            {
                try
                {
                    // Resetting to -1 means the next MoveNext starts again at element 0.
                    position = -1;
                }
                catch (Exception ex)
                {
                    throw new Exception();
                }
            }




            /// <summary>
            /// The explicit IEnumerator.Reset forwards here, so either name has the same effect.
            /// </summary>
            void System.Collections.IEnumerator.Reset()
            {
                ReSet();
            }



            object System.Collections.IEnumerator.Current
            {
                get
                {
                    // Hands out the typed Current as an object for non-generic callers.
                    return Current;
                }
            }
            /// <summary>
            /// 当前的成员
            /// </summary>
            public TimeGroups Current
            {
                get
                {
                    try
                    {
                        // If position is before the start or past the end, the array access throws
                        // IndexOutOfRangeException. That exception is swapped for a plain
                        // Exception with no message.
                        return (groups[position]);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception();
                    }
                }
            }
        }
    }
    #endregion

}
