/*
 * Parses an '@'-separated string of 14 fields, which are seven start/end pairs each holding a
 * '#'-separated list of exactly 50 times. The results go into per-slot string arrays and into one
 * PassCtrlTimeAll structure packed as bytes. The constructor does all the work, and Exists reports
 * whether every count matched. GetPassTime then slices the packed buffer into blocks, using
 * TimeSize as the stride and the entry index to pick the block.
 */
using System;

namespace Gartavo
{
    public class MJPassTime
    {
        /// <summary>
        /// Number of entries every '#' list must hold. It is also the length of each T?S/T?E array
        /// and the bound of the loop that fills ctime.mPassCtrlTime.
        /// </summary>
        const int count = 50;

        /// <summary>
        /// Packed bytes of the whole PassCtrlTimeAll, written once in the constructor; it stays
        /// null when the input is rejected.
        /// </summary>
        private byte[] _PassTime;
        Base Pub = new Base();
        private bool _exists = false;
        /// <summary>
        /// These arrays always exist, but their elements stay null unless the constructor
        /// succeeded.
        /// </summary>
        string[] _T1S = new string[count];
        string[] _T1E = new string[count];
        string[] _T2S = new string[count];
        string[] _T2E = new string[count];
        string[] _T3S = new string[count];
        string[] _T3E = new string[count];
        string[] _T4S = new string[count];
        string[] _T4E = new string[count];
        string[] _T5S = new string[count];
        string[] _T5E = new string[count];
        string[] _T6S = new string[count];
        string[] _T6E = new string[count];
        string[] _T7S = new string[count];
        string[] _T7E = new string[count];

