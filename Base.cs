using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Gartavo
{
    /// <summary>
    /// 公共函数：消息、语言文本、SQL 语句和值的转换
    /// </summary>
    public class Base
    {
        public void ShowErrorMsg(Exception ex)
        {
            MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public string GetResText(string section, string key, string def)
        {
            return SystemInfo.res.GetResText(section, key, def);
        }

        public void MessageBoxShow(string msg)
        {
            MessageBox.Show(msg);
        }

        public void ShowMessageForm(string msg)
        {
            MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A check-box cell's EditedFormattedValue: true, "True" and 1 are true.
        /// </summary>
        public bool ValueToBool(object value)
        {
            bool result;
            if (value == null) return false;
            if (bool.TryParse(value.ToString(), out result)) return result;
            return value.ToString() == "1";
        }

        /// <summary>
        /// A valid time comes back as "HH:mm" ("8:30" gives "08:30"); text that is no time comes
        /// back unchanged.
        /// </summary>
        public string ValidatTime(string time)
        {
            DateTime dt;
            if (time != null && DateTime.TryParseExact(time.Trim(), "H:m", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return dt.ToString("HH:mm");
            }
            return time;
        }

        public TDIConnInfo ValueToDIConnInfo(int macNo, string macSN, string connTypeName, string netHost, string netPort, string connPWD, bool isServer, int macSeriesTypeId, string comPort, string baudRate)
        {
            TDIConnInfo info = new TDIConnInfo();
            info.MacNo = macNo;
            info.MacSN = macSN;
            info.ConnType = (DeviceConnectionType)Enum.Parse(typeof(DeviceConnectionType), connTypeName);
            info.NetHost = netHost;
            int.TryParse(netPort, out info.NetPort);
            int.TryParse(connPWD, out info.ConnPWD);
            return info;
        }

        /// <summary>
        /// Returns the statement Param[0] names, followed by each further value preceded by '\0';
        /// SystemInfo.db binds those values as @p1, @p2, ...
        /// </summary>
        public string GetSQL(DBCode code, string[] Param)
        {
            string sql = "";
            switch (code)
            {
                case DBCode.DB_000300:
                    switch (Param[0])
                    {
                        case "3":
                            // The same address is one terminal: a second add stores nothing.
                            sql = "INSERT INTO DI_MacInfo (MacSN, MacConnType, MacName, MacConnTypeName, MacIP, MacPort, MacConnPWD, MacComPort, MacBaudRate, MacIsServer, MacSeriesTypeId, MacSeriesTypeName, MacRemark, MacState, MacGroup, MacVersion, IsDefault) "
                                + "SELECT @p1, @p2::int, @p3, @p4, @p5, @p6::int, @p7, @p8, @p9, @p10::int, @p11::int, @p12, @p13, @p14::int, @p15, @p16, @p17 "
                                + "WHERE NOT EXISTS (SELECT 1 FROM DI_MacInfo WHERE MacIP = @p5 AND MacPort = @p6::int)";
                            break;
                        case "103":
                            sql = "SELECT COALESCE(MAX(CAST(MacSN AS INTEGER)), 0) + 1 FROM DI_MacInfo WHERE MacSeriesTypeId = 0";
                            break;
                        case "809":
                            sql = "SELECT MacSN FROM DI_MacInfo WHERE MacSN = @p1";
                            break;
                    }
                    break;
                case DBCode.Time:
                    switch (Param[0])
                    {
                        case "87":
                            sql = "SELECT 0 AS Checked, TimeGroupID, TimeGroupName, Mon, Tue, Wed, Thu, Fri, Sat, Sun FROM MJ_StarTimeGroup ORDER BY TimeGroupID";
                            break;
                        case "88":
                            sql = "SELECT PassTimeID, PassTimeName FROM MJ_StarPassTime ORDER BY PassTimeID";
                            break;
                        case "89":
                            sql = "SELECT TimeGroupID, TimeGroupName, Mon, Tue, Wed, Thu, Fri, Sat, Sun FROM MJ_StarTimeGroup WHERE TimeGroupID = @p1::int";
                            break;
                        case "90":
                            sql = "INSERT INTO MJ_StarTimeGroup (TimeGroupID, TimeGroupName, Mon, Tue, Wed, Thu, Fri, Sat, Sun) "
                                + "SELECT COALESCE(MAX(TimeGroupID), 0) + 1, @p1, NULLIF(@p2, '')::int, NULLIF(@p3, '')::int, NULLIF(@p4, '')::int, NULLIF(@p5, '')::int, NULLIF(@p6, '')::int, NULLIF(@p7, '')::int, NULLIF(@p8, '')::int FROM MJ_StarTimeGroup";
                            break;
                        case "91":
                            sql = "UPDATE MJ_StarTimeGroup SET TimeGroupName = @p2, Mon = NULLIF(@p3, '')::int, Tue = NULLIF(@p4, '')::int, Wed = NULLIF(@p5, '')::int, Thu = NULLIF(@p6, '')::int, "
                                + "Fri = NULLIF(@p7, '')::int, Sat = NULLIF(@p8, '')::int, Sun = NULLIF(@p9, '')::int WHERE TimeGroupID = @p1::int";
                            break;
                        case "92":
                            sql = "SELECT 1 FROM MJ_StarUserTimeGroup WHERE TimeGroupID = @p1::int LIMIT 1";
                            break;
                        case "93":
                            sql = "DELETE FROM MJ_StarTimeGroup WHERE TimeGroupID = @p1::int";
                            break;
                    }
                    break;
            }
            StringBuilder result = new StringBuilder(sql);
            for (int i = 1; i < Param.Length; i++)
            {
                result.Append('\0').Append(Param[i]);
            }
            return result.ToString();
        }
    }

    public enum DBCode
    {
        DB_000300,
        Time
    }
}
