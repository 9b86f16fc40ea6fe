/*
 * Drives the face-device path of the main window against an in-process FaceDevice listening on
 * 127.0.0.15. WithDevice initialises the video SDK, writes one DI_MacInfo row that points at the
 * device's port with the given password, starts the device and opens frmMain, then tears
 * everything down afterwards. Tests click items of the mnuFace menu and read the shared static
 * DeviceObject.videoDeviceInfo through Info to see the login and subscription handles. Captured
 * pictures are files dropped into the device folder, checked by byte comparison in the pictures
 * folder. The last tests feed hand-built capture buffers straight to FaceMonitorCallBack and check
 * native struct offsets.
 */
extern alias devices;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using devices::Devices;
using Xunit;

namespace Gartavo.Tests
{
    public class FaceDeviceTests
    {
        private const string Ip = "127.0.0.15";
        /// <summary>
        /// The device is built with these user IDs, and UsersMenuShowsTheDeviceUsers expects them
        /// back in the same order.
        /// </summary>
        private static readonly string[] Users = { "1001", "1002" };
        /// <summary>
        /// Each test instance gets its own temporary root holding the device folder and the
        /// pictures folder, and the whole root is deleted at the end of a test.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "facetest" + Guid.NewGuid().ToString("N"));
        private string Folder { get { return Path.Combine(root, "device"); } }
        private string Pictures { get { return Path.Combine(root, "pictures"); } }
        /// <summary>
        /// Static SDK state shared by every test; WithDevice zeroes m_lLogin in its finally block
        /// so the next test starts logged out.
        /// </summary>
        private static VideoDeviceInfo Info { get { return DeviceObject.videoDeviceInfo; } }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused TCP port on the device address; the
        /// listener is stopped at once so the device can bind that same port.
        /// </summary>
        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Parse(Ip), 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private int port;
        private FaceDevice device;

        private void StartDevice()
        {
            // A new device object is built each time, so after a Stop the drop test can bring one
            // back on the same port with the same users.
            device = new FaceDevice(Ip, port, "admin", "secret", Folder, Users);
            device.Start();
        }

        // Program.Main's SDK set-up, the face device registered in DI_MacInfo, a clean state; then the body.
        private void WithDevice(string password, Action<frmMain> body)
        {
            port = FreePort();
            UI.Run(() =>
            {
                // Registers the disconnect, sub-disconnect and message callbacks before any login.
                DeviceObject.objVideo.Video_Init(DeviceObject.VideoFun.DisConnectCallBackFun, DeviceObject.VideoFun.SubDisConnectCallBack, DeviceObject.VideoFun.MessCallback);
                DeviceObject.VideoFun.jpgPath = Pictures;
                SystemInfo.db.ExecSQL("DELETE FROM DI_MacInfo");
                // The IP, port and password follow the statement, each after a NUL character, in
                // the order of @p1, @p2 and @p3; @p2 is cast to int in the SQL.
                SystemInfo.db.ExecSQL("INSERT INTO DI_MacInfo (MacSN, MacIP, MacPort, MacSeriesTypeId, MacSeriesTypeName, MacConnPWD) VALUES ('F1', @p1, @p2::int, 3, 'admin', @p3)\0" + Ip + "\0" + port + "\0" + password);
                // The device is listening before frmMain is built, and the body runs while the
                // form is open; the form is disposed before the cleanup below runs.
                StartDevice();
                try
                {
                    using (frmMain main = new frmMain())
                    {
                        body(main);
                    }
                }
                finally
                {
                    // Cleanup order: log out while the device is still up, clear the shared login
                    // handle, stop the operation list and the receive monitor, and only then stop
                    // the device and delete the temporary files.
                    DeviceObject.objVideo.Video_Logout(Info.m_lLogin);
                    Info.m_lLogin = 0;
                    DeviceObject.VideoFun.StopOperationList();
                    DeviceObject.VideoFun.StopReceiveMonitor();
                    device.Stop();
                    Directory.Delete(root, true);
                }
            });
        }

        /// <summary>
        /// Finds the item by name under the mnuFace top-level menu and fires its Click handler as a
        /// user click would.
        /// </summary>
        private static void Click(frmMain main, string item)
        {
            ((ToolStripMenuItem)main.MainMenuStrip.Items["mnuFace"]).DropDownItems[item].PerformClick();
        }

        /// <summary>
        /// True once the copy exists with the same bytes as the source. An IOException counts as
        /// not yet saved, so UI.WaitFor simply tries again on its next poll.
        /// </summary>
        private static bool Saved(string source, string copy)
        {
            try
            {
                return File.Exists(copy) && File.ReadAllBytes(source).SequenceEqual(File.ReadAllBytes(copy));
            }
            catch (IOException)
            {
                return false;
            }
        }

