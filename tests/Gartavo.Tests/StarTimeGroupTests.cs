/*
 * These tests drive the star time group window, opened from the main window's Devices menu, on the
 * shared UI thread that UI.Run provides. Clean first reseeds the pass time, time group and user
 * time group tables. Private controls are reached by reflection through UI.Field. Modal dialogs
 * and message boxes are answered by Windows Forms timers (Dialog and Boxes), which must be armed
 * before the click that opens them because that click blocks until they close. Each test checks
 * both the grid and the database rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Gartavo.Tests
{
    public class StarTimeGroupTests
    {
        /// <summary>
        /// This is a const because DeleteBranches uses it inside InlineData attribute arguments,
        /// which must be compile-time constants.
        /// </summary>
        private const string DelConfirm = "Delete the checked time groups?";

        // Answers each message box (button "answer", else Close), keeping its text.
        private sealed class Boxes : IDisposable
        {
            public readonly List<string> Texts = new List<string>();
            /// <summary>
            /// HashSet.Add returns false for a form it already holds, so a box still visible while
            /// it closes is not answered twice.
            /// </summary>
            private readonly HashSet<Form> seen = new HashSet<Form>();
            /// <summary>
            /// This is the Windows Forms timer, so Tick runs on the UI thread and keeps firing
            /// inside the modal loop of a message box.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 50 };

            public Boxes(string answer = "Yes")
            {
                timer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible && seen.Add(f));
                    if (box == null) return;
                    Texts.Add(UI.Field<string>(box, "msgbox_text"));
                    // The b?. guards against null slots in the buttons array; if no button carries
                    // the answer text, the box is closed instead.
                    Button button = UI.Field<Button[]>(box, "buttons").FirstOrDefault(b => b?.Text == answer);
                    if (button != null) button.PerformClick(); else box.Close();
                };
                timer.Start();
            }

            /// <summary>
            /// Once the timer stops, boxes shown after the using block are no longer answered.
            /// </summary>
            public void Dispose() { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Clean(1, 2, 1) leaves pass time 1 named P1, groups 1 and 2 named G1 and G2 with Mon = 1,
        /// and one user row that uses group 1. The three DELETEs run before any INSERT.
        /// </summary>
        private static void Clean(int passTimes, int groups, params int[] inUse)
        {
            List<string> sql = new List<string> { "DELETE FROM MJ_StarUserTimeGroup", "DELETE FROM MJ_StarTimeGroup", "DELETE FROM MJ_StarPassTime" };
            // Each statement is followed by a NUL character and then the number meant for @p1.
            sql.AddRange(Enumerable.Range(1, passTimes).Select(i => "INSERT INTO MJ_StarPassTime VALUES (@p1::int, 'P' || @p1, '')\0" + i));
            sql.AddRange(Enumerable.Range(1, groups).Select(i => "INSERT INTO MJ_StarTimeGroup (TimeGroupID, TimeGroupName, Mon) VALUES (@p1::int, 'G' || @p1, 1)\0" + i));
            sql.AddRange(inUse.Select(i => "INSERT INTO MJ_StarUserTimeGroup VALUES ('1', '7', @p1::int)\0" + i));
            SystemInfo.db.ExecSQL(sql, true);
        }

        /// <summary>
        /// Dialog adds the dialogs it handles to this list, and Open's finally disposes and empties
        /// it after each body.
        /// </summary>
        private static readonly List<Form> dialogs = new List<Form>();

        // Opened from the main window's Devices menu; the dialogs shown are disposed after.
        private static void Open(Action<frmMJStarTimeGroup> body)
        {
            try
            {
                using (var main = new frmMain())
                {
                    main.Show();
                    ((ToolStripMenuItem)main.MainMenuStrip.Items["mnuDevices"]).DropDownItems["mnuMJStarTimeGroup"].PerformClick();
                    using (var form = main.MdiChildren.OfType<frmMJStarTimeGroup>().Single())
                    {
                        body(form);
                    }
                }
            }
            finally
            {
                // This runs even when the body throws, so a failed test leaves no dialogs behind
                // for the next one.
                dialogs.ForEach(d => d.Dispose());
                dialogs.Clear();
            }
        }

        private static void Click(Form form, string item) => UI.Field<ToolStripButton>(form, item).PerformClick();

        private static DataGridView Grid(Form form) => UI.Field<DataGridView>(UI.Field<grproLib.GRDisplayViewer>(form, "dispView"), "grid");

        private static string[] Names(Form form) => Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TimeGroupName"].Value.ToString()).ToArray();

        /// <summary>
        /// Ids("1,2") gives [1, 2], and Ids("") gives an empty array because of RemoveEmptyEntries.
        /// </summary>
        private static int[] Ids(string s) => s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();

        /// <summary>
        /// This sets the cell value directly without any mouse event, unlike ClickBox.
        /// </summary>
        private static void Check(Form form, int row, bool value) => Grid(form)["Checked", row].Value = value;

        // A left click in the middle of a row's check box, given to the grid as the mouse gives it.
        private static void ClickBox(Form form, int row)
        {
            DataGridView grid = Grid(form);
            // The centre of the cell's display rectangle is used as the click point, in the grid's
            // own client coordinates.
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns["Checked"].Index, row, false);
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
            {
                // The handlers are protected, so they are invoked by reflection in the order a
                // real click raises them.
                typeof(DataGridView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });
            }
        }

        /// <summary>
        /// Raw cell values are returned, so the test compares boxed booleans and not strings.
        /// </summary>
        private static object[] Ticks(Form form) => Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Checked"].Value).ToArray();

        private static string Db(string sql)
        {
            var table = new System.Data.DataTable();
            table.Load(SystemInfo.db.GetDataReader(sql));
            // Rows are joined with ";" and fields with ",", and a null field adds nothing, so
            // "2,Guard,2,2,2,2,2,1," ends with an empty Sunday.
            return string.Join(";", table.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        // The next add/edit dialog: action runs on it, then button is clicked.
        private static void Dialog(Action<Form> action, string button = "btnOk")
        {
            // OnShown stops after its first match, so each Dialog call answers one dialog only.
            UI.OnShown("frmMJStarTimeGroupAdd", dlg =>
            {
                dialogs.Add(dlg);
                action(dlg);
                UI.Field<Button>(dlg, button).PerformClick();
            });
        }

        [Fact]
        public void GroupsAreAddedEditedAndDeletedFromTheMainWindow()
        {
            UI.Run(() =>
            {
                Clean(0, 0);
                string loaded = null;
                Open(form =>
                {
                    using (var boxes = new Boxes())
                    {
                        // With no pass time present, Add shows a message and no dialog opens.
                        Click(form, "ItemAdd");
                        Assert.Equal(new[] { "Please add a pass time first." }, boxes.Texts);
                    }
                    SystemInfo.db.ExecSQL("INSERT INTO MJ_StarPassTime (PassTimeID, PassTimeName) VALUES (1, 'Day'), (2, 'Night')");
                    using (var boxes = new Boxes())
                    {
                        Dialog(d => UI.Field<TextBox>(d, "txtName").Text = "Office");
                        Click(form, "ItemAdd");
                        Dialog(d =>
                        {
                            UI.Field<TextBox>(d, "txtName").Text = "Guard";
                            var days = UI.Field<ComboBox[]>(d, "cbDays");
                            // Index 1 is the second pass time, Night (id 2), for Monday to Friday.
                            // Saturday keeps its default of 1, and index -1 leaves Sunday empty in
                            // the row.
                            for (int i = 0; i < 5; i++) days[i].SelectedIndex = 1;
                            days[6].SelectedIndex = -1;
                        });
                        Click(form, "ItemAdd");
                        Assert.Equal(new[] { "Office", "Guard" }, Names(form));
                        Assert.Equal("1,Office,1,1,1,1,1,1,1;2,Guard,2,2,2,2,2,1,", Db("SELECT * FROM MJ_StarTimeGroup ORDER BY TimeGroupID"));

                        // Moving the current cell to row 1 (Guard) makes Edit load that group.
                        Grid(form).CurrentCell = Grid(form)[1, 1];
                        Dialog(d =>
                        {
                            var days = UI.Field<ComboBox[]>(d, "cbDays");
                            var name = UI.Field<TextBox>(d, "txtName");
                            loaded = $"{UI.Field<TextBox>(d, "txtID").Text}|{name.Text}|{days[0].Text}|{days[5].Text}|{days[6].SelectedIndex}";
                            name.Text = "Night guard";
                        });
                        Click(form, "ItemEdit");
                        // The combo text has the "[id]name" form, and the empty Sunday reads back
                        // as -1.
                        Assert.Equal("2|Guard|[2]Night|[1]Day|-1", loaded);
                        Assert.Equal(new[] { "Office", "Night guard" }, Names(form));
                        Assert.Empty(boxes.Texts);
                    }

                    // Group 2 is now in use, so the later delete must keep it.
                    SystemInfo.db.ExecSQL("INSERT INTO MJ_StarUserTimeGroup VALUES ('1', '7', 2)");
                    ClickBox(form, 1);
                    // A second click on the same box clears it again.
                    ClickBox(form, 1);
                    Assert.Equal(new object[] { false, false }, Ticks(form));
                    ClickBox(form, 0);
                    ClickBox(form, 1);
                    Assert.Equal(new object[] { true, true }, Ticks(form));
                    using (var boxes = new Boxes("Yes"))
                    {
                        Click(form, "ItemDelete");
                        // Group 1 is deleted and group 2 is kept, so the kept-groups message
                        // follows the confirmation.
                        Assert.Equal(new[] { DelConfirm, "Some time groups are still in use and were kept." }, boxes.Texts);
                    }
                    Assert.Equal(new[] { "Night guard" }, Names(form));
                    Assert.Equal("2", Db("SELECT TimeGroupID FROM MJ_StarTimeGroup"));
                });
            });
        }

        [Fact]
        public void CheckedCountFollowsTheViewerCheckBoxes()
        {
            UI.Run(() =>
            {
                Clean(1, 3);
                Open(form =>
                {
                    // GetCheckedCount is non-public and declared on the base report form, so it is
                    // looked up on that type.
                    Func<int> count = () => (int)typeof(frmBaseMDIChildReport).GetMethod("GetCheckedCount", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                    Assert.Equal(0, count());
                    for (int i = 0; i < 3; i++) Check(form, i, true);
                    Check(form, 1, false);
                    // Three rows checked and then one cleared leaves 2.
                    Assert.Equal(2, count());
                });
            });
        }

        // Asks only if checked, deletes on Yes; all deletable: no msg001; all in use: nothing.
        [Theory]
        [InlineData("", "", "Yes", new string[0], "1,2")]
        [InlineData("1,2", "", "Yes", new[] { DelConfirm }, "")]
        [InlineData("1", "", "No", new[] { DelConfirm }, "1,2")]
        [InlineData("1,2", "1,2", "Yes", new[] { DelConfirm }, "1,2")]
        public void DeleteBranches(string check, string inUse, string answer, string[] boxTexts, string remaining)
        {
            UI.Run(() =>
            {
                Clean(1, 2, Ids(inUse));
                Open(form =>
                {
                    // Clean creates G1, G2 and so on in id order, so id n sits in row n - 1.
                    foreach (int id in Ids(check)) Check(form, id - 1, true);
                    using (var boxes = new Boxes(answer))
                    {
                        Click(form, "ItemDelete");
                        Assert.Equal(boxTexts, boxes.Texts);
                    }
                    // Db joins rows with ";", so "1,2" becomes "1;2" before the compare.
                    Assert.Equal(remaining.Replace(",", ";"), Db("SELECT TimeGroupID FROM MJ_StarTimeGroup ORDER BY 1"));
                    // The names G1 and G2 become "1,2" once the G is removed.
                    Assert.Equal(remaining, string.Join(",", Names(form)).Replace("G", ""));
                });
            });
        }

        [Fact]
        public void AddDialogRefusesEmptyName()
        {
            UI.Run(() =>
            {
                Clean(1, 0);
                bool stayedOpen = false;
                Open(form =>
                {
                    using (var boxes = new Boxes())
                    {
                        Dialog(d =>
                        {
                            UI.Field<TextBox>(d, "txtName").Text = "   ";
                            // The refusal message blocks inside this click until Boxes closes it.
                            // Only afterwards is the dialog state read, and then Dialog clicks
                            // btnCancel.
                            UI.Field<Button>(d, "btnOk").PerformClick();
                            stayedOpen = d.Visible && d.DialogResult == DialogResult.None;
                        }, "btnCancel");
                        Click(form, "ItemAdd");
                        Assert.Equal(new[] { "Please enter the time group's name." }, boxes.Texts);
                    }
                    Assert.True(stayedOpen);
                });
                // This runs after the window is closed and checks that nothing was saved.
                Assert.Equal("", Db("SELECT TimeGroupID FROM MJ_StarTimeGroup"));
            });
        }
    }
}
