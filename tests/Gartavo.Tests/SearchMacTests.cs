/*
 * Runs the terminal search form against TerminalNetwork, a set of in-process terminals on loopback
 * addresses, and checks the rows it lists, the gateway change it broadcasts and the terminals it
 * stores in DI_MacInfo. Searched starts the terminals, shows the form, clicks Search and waits for
 * one row per terminal before the test body runs, then closes the form and stops the network. The
 * last tests drive UdpClients directly with hand-built frames from Frame. They check that bad
 * datagrams are reported and dropped, and that receiving carries on without a callback and after a
 * Stop and Start.
 */
extern alias devices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using devices::Devices;
using Xunit;

namespace Gartavo.Tests
{
    public class SearchMacTests
    {
        /// <summary>
        /// Serial numbers of the two answering terminals and of one built with false, which is
        /// listed but not expected in the store.
        /// </summary>
        private const string Sn2 = "FK0002", Sn3 = "STAR0003", SnClosed = "FK0004";

        /// <summary>
        /// Starts the terminals, shows a search form, clicks [Search] until every terminal is listed,
        /// runs the body, then closes the form (if the body did not) and stops the terminals.
        /// </summary>
        private static void Searched(Terminal[] terminals, Action<frmSearchMac, DataGridView> body)
        {
            TerminalNetwork network = new TerminalNetwork("127.0.0.1", terminals.ToList());
            network.Start();
            try
            {
                using (frmSearchMac form = new frmSearchMac())
                {
                    form.Show();
                    try
                    {
                        DataGridView grid = UI.Find<DataGridView>(form, "dataGrid");
                        // Waits for exactly one row per terminal before the body runs.
                        Search(form, grid, terminals.Length);
                        body(form, grid);
                    }
                    finally
                    {
                        // The add buttons may close the form themselves, so it is closed here only
                        // if it is still open.
                        if (!form.IsDisposed) form.Close();
                    }
                }
            }
            finally
            {
                network.Stop();
            }
        }

        private static void Search(frmSearchMac form, DataGridView grid, int expected)
        {
            UI.Find<Button>(form, "btnSearch").PerformClick();
            // Polls for up to 5000 ms; the failure message gives the row count seen.
            Assert.True(UI.WaitFor(() => grid.RowCount == expected, 5000), "rows listed: " + grid.RowCount);
        }

        private static DataGridViewRow Row(DataGridView grid, string sn)
        {
            // Column 1 holds the serial number; Single fails if a terminal is missing or listed
            // twice.
            return grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == sn);
        }

        private static Terminal[] TwoGenerations()
        {
            // One terminal built with 2 and one built with 3, both with true, at .12 and .13.
            return new[] { new Terminal(2, "127.0.0.12", Sn2, true), new Terminal(3, "127.0.0.13", Sn3, true) };
        }

        private static List<string> Stored()
        {
            List<string> rows = new List<string>();
            // Each row becomes SN|type|IP, sorted by type and then serial number, so the
            // comparison does not depend on insert order.
            DataTableReader reader = SystemInfo.db.GetDataReader("SELECT MacSN, MacSeriesTypeId, MacIP FROM DI_MacInfo ORDER BY MacSeriesTypeId, MacSN");
            while (reader.Read())
                rows.Add(reader["MacSN"] + "|" + reader["MacSeriesTypeId"] + "|" + reader["MacIP"]);
            reader.Close();
            return rows;
        }

        [Fact]
        public void SearchListsEveryTerminalOnce()
        {
            UI.Run(() => Searched(TwoGenerations(), (form, grid) =>
            {
                Assert.Equal("2", UI.Find<Control>(form, "lblCount").Text);
                DataGridViewRow row = Row(grid, Sn3);
                Assert.Equal("127.0.0.13", row.Cells[2].Value);
                Assert.Equal("127.0.0.254", row.Cells[3].Value);
                Assert.Equal("255.255.255.0", row.Cells[5].Value);
                // For the terminal built with 3, column 9 holds the int 3 and column 12 the uint
                // 3.
                Assert.Equal(3, row.Cells[9].Value);
                Assert.Equal(3u, row.Cells[12].Value);
                Assert.Equal("127.0.0.12", Row(grid, Sn2).Cells[2].Value);
                // the terminals answer again: rows already listed are not added twice
                UI.Field<UdpClients>(form, "udpClients").BroadCast("");
                // Gives the repeated answers time to arrive before the count is checked.
                UI.Pump(800);
                Assert.Equal(2, grid.RowCount);
            }));
        }

