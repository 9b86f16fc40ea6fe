/*
 * Describes a terminal's pass-time table and bell schedule as sequential structs whose arrays
 * marshal at fixed lengths; because a new struct's arrays are null, Init must fill them before any
 * field is set, and it must be called on the variable itself, since on a copy the allocation is
 * lost.
 */
using System.Runtime.InteropServices;

namespace Gartavo
{
    /// <summary>
    /// One pass-time entry: seven time slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PassCtrlTime
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public TimeSlot[] mPassTime;
    }

    /// <summary>
    /// All 50 pass-time entries a terminal holds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PassCtrlTimeAll
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public PassCtrlTime[] mPassCtrlTime;

        public void Init()
        {
            // The lengths match SizeConst because marshalling an embedded array of another length
            // throws.
            mPassCtrlTime = new PassCtrlTime[50];
            for (int i = 0; i < mPassCtrlTime.Length; i++)
            {
                // The assignment goes through the array element itself, so the stored entry
                // changes; a foreach copy would leave every stored entry null.
                mPassCtrlTime[i].mPassTime = new TimeSlot[7];
            }
        }
    }

    /// <summary>
    /// 24 bells: valid flag, hour and minute of each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BellInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] mValid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] mHour;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] mMinute;

        public void Init()
        {
            mValid = new byte[24];
            mHour = new byte[24];
            mMinute = new byte[24];
        }
    }
}
