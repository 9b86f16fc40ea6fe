/*
 * Builds a report-viewing MDI child window in code: a toolbar, a title bar with a close button, a
 * report viewer that fills the middle, and a status bar with a message and a progress bar. On
 * Load, InitForm loads the .grf template named by ReportFile from the Report folder and localizes
 * the title and toolbar through Pub.GetResText under formCode. Refresh runs QuerySQL, keeps the
 * result in a private table and hands it to the report. Edit checks the report's recordset and
 * Delete checks that table before calling virtual hooks that subclasses override. ReportFile and
 * formCode must be set before the form loads, and QuerySQL before the first refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using grproLib;

namespace Gartavo
{
    /// <summary>
    /// 报表窗体基类（MDI 子窗体）：工具栏、标题栏、报表查看器和状态栏。
    /// QuerySQL 的结果交给报表（模板 Report/ReportFile.grf）显示。
    /// </summary>
    public class frmBaseMDIChildReport : Form
    {
        protected ToolStrip toolBar;
        protected ToolStripButton ItemAdd;
        protected ToolStripButton ItemEdit;
        protected ToolStripButton ItemDelete;
        protected ToolStripButton ItemRefresh;
        protected ToolStripButton ItemImport;
        protected PanelEx panelEx1;
        protected ButtonX btnClosess;
        protected Panel pnlDisp;
        protected GRDisplayViewer dispView;
        protected InitBindingSource bindingSource;
        protected Bar Statusbar;
        protected ProgressBarItem progBar;
        protected LabelItem lblMsg;
        protected ImageList ilTreeState;
        /// <summary>
        /// One report object is created with the form and assigned to the viewer in the
        /// constructor, so loading a template or data into it changes what dispView shows.
        /// </summary>
        protected GridppReport Report = new GridppReport();
        protected string ReportFile = "";
        protected string QuerySQL = "";
        protected string formCode = "";
        protected Base Pub = new Base();
        private Label lbTitle;
        /// <summary>
        /// Holds the last query result and starts empty, so GetCheckedCount returns 0 before the
        /// first refresh; each refresh replaces it with a new table rather than merging rows.
        /// </summary>
        private DataTable table = new DataTable();
        /// <summary>
        /// Owns the binding source and image list created with it, and is disposed in Dispose.
        /// </summary>
        private IContainer baseComponents = new Container();

        public frmBaseMDIChildReport()
        {
            this.toolBar = new ToolStrip();
            this.ItemAdd = new ToolStripButton();
            this.ItemEdit = new ToolStripButton();
            this.ItemDelete = new ToolStripButton();
            this.ItemRefresh = new ToolStripButton();
            this.ItemImport = new ToolStripButton();
            this.panelEx1 = new PanelEx();
            this.lbTitle = new Label();
            this.btnClosess = new ButtonX();
            this.pnlDisp = new Panel();
            this.dispView = new GRDisplayViewer();
            this.bindingSource = new InitBindingSource(this.baseComponents);
            this.Statusbar = new Bar();
            this.progBar = new ProgressBarItem();
            this.lblMsg = new LabelItem();
            this.ilTreeState = new ImageList(this.baseComponents);

            // 工具栏：按钮名即语言文件中的键
            this.ItemAdd.Name = "ItemAdd";
            this.ItemEdit.Name = "ItemEdit";
            this.ItemDelete.Name = "ItemDelete";
            this.ItemRefresh.Name = "ItemRefresh";
            this.ItemImport.Name = "ItemImport";
            this.toolBar.Items.AddRange(new ToolStripItem[] { this.ItemAdd, this.ItemEdit, this.ItemDelete, this.ItemRefresh, this.ItemImport });
            this.toolBar.Dock = DockStyle.Top;
            this.toolBar.GripStyle = ToolStripGripStyle.Hidden;
            // Add and Refresh call their methods directly, while Edit and Delete go through
            // handlers that first check for a current or checked row.
            this.ItemAdd.Click += delegate { this.ExecItemAdd(); };
            this.ItemEdit.Click += new EventHandler(this.ItemEdit_Click);
            this.ItemDelete.Click += new EventHandler(this.ItemDelete_Click);
            this.ItemRefresh.Click += delegate { this.ExecItemRefresh(); };

            // 标题栏
            this.lbTitle.Dock = DockStyle.Fill;
            this.lbTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.lbTitle.BackColor = Color.Transparent;
            this.btnClosess.Dock = DockStyle.Right;
            this.btnClosess.Size = new Size(30, 28);
            this.btnClosess.Text = "X";
            this.btnClosess.Click += delegate { this.Close(); };
            this.panelEx1.Controls.Add(this.lbTitle);
            this.panelEx1.Controls.Add(this.btnClosess);
            this.panelEx1.Dock = DockStyle.Top;
            this.panelEx1.Height = 31;

            // 报表
            this.dispView.Dock = DockStyle.Fill;
            this.dispView.Report = this.Report;
            this.pnlDisp.Controls.Add(this.dispView);
            this.pnlDisp.Dock = DockStyle.Fill;

            // 状态栏：消息和进度
            this.lblMsg.Spring = true;
            this.lblMsg.TextAlign = ContentAlignment.MiddleLeft;
            this.progBar.Size = new Size(150, 16);
            this.Statusbar.Items.AddRange(new ToolStripItem[] { this.lblMsg, this.progBar });
            this.Statusbar.Dock = DockStyle.Bottom;

            // 停靠顺序：工具栏、标题栏在上，状态栏在下，报表填满其余部分
            this.Controls.Add(this.pnlDisp);
            this.Controls.Add(this.Statusbar);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.toolBar);
            // Deferred to Load because the base constructor runs before a subclass constructor
            // body, which is where ReportFile and formCode can still be set.
            this.Load += delegate { this.InitForm(); };
        }

        /// <summary>
        /// 窗体加载：报表模板，按 formCode 读取标题和工具栏文本
        /// </summary>
        protected virtual void InitForm()
        {
            // For example, ReportFile "Stock" gives <base directory>\Report\Stock.grf.
            this.Report.LoadFromFile(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report"), this.ReportFile + ".grf"));
            // The current Text is passed as the default, and the result goes to both the window
            // caption and the title label.
            this.lbTitle.Text = this.Text = Pub.GetResText(this.formCode, "Title", this.Text);
            foreach (ToolStripItem item in this.toolBar.Items)
            {
                // Lookup is nested per button: first the form's own section, then the Public
                // section as its default, then the button's Name itself, so each button needs a
                // Name.
                item.Text = Pub.GetResText(this.formCode, item.Name, Pub.GetResText("Public", item.Name, item.Name));
            }
            this.lblMsg.Text = "";
        }

        /// <summary>
        /// 显示或隐藏工具栏按钮
        /// </summary>
        protected void SetToolItemState(string name, bool state)
        {
            // The name must match a toolbar item's Name such as "ItemImport"; the collection's
            // string indexer returns null for an unknown name, and setting Visible on it throws.
            this.toolBar.Items[name].Visible = state;
        }

        /// <summary>
        /// 执行 QuerySQL，结果交给报表并显示；状态栏显示查询用时
        /// </summary>
        protected void ExecItemRefresh()
        {
            DataTableReader reader = null;
            // The timer starts before the query, so the status text measures fetching, loading and
            // starting the viewer together.
            DateTime start = DateTime.Now;
            try
            {
                reader = SystemInfo.db.GetDataReader(this.QuerySQL);
                DataTable data = new DataTable();
                data.Load(reader);
                // The field is replaced only after Load succeeds, so a failed query leaves the
                // previous rows in place for GetCheckedCount.
                this.table = data;
                this.Report.LoadData(this.table);
                this.dispView.Start();
                TimeSpan span = DateTime.Now - start;
                this.progBar.Value = 0;
                // Shown as h:m:s.tenths with no zero padding; for example, 1 minute 5.37 seconds
                // gives 0:1:5.3, because 370 ms / 100 is 3 in integer division.
                this.lblMsg.Text = span.Hours + ":" + span.Minutes + ":" + span.Seconds + "." + (span.Milliseconds / 100);
            }
            catch (Exception ex)
            {
                Pub.ShowErrorMsg(ex);
            }
            finally
            {
                // Runs on success and on failure alike, so the reader is closed even when LoadData
                // or the viewer throws.
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Hooks for subclasses; the base bodies are empty, so Add, Edit and Delete do nothing
        /// until they are overridden.
        /// </summary>
        protected virtual void ExecItemAdd()
        {
        }

        protected virtual void ExecItemEdit()
        {
        }

        protected virtual void ExecItemDelete()
        {
        }

        /// <summary>
        /// 选中（Checked 为 -1）的行数
        /// </summary>
        protected int GetCheckedCount()
        {
            // Needs a Checked column holding -1 for ticked rows, and any other value counts as
            // unticked; Convert.ToInt32 throws on DBNull, and the row indexer throws if the column
            // is missing.
            int count = 0;
            foreach (DataRow row in this.table.Rows)
            {
                if (Convert.ToInt32(row["Checked"]) == -1)
                {
                    count++;
                }
            }
            return count;
        }

        protected virtual string GetDelMsg(int rowIndex)
        {
            return "";
        }

        /// <summary>
        /// sql is passed by ref, so an override may add to the caller's list or replace it.
        /// </summary>
        protected virtual void GetDelSql(int rowIndex, ref List<string> sql)
        {
        }

        //[修改]：报表有当前行时
        private void ItemEdit_Click(object sender, EventArgs e)
        {
            // Eof on the detail recordset means there is no current record, for example after an
            // empty result, and Edit then does nothing.
            if (!this.Report.DetailGrid.Recordset.Eof())
            {
                this.ExecItemEdit();
            }
        }

        //[删除]：有选中的行，并确认后
        private void ItemDelete_Click(object sender, EventArgs e)
        {
            // Because of short-circuit evaluation, the confirmation box appears only when at least
            // one row is checked, and the delete hook runs only on Yes.
            if (this.GetCheckedCount() > 0
                && MessageBox.Show(Pub.GetResText(this.formCode, "DelConfirm", ""), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.ExecItemDelete();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the binding source and image list registered with baseComponents;
                // base.Dispose disposes the controls through the Controls collection.
                this.baseComponents.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BindingSource 的 BeginInit/EndInit 是显式接口实现，窗体设计代码直接调用它们
        /// </summary>
        public class InitBindingSource : BindingSource
        {
            public InitBindingSource(IContainer container) : base(container)
            {
            }

            /// <summary>
            /// Each method forwards through the interface, so the calls must be paired, BeginInit
            /// first and then EndInit, as for any ISupportInitialize.
            /// </summary>
            public void BeginInit()
            {
                ((ISupportInitialize)this).BeginInit();
            }

            public void EndInit()
            {
                ((ISupportInitialize)this).EndInit();
            }
        }
    }
}