        [Fact]
        public void BroadcastChangesGatewayOfThatTerminal()
        {
            UI.Run(() => Searched(TwoGenerations(), (form, grid) =>
            {
                // Only the gateway cell of the terminal built with 3 is edited before
                // broadcasting.
                Row(grid, Sn3).Cells[3].Value = "127.0.0.201";
                StrongBox<string> msg = UI.CloseMessageBox();
                UI.Find<Button>(form, "btnBroadCast").PerformClick();
                Assert.True(UI.WaitFor(() => msg.Value != null, 3000), "no message");
                // The shown message must be the msg001 text from the SearchMac section of the
                // language resources.
                Assert.Equal(SystemInfo.res.GetResText("SearchMac", "msg001", ""), msg.Value);
                // A new search must list the same two terminals, and only the edited one has the
                // new gateway.
                Search(form, grid, 2);
                Assert.Equal("127.0.0.201", Row(grid, Sn3).Cells[3].Value);
                Assert.Equal("127.0.0.254", Row(grid, Sn2).Cells[3].Value);
            }));
        }

        [Fact]
        public void AddAllStoresBothGenerationsOnce()
        {
            UI.Run(() =>
            {
                SystemInfo.db.ExecSQL("DELETE FROM DI_MacInfo");
                // Expected rows: the terminal built with 2 is stored as serial 1 with type 0, and
                // the other under its own serial with type 1.
                string[] expected = { "1|0|127.0.0.12", Sn3 + "|1|127.0.0.13" };
                // Two rounds of Add All over the same terminals must leave the same two rows, so
                // repeated adds do not duplicate.
                for (int round = 0; round < 2; round++)
                {
                    Searched(TwoGenerations(), (form, grid) =>
                    {
                        UI.Find<Button>(form, "btnAddAll").PerformClick();
                        // Add All must close or hide the form and set IsAdd.
                        Assert.True(form.IsDisposed || !form.Visible, "the form stays open");
                        Assert.True(form.IsAdd);
                    });
                    Assert.Equal(expected, Stored());
                }
                SystemInfo.db.ExecSQL("DELETE FROM DI_MacInfo");
            });
        }

        [Fact]
        public void AddSelectedStoresOnlyCheckedTerminalsThatAnswer()
        {
            UI.Run(() =>
            {
                SystemInfo.db.ExecSQL("DELETE FROM DI_MacInfo");
                Terminal[] terminals = TwoGenerations().Concat(new[] { new Terminal(2, "127.0.0.14", SnClosed, false) }).ToArray();
                Searched(terminals, (form, grid) =>
                {
                    // The terminal built with false and the one built with 3 are both checked;
                    // only the latter is expected in the store.
                    Row(grid, SnClosed).Cells[0].Value = true;
                    Row(grid, Sn3).Cells[0].Value = true;
                    UI.Find<Button>(form, "btnAddSelected").PerformClick();
                });
                Assert.Equal(new[] { Sn3 + "|1|127.0.0.13" }, Stored());
                SystemInfo.db.ExecSQL("DELETE FROM DI_MacInfo");
            });
        }

