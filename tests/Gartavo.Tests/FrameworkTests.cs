/*
 * Checks pieces of the application framework one at a time: the main window's Loong menu texts,
 * the header check box of the terminal search grid, posting JSON over HTTP, time text formatting,
 * and SQL built from DBCode templates with bound values. Windows Forms and database work runs
 * inside UI.Run, while the HTTP test answers from a one-shot TCP server on a background thread.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Gartavo.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void MainWindowLoongMenuHoldsBothEntriesFromLanguageFile()
        {
            UI.Run(() =>
            {
                using (frmMain main = new frmMain())
                {
                    ToolStripMenuItem loong = (ToolStripMenuItem)main.MainMenuStrip.Items["mnuLoong"];
                    Assert.Equal("Loong", loong.Text);
                    // The texts are the English strings from the language file, and the two
                    // entries must come in this order.
                    Assert.Equal(new[] { "Network setting", "Access-control setting" }, loong.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                }
            });
        }

        [Fact]
        public void HeaderCheckBoxChecksAndClearsEveryRow()
        {
            UI.Run(() =>
            {
                using (frmSearchMac form = new frmSearchMac())
                {
                    form.Show();
                    DataGridView grid = UI.Find<DataGridView>(form, "dataGrid");
                    grid.Rows.Add(2);
                    // OnColumnHeaderMouseClick is protected, so it is reached through reflection
                    // to raise the same event a real header click raises.
                    MethodInfo click = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Column 0 and row -1: a left click on the check-box column's header.
                    DataGridViewCellMouseEventArgs args = new DataGridViewCellMouseEventArgs(0, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    click.Invoke(grid, new object[] { args });
                    // Compared with the boxed bool true, so a cell left null fails.
                    Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.Equal(true, row.Cells[0].Value));
                    click.Invoke(grid, new object[] { args });
                    Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.Equal(false, row.Cells[0].Value));
                }
            });
        }

        [Fact]
        public void HttpPostSendsJsonAndReturnsReply()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string request = null;
            // Reads until the header block has ended and the text ends with the JSON body's
            // closing brace, then answers with a fixed JSON reply and closes the connection.
            Thread server = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[4096];
                    string text = "";
                    while (!text.Contains("\r\n\r\n") || !text.EndsWith("}"))
                    {
                        text += Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    }
                    request = text;
                    // Content-Length 17 is the length of {"result_code":0}, and Connection: close
                    // ends the exchange after this reply.
                    byte[] reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: 17\r\nConnection: close\r\n\r\n{\"result_code\":0}");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            server.Start();
            string result = new HttpApplication().Post("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/dev", "{\"cmd\":\"GetDeviceTime\"}");
            // Joining first ensures request has been set before it is checked.
            server.Join();
            listener.Stop();
            Assert.Equal("{\"result_code\":0}", result);
            Assert.StartsWith("POST /dev", request);
            Assert.EndsWith("{\"cmd\":\"GetDeviceTime\"}", request);
        }

        [Theory]
        [InlineData("8:30", "08:30")]
        [InlineData("abc", "abc")]
        public void ValidatTimeFormatsTimesAndLeavesOtherTextAlone(string text, string expected)
        {
            // 8:30 gets its hour padded to two digits; text that is not a time comes back
            // unchanged.
            Assert.Equal(expected, new Base().ValidatTime(text));
        }

        [Fact]
        public void GetSqlBindsValueHoldingQuote()
        {
            UI.Run(() =>
            {
                Base pub = new Base();
                SystemInfo.db.ExecSQL("DELETE FROM DI_MacInfo");
                // The 18 values fill the insert template; the quote in O'Brien must go in as part
                // of the value.
                SystemInfo.db.ExecSQL(pub.GetSQL(DBCode.DB_000300, new[] { "3", "O'Brien", "0", "", "LAN", "127.0.0.9", "5005", "0", "", "", "0", "1", "x", "", "0", "", "", "0" }));
                // Reading the row back by that serial number shows the quote was both stored and
                // matched as data.
                DataTableReader reader = SystemInfo.db.GetDataReader(pub.GetSQL(DBCode.DB_000300, new[] { "809", "O'Brien" }));
                Assert.True(reader.Read());
                Assert.Equal("O'Brien", reader["MacSN"]);
                SystemInfo.db.ExecSQL("DELETE FROM DI_MacInfo");
            });
        }
    }
}