        private string PutPicture(string name, int seed)
        {
            string file = Path.Combine(Folder, name);
            // A ten-byte file between the JPEG start marker FF D8 and end marker FF D9; the seed
            // byte makes each picture's bytes differ, so one file cannot pass as another's copy.
            File.WriteAllBytes(file, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, (byte)seed, 1, 2, 3, 0xFF, 0xD9 });
            return file;
        }

        [Fact]
        public void ConnectSavesEachCapturedPictureUnderItsName()
        {
            WithDevice("secret", main =>
            {
                Click(main, "mnuFaceConnect");
                Assert.NotEqual(0u, Info.m_lLogin);
                // One .jpg and one .jpeg name are dropped to show both are picked up and kept
                // under their own names.
                string a = PutPicture("a.jpg", 1), b = PutPicture("b.jpeg", 2);
                Assert.True(UI.WaitFor(() => Saved(a, Path.Combine(Pictures, "a.jpg")) && Saved(b, Path.Combine(Pictures, "b.jpeg"))), "captures not saved");
            });
        }

        [Fact]
        public void UsersMenuShowsTheDeviceUsers()
        {
            WithDevice("secret", main =>
            {
                Click(main, "mnuFaceConnect");
                // Set up after connecting and before the users click, so the box it reads is the
                // one that shows the users.
                var msg = UI.CloseMessageBox();
                Click(main, "mnuFaceUsers");
                Assert.True(UI.WaitFor(() => msg.Value != null));
                Assert.Equal(Users, Info.iUserList);
                Assert.Equal(2, Info.iUserCount);
                // The message lists one user ID per line, joined with CRLF: 1001, then 1002.
                Assert.Equal(string.Join("\r\n", Users), msg.Value);
            });
        }

        [Fact]
        public void DeviceDropLogsOutAndConnectWorksAfterRestart()
        {
            WithDevice("secret", main =>
            {
                Click(main, "mnuFaceConnect");
                // Both the picture and list-management subscriptions must be open before the drop,
                // so their going to 0 below is caused by the drop.
                Assert.NotEqual(0u, Info.m_lPicHandle);
                Assert.NotEqual(0u, Info.m_lWBHandle);
                // Stopping the in-process device is the drop; the SDK's disconnect handling must
                // then clear all three handles.
                device.Stop();
                Assert.True(UI.WaitFor(() => Info.m_lLogin == 0 && Info.m_lPicHandle == 0 && Info.m_lWBHandle == 0), "not logged out");
                UI.Pump(500);   // let the callback's failed re-login finish before the device is back
                StartDevice();
                Click(main, "mnuFaceConnect");
                Assert.NotEqual(0u, Info.m_lLogin);
                Assert.NotEqual(0u, Info.m_lPicHandle);
                Assert.NotEqual(0u, Info.m_lWBHandle);
            });
        }

        // DisConnectCallBackFun logs in again with VDI_MacInfo's row and restores both subscriptions.
        [Fact]
        public void DisconnectWithDeviceUpLogsInAgainAndRestoresBoth()
        {
            WithDevice("secret", main =>
            {
                Click(main, "mnuFaceConnect");
                uint old = Info.m_lLogin;
                // Calls the disconnect callback as the SDK would, with the current login handle
                // and the device's address, while the device is still up.
                DeviceObject.VideoFun.DisConnectCallBackFun(old, Ip, port, IntPtr.Zero);
                Assert.NotEqual(0u, Info.m_lLogin);
                // A fresh login handle is expected, not the old one kept.
                Assert.NotEqual(old, Info.m_lLogin);
                string a = PutPicture("after.jpg", 3);
                Assert.True(UI.WaitFor(() => Saved(a, Path.Combine(Pictures, "after.jpg"))), "monitor not restored");
                // -1 is a count the list callback would not report, so reaching 2 proves a new
                // answer arrived over the restored subscription.
                Info.iUserCount = -1;
                // Sends a request with operation mode 1, as built by Search.
                Assert.True(DeviceObject.VideoFun.Process(Search()));
                Assert.True(UI.WaitFor(() => Info.iUserCount == 2), "list management not restored");
            });
        }

        [Fact]
        public void WrongPasswordLeavesLoginAtZero()
        {
            WithDevice("wrong", main =>
            {
                // Set up before connecting, since the failed login is reported in a message box.
                var msg = UI.CloseMessageBox();
                Click(main, "mnuFaceConnect");
                Assert.True(UI.WaitFor(() => msg.Value != null));
                Assert.Equal(0u, Info.m_lLogin);
                Assert.Equal(0u, Info.m_lPicHandle);
                Assert.Contains("failed", msg.Value);
            });
        }

