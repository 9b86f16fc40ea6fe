/*
 * Holds two photo records, KQPhoto and MJPhoto, each a GUID with image bytes. MJBellTime parses an
 * '@'-separated bell schedule into validity flags, time strings, a count and a marshaled BellInfo
 * byte image.
 */
using System;

namespace Gartavo
{
    /// <summary>
    /// Plain holder. GUID defaults to an empty string and PhotoImage to an empty array, so neither
    /// is null until a caller assigns null.
    /// </summary>
    public class KQPhoto
    {
        public string GUID
        {
            set { _GUID = value; }
            get { return _GUID; }
        }

        private string _GUID = "";

        /// <summary>
        /// 照片内容
        /// </summary>
        public byte[] PhotoImage
        {
            set { _PhotoImage = value; }
            get { return _PhotoImage; }
        }

        private byte[] _PhotoImage = new byte[] { };
    }

    /// <summary>
    /// Same members and defaults as KQPhoto, but a separate type.
    /// </summary>
    public class MJPhoto
    {
        public string GUID
        {
            set { _GUID = value; }
            get { return _GUID; }
        }

        private string _GUID = "";

        /// <summary>
        /// 照片内容
        /// </summary>
        public byte[] PhotoImage
        {
            set { _PhotoImage = value; }
            get { return _PhotoImage; }
        }

        private byte[] _PhotoImage = new byte[] { };
    }

    public class MJBellTime
    {
        const int count = 24;
        private int _BellSize;

        private byte[] _BellTime;
        Base Pub = new Base();
        private bool _exists = false;
        string[] _allow = new string[count];
        string[] _time = new string[count];
        private int _BellCount = 0;
        public MJBellTime(string Src)
        {
            _exists = false;

            string[] strArry = Src.Split(new char[] { '@' });
            // Expects 49 fields: 24 flag/time pairs, with fields 2i and 2i+1 for entry i, then the
            // count in field 48. Any other count leaves Exists false and BellTime null.
            if (strArry.Length == 49)
            {
                _BellSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(BellInfo));
                _BellTime = new byte[_BellSize];
                BellInfo belltime = new BellInfo();
                belltime.Init();

                for (int i = 0; i < count; i++)
                {
                    // Each flag must parse as a byte. Each time is read after ValidatTime, with
                    // the hour at characters 0-1 and the minute at 3-4, so "07:45" gives 7 and 45.
                    // Bad input throws out of the constructor.
                    _allow[i] = strArry[i * 2].ToString();
                    _time[i] = Pub.ValidatTime(strArry[i * 2 + 1]);
                    belltime.mValid[i] = Convert.ToByte(_allow[i]);
                    belltime.mHour[i] = Convert.ToByte(_time[i].Substring(0, 2));
                    belltime.mMinute[i] = Convert.ToByte(_time[i].Substring(3, 2));
                }
                // The last field becomes BellCount; a value that does not parse leaves 0.
                int.TryParse(strArry[strArry.Length - 1], out _BellCount);

                DeviceObject.objFK623.StructToByteArray(belltime, _BellTime);
                _exists = true;
            }
        }

        public bool Exists
        {
            get { return _exists; }
        }

        public string[] Allow
        {
            get { return _allow; }
        }
        public string[] Time
        {
            get { return _time; }
        }

        public int BellCount
        {
            get { return _BellCount; }
        }

        public int BellSize
        {
            get { return _BellSize; }
        }
        public byte[] BellTime
        {
            get { return _BellTime; }
        }
    }
}