        /// <summary>
        /// Marshaled size of the whole structure; it stays 0 when the input is rejected.
        /// </summary>
        private int _TimeSize = 0;
        public MJPassTime(string Src)
        {
            _exists = false;   

            string[] strArry = Src.Split(new char[] { '@' });
            // Field 2k holds the start times and field 2k+1 the end times for slot k. Slot k is
            // exposed as T(k+1)S/T(k+1)E and written to mPassTime[k].
            if (strArry.Length == 14)
            {
                string[] t1s = strArry[0].Split(new char[] { '#' });
                string[] t1e = strArry[1].Split(new char[] { '#' });
                string[] t2s = strArry[2].Split(new char[] { '#' });
                string[] t2e = strArry[3].Split(new char[] { '#' });
                string[] t3s = strArry[4].Split(new char[] { '#' });
                string[] t3e = strArry[5].Split(new char[] { '#' });
                string[] t4s = strArry[6].Split(new char[] { '#' });
                string[] t4e = strArry[7].Split(new char[] { '#' });
                string[] t5s = strArry[8].Split(new char[] { '#' });
                string[] t5e = strArry[9].Split(new char[] { '#' });
                string[] t6s = strArry[10].Split(new char[] { '#' });
                string[] t6e = strArry[11].Split(new char[] { '#' });
                string[] t7s = strArry[12].Split(new char[] { '#' });
                string[] t7e = strArry[13].Split(new char[] { '#' });

                // All 14 lists must have exactly 50 entries. One mismatch, such as a trailing '#'
                // that gives 51, leaves Exists false and nothing filled.
                if (t1s.Length == count
                    && t1e.Length == count
                    && t2s.Length == count
                    && t2e.Length == count
                    && t3s.Length == count
                    && t3e.Length == count
                    && t4s.Length == count
                    && t4e.Length == count
                    && t5s.Length == count
                    && t5e.Length == count
                    && t6s.Length == count
                    && t6e.Length == count
                    && t7s.Length == count
                    && t7e.Length == count)
                {
                    // The buffer takes its size from the marshaled layout of the full structure,
                    // which is what StructToByteArray packs into it below.
                    _TimeSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(PassCtrlTimeAll));
                    _PassTime = new byte[_TimeSize];
                    PassCtrlTimeAll ctime = new PassCtrlTimeAll();
                    // Init runs before the loop, because the loop writes into ctime's nested
                    // arrays.
                    ctime.Init();
                    for (int i = 0; i < count; i++)
                    {
                        // Each raw entry passes through Pub.ValidatTime first. The lines below
                        // read the hour from characters 0-1 and the minute from characters 3-4 of
                        // that result, so "08:30" gives 8 and 30. A result shorter than five
                        // characters, or one without digits there, makes Substring or
                        // Convert.ToByte throw out of the constructor.
                        _T1S[i] = Pub.ValidatTime(t1s[i]);
                        _T1E[i] = Pub.ValidatTime(t1e[i]);
                        _T2S[i] = Pub.ValidatTime(t2s[i]);
                        _T2E[i] = Pub.ValidatTime(t2e[i]);
                        _T3S[i] = Pub.ValidatTime(t3s[i]);
                        _T3E[i] = Pub.ValidatTime(t3e[i]);
                        _T4S[i] = Pub.ValidatTime(t4s[i]);
                        _T4E[i] = Pub.ValidatTime(t4e[i]);
                        _T5S[i] = Pub.ValidatTime(t5s[i]);
                        _T5E[i] = Pub.ValidatTime(t5e[i]);
                        _T6S[i] = Pub.ValidatTime(t6s[i]);
                        _T6E[i] = Pub.ValidatTime(t6e[i]);
                        _T7S[i] = Pub.ValidatTime(t7s[i]);
                        _T7E[i] = Pub.ValidatTime(t7e[i]);

                        ctime.mPassCtrlTime[i].mPassTime[0].StartHour = Convert.ToByte(_T1S[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[0].StartMinute = Convert.ToByte(_T1S[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[0].EndHour = Convert.ToByte(_T1E[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[0].EndMinute = Convert.ToByte(_T1E[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[1].StartHour = Convert.ToByte(_T2S[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[1].StartMinute = Convert.ToByte(_T2S[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[1].EndHour = Convert.ToByte(_T2E[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[1].EndMinute = Convert.ToByte(_T2E[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[2].StartHour = Convert.ToByte(_T3S[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[2].StartMinute = Convert.ToByte(_T3S[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[2].EndHour = Convert.ToByte(_T3E[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[2].EndMinute = Convert.ToByte(_T3E[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[3].StartHour = Convert.ToByte(_T4S[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[3].StartMinute = Convert.ToByte(_T4S[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[3].EndHour = Convert.ToByte(_T4E[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[3].EndMinute = Convert.ToByte(_T4E[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[4].StartHour = Convert.ToByte(_T5S[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[4].StartMinute = Convert.ToByte(_T5S[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[4].EndHour = Convert.ToByte(_T5E[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[4].EndMinute = Convert.ToByte(_T5E[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[5].StartHour = Convert.ToByte(_T6S[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[5].StartMinute = Convert.ToByte(_T6S[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[5].EndHour = Convert.ToByte(_T6E[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[5].EndMinute = Convert.ToByte(_T6E[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[6].StartHour = Convert.ToByte(_T7S[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[6].StartMinute = Convert.ToByte(_T7S[i].Substring(3, 2));
                        ctime.mPassCtrlTime[i].mPassTime[6].EndHour = Convert.ToByte(_T7E[i].Substring(0, 2));
                        ctime.mPassCtrlTime[i].mPassTime[6].EndMinute = Convert.ToByte(_T7E[i].Substring(3, 2));
                    }
                    // Packing happens once, after every entry is set, and only then is Exists set.
                    // An exception anywhere above leaves no object at all rather than a
                    // half-filled one.
                    DeviceObject.objFK623.StructToByteArray(ctime, _PassTime);
                    _exists = true;
                }
            }
        }
        public bool Exists
        {
            get { return _exists; }
        }
        public string[] T1S
        {
            get { return _T1S; }
        }
        public string[] T1E
        {
            get { return _T1E; }
        }
        public string[] T2S
        {
            get { return _T2S; }
        }
        public string[] T2E
        {
            get { return _T2E; }
        }
        public string[] T3S
        {
            get { return _T3S; }
        }
        public string[] T3E
        {
            get { return _T3E; }
        }
        public string[] T4S
        {
            get { return _T4S; }
        }
        public string[] T4E
        {
            get { return _T4E; }
        }
        public string[] T5S
        {
            get { return _T5S; }
        }
        public string[] T5E
        {
            get { return _T5E; }
        }
        public string[] T6S
        {
            get { return _T6S; }
        }
        public string[] T6E
        {
            get { return _T6E; }
        }
        public string[] T7S
        {
            get { return _T7S; }
        }
        public string[] T7E
        {
            get { return _T7E; }
        }
        public int TimeSize    //转换成结构对象的大小
        {
            // Recomputed on every read. This is the stride GetPassTime uses: the size of one
            // PassCtrlTime, not of the whole structure.
            get { return System.Runtime.InteropServices.Marshal.SizeOf(typeof(PassCtrlTime)); }
        }
        public int TimeSizeAll    //全部时间造成结构对象的大小
        {
            get { return _TimeSize; }
        }

        /// <summary>
        /// Returns a fresh TimeSize-byte copy of block index from the packed buffer; if
        /// PassCtrlTime marshals to 28 bytes, index 3 copies bytes 84 through 111. It is valid only
        /// when Exists is true, and (index + 1) * TimeSize must not exceed TimeSizeAll, otherwise
        /// the copy throws.
        /// </summary>
        public byte[] GetPassTime(int index)
        {
            byte[] buff = new byte[TimeSize];
            Move(_PassTime, buff, index * TimeSize, 0, TimeSize);
            return buff;
        }
        /// <summary>
        /// Copies Size bytes one at a time from Src, starting at SrcStart, into Dest, starting at
        /// DestStart. A span out of range throws IndexOutOfRangeException, and any bytes before
        /// that point have already been copied.
        /// </summary>
        private void Move(byte[] Src, byte[] Dest, int SrcStart, int DestStart, int Size)
        {
            int j = DestStart;
            for (int i = SrcStart; i < SrcStart + Size; i++)
            {
                Dest[j] = Src[i];
                j++;
            }
        }
    }
}