        private static VIDEO_SDK_SMART_WB_CONFIG_EX Search()
        {
            // Starts from all-zero bytes so only the operation mode is set.
            VIDEO_SDK_SMART_WB_CONFIG_EX config = Zero<VIDEO_SDK_SMART_WB_CONFIG_EX>();
            config.iOpMode = 1;
            return config;
        }

        private static T Zero<T>()
        {
            // Marshals a zero-filled buffer of T's native size into T, giving a value whose every
            // byte is zero.
            return StructUtils.ConverBytesToStructure<T>(new byte[Marshal.SizeOf(typeof(T))]);
        }

        /// <summary>
        /// Linux libc calls, used to build a buffer that ends right at an inaccessible page.
        /// </summary>
        [DllImport("libc")] private static extern IntPtr mmap(IntPtr addr, UIntPtr len, int prot, int flags, int fd, IntPtr off);
        [DllImport("libc")] private static extern int mprotect(IntPtr addr, UIntPtr len, int prot);
        [DllImport("libc")] private static extern int munmap(IntPtr addr, UIntPtr len);

        // A capture buffer shorter than the header, and one whose face picture runs past the buffer:
        // nothing is saved, nothing thrown. The buffer ends at an unreadable page, so a read past it is
        // caught too.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ShortCaptureSavesNothing(bool shorterThanHeader)
        {
            UI.Run(() =>
            {
                DeviceObject.VideoFun.jpgPath = Directory.CreateDirectory(Pictures).FullName;
                SDK_FACE_ATTR attr = Zero<SDK_FACE_ATTR>();
                attr.stFacePicname = "a.jpg";
                SDK_PICTURE_HEAD head = Zero<SDK_PICTURE_HEAD>();
                // The header declares a full attribute block followed by a 4096-byte face picture,
                // but only 16 picture bytes follow the attribute.
                head.nAttrInfoLen = (uint)Marshal.SizeOf(typeof(SDK_FACE_ATTR));
                head.nFacePicLen = 4096;
                byte[] data = StructUtils.StructToBytes(head).Concat(StructUtils.StructToBytes(attr)).Concat(new byte[16]).ToArray();
                // With shorterThanHeader the callback gets one byte less than the header;
                // otherwise it gets the whole buffer, which the declared picture length overruns.
                int length = shorterThanHeader ? Marshal.SizeOf(typeof(SDK_PICTURE_HEAD)) - 1 : data.Length;
                // The data length rounded down to whole pages, plus two pages: the last becomes
                // the guard and the space before it is always larger than the data. For 1,000
                // bytes: 0 + 8192, guard at 4096, 4096 bytes before it.
                UIntPtr size = (UIntPtr)(ulong)(data.Length / 4096 * 4096 + 8192);
                IntPtr map = mmap(IntPtr.Zero, size, 3, 0x22, -1, IntPtr.Zero);   // read/write, private anonymous
                IntPtr guard = map + (int)size - 4096;
                // Protection 0 makes the guard page neither readable nor writable; the test stops
                // here if that fails.
                Assert.Equal(0, mprotect(guard, (UIntPtr)4096u, 0));
                try
                {
                    // The buffer is placed so its last byte sits just before the guard page.
                    Marshal.Copy(data, 0, guard - length, length);
                    DeviceObject.VideoFun.FaceMonitorCallBack(1, guard - length, length, IntPtr.Zero);
                    // Nothing may appear anywhere under the root, not only under the pictures
                    // folder.
                    Assert.Empty(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
                }
                finally
                {
                    munmap(map, size);
                    Directory.Delete(root, true);
                }
            });
        }

        // The device configuration loads and marshals at the native offsets: time sync at 200, time zone at 204.
        [Fact]
        public void ConfigKeepsTimeSyncAndTimeZoneApart()
        {
            SDK_CONFIG_NORMAL config = new SDK_CONFIG_NORMAL();
            config.iTimeZone = 8;
            byte[] bytes = StructUtils.StructToBytes(config);
            Assert.Equal(8, BitConverter.ToInt32(bytes, 204));
            SDK_CONFIG_NORMAL back = StructUtils.ConverBytesToStructure<SDK_CONFIG_NORMAL>(bytes);
            // Only iTimeZone was set, so bEnable coming back false shows the 8 did not land in the
            // time-sync field.
            Assert.False(back.bEnable);
            Assert.Equal(8, back.iTimeZone);
        }
    }
}
