/*
 * Lists time groups in a report grid and lets the user add, edit and delete them. InitForm sets
 * the report file and form code, loads the list with query "87" and refreshes. Add first checks
 * that MJ_StarPassTime has a row. Add and edit open frmMJStarTimeGroupAdd and refresh only when it
 * returns OK. Delete walks the checked grid rows, gathers one statement per deletable group
 * through GetDelSql, and runs them together. TimeGroup pairs a group id with its name.
 */
namespace Gartavo
{
    using DevComponents.DotNetBar;
    using grproLib;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Both fields can be changed after construction through the id and name properties.
    /// </summary>
    internal class TimeGroup
    {
        private string _id;
        private string _name;

        public TimeGroup(string id, string name)
        {
            this._id = id;
            this._name = name;
        }

        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// For example, id "3" and name "Day" give "[3]Day".
        /// </summary>
        public override string ToString()
        {
            return "[" + this._id + "]" + this._name;
        }
    }

    /// <summary>
    /// Most members override hooks of frmBaseMDIChildReport. The formCode set in InitForm is the
    /// key for every GetResText lookup here.
    /// </summary>
    public class frmMJStarTimeGroup : frmBaseMDIChildReport
    {
        private IContainer components = null;

        public frmMJStarTimeGroup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes the components container only when disposing is true and it was created, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void ExecItemAdd()
        {
            // Declared outside the try so the finally block can close the reader even when
            // GetDataReader or Read throws.
            DataTableReader reader = null;
            try
            {
                reader = SystemInfo.db.GetDataReader("SELECT 1 FROM MJ_StarPassTime");
                // New groups need at least one pass time. Without one, only msg002 is shown.
                if (reader.Read())
                {
                    // An empty id opens the dialog for a new group. Edit passes the current row's
                    // TimeGroupID.
                    if (new frmMJStarTimeGroupAdd("").ShowDialog() == DialogResult.OK)
                    {
                        base.ExecItemRefresh();
                    }
                }
                else
                {
                    base.Pub.MessageBoxShow(base.Pub.GetResText(this.formCode, "msg002", ""));
                }
            }
            catch (Exception exception)
            {
                base.Pub.ShowErrorMsg(exception);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        protected override void ExecItemDelete()
        {
            // Counts the checked rows handled so far and feeds both the status label and the
            // progress bar.
            int processed = 0;
            int checkedCount = base.GetCheckedCount();
            List<string> sql = new List<string>();
            // The cursor is reset to the first row because GetDelSql and GetDelMsg read the
            // current row, so each must run before Next moves on.
            this.Report.DetailGrid.Recordset.First();
            while (!this.Report.DetailGrid.Recordset.Eof())
            {
                // A Checked value of -1 marks a checked row.
                if (this.Report.FieldByName("Checked").AsInteger == -1)
                {
                    this.GetDelSql(0, ref sql);
                    processed++;
                    // For example, with resource text "Delete", group "5" named "Night" and the
                    // 2nd of 4 checked rows, the label reads "Delete[5]Night-2/4".
                    this.lblMsg.Text = this.GetDelMsg(0) + "-" + processed + "/" + checkedCount;
                    // The loop body runs only for checked rows, so checkedCount is at least 1
                    // here. For example, the 3rd of 4 gives 300 / 4 = 75.
                    this.progBar.Value = (processed * 100) / checkedCount;
                    // Lets the label and progress bar repaint while the loop is still running.
                    Application.DoEvents();
                }
                this.Report.DetailGrid.Recordset.Next();
            }
            // If nothing qualified for deletion, return without a message or a refresh.
            if (sql.Count > 0)
            {
                // Statements run in one ExecSQL call after the loop, so no group is removed until
                // every checked row has been examined.
                SystemInfo.db.ExecSQL(sql, true);
            }
            else
            {
                return;
            }
            // Fewer statements than checked rows means some groups were skipped by GetDelSql, so
            // the user is told that not all were deleted.
            if (sql.Count != checkedCount)
            {
                base.Pub.MessageBoxShow(base.Pub.GetResText(this.formCode, "msg001", ""));
            }
            // Reloads the grid so deleted groups disappear and the Checked marks are cleared by
            // the new data.
            base.ExecItemRefresh();
        }

        /// <summary>
        /// Uses the TimeGroupID of the grid's current row, not the checked rows.
        /// </summary>
        protected override void ExecItemEdit()
        {
            if (new frmMJStarTimeGroupAdd(this.Report.FieldByName("TimeGroupID").AsString).ShowDialog() == DialogResult.OK)
            {
                base.ExecItemRefresh();
            }
        }

        protected override string GetDelMsg(int rowIndex)
        {
            // Ignores rowIndex and reads the current row. For example, resource text "Delete", id
            // "5" and name "Night" give "Delete[5]Night".
            return base.Pub.GetResText(this.formCode, "Delete", "") + "[" + this.Report.FieldByName("TimeGroupID").AsString + "]" + this.Report.FieldByName("TimeGroupName").AsString;
        }

        /// <summary>
        /// Works on the recordset's current row, not on rowIndex. A statement is added only when
        /// query "92" returns no rows. On an error the row is skipped, so it counts as not deleted.
        /// </summary>
        protected override void GetDelSql(int rowIndex, ref List<string> sql)
        {
            DataTableReader reader = null;
            // Read before the try so queries "92" and "93" both use the same id.
            string timeGroupID = this.Report.FieldByName("TimeGroupID").AsString;
            try
            {
                reader = SystemInfo.db.GetDataReader(base.Pub.GetSQL(DBCode.Time, new string[] { "92", timeGroupID }));
                if (!reader.Read())
                {
                    sql.Add(base.Pub.GetSQL(DBCode.Time, new string[] { "93", timeGroupID }));
                }
            }
            catch (Exception exception)
            {
                base.Pub.ShowErrorMsg(exception);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// ReportFile and formCode must be set before base.InitForm, and the import tool item is
        /// turned off.
        /// </summary>
        protected override void InitForm()
        {
            this.ReportFile = "MJStarTimeGroup";
            base.formCode = "MJStarTimeGroup";
            base.SetToolItemState("ItemImport", false);
            base.InitForm();
            // Set after base.InitForm and before the refresh, so the list loads with query "87".
            this.QuerySQL = base.Pub.GetSQL(DBCode.Time, new string[] { "87" });
            this.ExecItemRefresh();
        }

        /// <summary>
        /// Layout code for the form. Each BeginInit or SuspendLayout at the start is matched by an
        /// EndInit or ResumeLayout at the end, so the controls apply their settings together.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMJStarTimeGroup));
            this.dispView.BeginInit();
            this.pnlDisp.SuspendLayout();
            this.bindingSource.BeginInit();
            this.Statusbar.BeginInit();
            this.panelEx1.SuspendLayout();
            base.SuspendLayout();
            this.dispView.OcxState = (AxHost.State) resources.GetObject("dispView.OcxState");
            this.dispView.Size = new Size(800, 357);
            this.pnlDisp.Location = new Point(0, 63);
            this.pnlDisp.Size = new Size(800, 357);
            this.Statusbar.Location = new Point(0, 420);
            this.Statusbar.Size = new Size(800, 30);
            this.progBar.BackStyle.CornerType = eCornerType.Square;
            this.progBar.BackStyle.MarginLeft = 5;
            this.progBar.BackStyle.MarginRight = 5;
            this.progBar.BackStyle.PaddingLeft = 5;
            this.progBar.BackStyle.PaddingRight = 5;
            this.lblMsg.Text = "0:0:0.2";
            this.panelEx1.Location = new Point(0, 32);
            this.panelEx1.Size = new Size(800, 31);
            this.panelEx1.Style.Alignment = StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = Color.FromArgb(1, 115, 199);
            this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.BarDockedBorder;
            this.panelEx1.Style.BorderSide = eBorderSide.None;
            this.panelEx1.Style.BorderWidth = 0;
            this.panelEx1.Style.Font = new Font("宋体", 13f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.panelEx1.Style.ForeColor.Color = Color.White;
            this.panelEx1.Style.GradientAngle = 90;
            this.btnClosess.BackgroundStyle.CornerType = eCornerType.Square;
            this.btnClosess.Location = new Point(927, 3);
            base.ilTreeState.ImageStream = (ImageListStreamer) resources.GetObject("ilTreeState.ImageStream");
            base.ilTreeState.Images.SetKeyName(0, "T1.bmp");
            base.ilTreeState.Images.SetKeyName(1, "T2.bmp");
            base.ilTreeState.Images.SetKeyName(2, "T3.bmp");
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(800, 450);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.Name = "frmMJStarTimeGroup";
            this.Text = "MJStarTimeGroup";
            base.Controls.SetChildIndex(this.panelEx1, 0);
            base.Controls.SetChildIndex(this.Statusbar, 0);
            base.Controls.SetChildIndex(this.pnlDisp, 0);
            this.dispView.EndInit();
            this.pnlDisp.ResumeLayout(false);
            this.bindingSource.EndInit();
            this.Statusbar.EndInit();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