        /// <summary>
        /// A rejected datagram pushes its text and no Recv, and the next good frame is still received.
        /// </summary>
        [Theory]
        [InlineData("length")]
        [InlineData("header")]
        [InlineData("checksum")]
        public void ReceiveRejectsBadFrames(string fault)
        {
            // A payload of DataSize bytes whose start is read back as the serial number GOOD.
            byte[] payload = new byte[Terminal.DataSize];
            Encoding.ASCII.GetBytes("GOOD").CopyTo(payload, 0);
            byte[] good = Frame(payload, 0);
            byte[] bad;
            string expected = "接收数据错误";
            switch (fault)
            {
                // The header's length is one more than the payload carried.
                case "length": bad = Frame(payload, 1); break;
                // Three bytes, shorter than the four-byte header.
                case "header": bad = new byte[] { 1, 2, 3 }; break;
                default:
                    bad = (byte[])good.Clone();
                    // Raises the low byte of the sum by one: G, O, O and D sum to 297 and the rest
                    // is zero, so the frame claims 298 and the message carries 298, then 297.
                    bad[0]++;
                    expected = "checkSum 错误:" + BitConverter.ToUInt16(bad, 0) + " sum:" + BitConverter.ToUInt16(good, 0);
                    break;
            }

            List<KeyValuePair<UdpClients.PushSocketsType, object>> pushed = new List<KeyValuePair<UdpClients.PushSocketsType, object>>();
            UdpClients udp = new UdpClients();
            // The callback runs on the receiving thread, so the list is locked on both sides.
            udp.pushSockets = (obj, type) => { lock (pushed) pushed.Add(new KeyValuePair<UdpClients.PushSocketsType, object>(type, obj)); };
            int port = FreePort();
            udp.InitSocket(IPAddress.Loopback, port);
            udp.Start();
            try
            {
                using (UdpClient sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    sender.Send(bad, bad.Length, new IPEndPoint(IPAddress.Loopback, port));
                    sender.Send(good, good.Length, new IPEndPoint(IPAddress.Loopback, port));
                    DateTime end = DateTime.Now.AddSeconds(3);
                    // Polls every 20 ms for up to 3 seconds until a Recv has been pushed.
                    Func<bool> received = () => { lock (pushed) return pushed.Any(p => p.Key == UdpClients.PushSocketsType.Recv); };
                    while (DateTime.Now < end && !received())
                        System.Threading.Thread.Sleep(20);
                }
            }
            finally
            {
                udp.Close();
            }
            lock (pushed)
            {
                // The bad frame, sent first, must produce the first push: a message with the
                // expected text.
                Assert.Equal(UdpClients.PushSocketsType.Msg, pushed[0].Key);
                Assert.Equal(expected, pushed[0].Value);
                var recv = pushed.Where(p => p.Key == UdpClients.PushSocketsType.Recv).ToList();
                // Only the good frame is delivered, and just once.
                Assert.Single(recv);
                Assert.Equal("GOOD", Encoding.ASCII.GetString(((CommDefine.BroadCastData)recv[0].Value).sn).TrimEnd('\0'));
            }
        }

        /// <summary>
        /// A good frame that arrives before a callback is set is passed over, and listening goes on;
        /// after Stop the next datagram is dropped without a throw, and Start listens again.
        /// </summary>
        [Fact]
        public void ReceiveGoesOnWithoutCallbackAndStopsCleanly()
        {
            byte[] good = Frame(new byte[Terminal.DataSize], 0);
            int received = 0;
            UdpClients udp = new UdpClients();
            int port = FreePort();
            udp.InitSocket(IPAddress.Loopback, port);
            udp.Start();
            try
            {
                using (UdpClient sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    Action send = () =>
                    {
                        sender.Send(good, good.Length, new IPEndPoint(IPAddress.Loopback, port));
                        System.Threading.Thread.Sleep(500);
                    };
                    // Sent before any callback is set; this frame must be passed over without
                    // stopping the listener.
                    send();
                    udp.pushSockets = (obj, type) => { if (type == UdpClients.PushSocketsType.Recv) received++; };
                    send();
                    Assert.Equal(1, received);
                    // Sent from another task while Stop runs, so this datagram arrives around or
                    // after the stop; it must be neither counted nor thrown on.
                    System.Threading.Tasks.Task late = System.Threading.Tasks.Task.Run(send);
                    udp.Stop();
                    late.Wait();
                    Assert.Equal(1, received);
                    // Start after Stop must listen again on the same port.
                    udp.Start();
                    send();
                    Assert.Equal(2, received);
                }
            }
            finally
            {
                udp.Close();
            }
        }

        /// <summary>[u16 byte sum of the payload][u16 payload length + lengthError][payload]</summary>
        private static byte[] Frame(byte[] payload, int lengthError)
        {
            byte[] frame = new byte[4 + payload.Length];
            ushort sum = 0;
            foreach (byte b in payload)
                sum += b;
            // The sum is a 16-bit value that wraps on overflow; BitConverter writes it in the
            // machine's byte order.
            BitConverter.GetBytes(sum).CopyTo(frame, 0);
            // lengthError skews the declared payload length; 0 gives a valid frame.
            BitConverter.GetBytes((ushort)(payload.Length + lengthError)).CopyTo(frame, 2);
            payload.CopyTo(frame, 4);
            return frame;
        }

        private static int FreePort()
        {
            // Binds port 0 to get a free UDP port, then releases it so UdpClients can bind it.
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }
    }
}
