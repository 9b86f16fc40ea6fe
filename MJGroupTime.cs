/*
 * Splits an '@'-separated string into three five-entry byte arrays, T1, T2 and T3; Exists is set
 * only when the string has exactly 15 fields.
 */
using System;

namespace Gartavo
{
    public class MJGroupTime
    {
        const int count = 5;
        Base Pub = new Base();
        private bool _exists = false;
        byte[] _T1 = new byte[count];
        byte[] _T2 = new byte[count];
        byte[] _T3 = new byte[count];
        public MJGroupTime(string Src)
        {
            _exists = false;

            string[] strArry = Src.Split(new char[] { '@' });
            if (strArry.Length == 15)
            {
                for (int i = 0; i < count; i++)
                {
                    // Fields interleave in threes: entry i reads fields i*3, i*3+1 and i*3+2 (i =
                    // 2 reads 6, 7 and 8). A field that does not parse as a byte leaves 0.
                    byte.TryParse(strArry[i * 3], out _T1[i]);
                    byte.TryParse(strArry[i * 3 + 1], out _T2[i]);
                    byte.TryParse(strArry[i * 3 + 2], out _T3[i]);

                }
                _exists = true;
            }
        }
        public bool Exists
        {
            get { return _exists; }
        }
        public byte[] T1
        {
            get { return _T1; }
        }
        public byte[] T2
        {
            get { return _T2; }
        }
        public byte[] T3
        {
            get { return _T3; }
        }
    }
}
