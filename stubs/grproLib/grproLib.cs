// Stand-in for the grid report engine (GridppReport) and its viewer control (GRDisplayViewer):
// a plain renderer holding the query's rows, walked by a recordset and shown in a DataGridView.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace grproLib
{
    /// <summary>
    /// 报表：模板（显示的字段及标题）和查询的数据行
    /// </summary>
    public class GridppReport
    {
        private List<string> fields = new List<string>();
        private List<string> captions = new List<string>();
        private DataTable table = new DataTable();
        private DetailGrid detailGrid;

        public GridppReport()
        {
            this.detailGrid = new DetailGrid(this);
        }

        public DetailGrid DetailGrid
        {
            get
            {
                return this.detailGrid;
            }
        }

        /// <summary>
        /// 模板：每行一个 Field=Caption
        /// </summary>
        public void LoadFromFile(string path)
        {
            this.fields.Clear();
            this.captions.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                {
                    this.fields.Add(line.Substring(0, i).Trim());
                    this.captions.Add(line.Substring(i + 1).Trim());
                }
            }
        }

        /// <summary>
        /// 交给报表的数据行，记录集回到第一行
        /// </summary>
        public void LoadData(DataTable table)
        {
            this.table = table;
            this.detailGrid.Recordset.First();
        }

        public Field FieldByName(string name)
        {
            return new Field(this, name);
        }

        internal List<string> Fields
        {
            get
            {
                return this.fields;
            }
        }

        internal List<string> Captions
        {
            get
            {
                return this.captions;
            }
        }

        internal DataTable Table
        {
            get
            {
                return this.table;
            }
        }

        internal object GetValue(string name)
        {
            return this.table.Rows[this.detailGrid.Recordset.Position][name];
        }
    }

    public class DetailGrid
    {
        private Recordset recordset;

        internal DetailGrid(GridppReport report)
        {
            this.recordset = new Recordset(report);
        }

        public Recordset Recordset
        {
            get
            {
                return this.recordset;
            }
        }
    }

    /// <summary>
    /// 记录集：当前行即查看器中选中的行
    /// </summary>
    public class Recordset
    {
        private GridppReport report;
        private int position = 0;

        internal event EventHandler PositionChanged;

        internal Recordset(GridppReport report)
        {
            this.report = report;
        }

        public void First()
        {
            this.Position = 0;
        }

        public void Next()
        {
            this.Position = this.position + 1;
        }

        public bool Eof()
        {
            return this.position >= this.report.Table.Rows.Count;
        }

        internal int Position
        {
            get
            {
                return this.position;
            }
            set
            {
                if (this.position != value)
                {
                    this.position = value;
                    if (this.PositionChanged != null)
                    {
                        this.PositionChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 当前行的一个字段
    /// </summary>
    public class Field
    {
        private GridppReport report;
        private string name;

        internal Field(GridppReport report, string name)
        {
            this.report = report;
            this.name = name;
        }

        public int AsInteger
        {
            get
            {
                object value = this.report.GetValue(this.name);
                if (value == DBNull.Value)
                {
                    return 0;
                }
                return Convert.ToInt32(value);
            }
        }

        public string AsString
        {
            get
            {
                return this.report.GetValue(this.name).ToString();
            }
        }
    }

    /// <summary>
    /// 报表查看器：表格显示数据行，Checked 列为复选框（单元格为 true/false，数据行为选中 -1，否则 0）
    /// </summary>
    public class GRDisplayViewer : UserControl
    {
        private DataGridView grid;
        private GridppReport report;
        private AxHost.State ocxState;

        public GRDisplayViewer()
        {
            this.grid = new DataGridView();
            this.grid.Dock = DockStyle.Fill;
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.RowHeadersVisible = false;
            this.grid.MultiSelect = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.CellContentClick += new DataGridViewCellEventHandler(this.grid_CellContentClick);
            this.grid.CellValueChanged += new DataGridViewCellEventHandler(this.grid_CellValueChanged);
            this.grid.CurrentCellChanged += new EventHandler(this.grid_CurrentCellChanged);
            this.Controls.Add(this.grid);
        }

        /// <summary>
        /// The state is only stored and returned here, whereas AxHost applies OcxState to the
        /// hosted ActiveX control to restore its saved properties.
        /// </summary>
        public AxHost.State OcxState
        {
            get
            {
                return this.ocxState;
            }
            set
            {
                this.ocxState = value;
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas AxHost uses this pair to bracket
        /// the initialization of the hosted ActiveX control.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public GridppReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                if (this.report != null)
                {
                    this.report.DetailGrid.Recordset.PositionChanged -= new EventHandler(this.Recordset_PositionChanged);
                }
                this.report = value;
                this.report.DetailGrid.Recordset.PositionChanged += new EventHandler(this.Recordset_PositionChanged);
            }
        }

        /// <summary>
        /// 按模板的字段显示报表的数据行
        /// </summary>
        public void Start()
        {
            DataTable table = this.report.Table;
            this.grid.Rows.Clear();
            this.grid.Columns.Clear();
            for (int i = 0; i < this.report.Fields.Count; i++)
            {
                DataGridViewColumn column;
                if (this.report.Fields[i] == "Checked")
                {
                    DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
                    check.ReadOnly = true;
                    check.Width = 50;
                    column = check;
                }
                else
                {
                    column = new DataGridViewTextBoxColumn();
                    column.ReadOnly = true;
                }
                column.Name = this.report.Fields[i];
                column.HeaderText = this.report.Captions[i];
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                this.grid.Columns.Add(column);
            }
            foreach (DataRow row in table.Rows)
            {
                object[] values = new object[this.report.Fields.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = this.report.Fields[i] == "Checked" ? Convert.ToInt32(row["Checked"]) == -1 : row[this.report.Fields[i]];
                }
                this.grid.Rows.Add(values);
            }
            this.report.DetailGrid.Recordset.First();
            this.Recordset_PositionChanged(this, EventArgs.Empty);
        }

        // 复选框不进入编辑状态：一点击就翻转单元格的值
        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && this.grid.Columns[e.ColumnIndex].Name == "Checked")
            {
                DataGridViewCell cell = this.grid[e.ColumnIndex, e.RowIndex];
                cell.Value = Convert.ToInt32(this.report.Table.Rows[e.RowIndex]["Checked"]) != -1;
            }
        }

        // 复选框的值写回数据行：选中 -1，否则 0
        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || this.grid.Columns[e.ColumnIndex].Name != "Checked")
            {
                return;
            }
            this.report.Table.Rows[e.RowIndex]["Checked"] = (bool)this.grid[e.ColumnIndex, e.RowIndex].Value ? -1 : 0;
        }

        // 选中的行成为记录集的当前行
        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (this.grid.CurrentCell != null && this.report != null)
            {
                this.report.DetailGrid.Recordset.Position = this.grid.CurrentCell.RowIndex;
            }
        }

        // 记录集移动时表格选中同一行，到了末尾则不选中
        private void Recordset_PositionChanged(object sender, EventArgs e)
        {
            int position = this.report.DetailGrid.Recordset.Position;
            if (position < this.grid.Rows.Count && this.grid.Columns.Count > 0)
            {
                this.grid.CurrentCell = this.grid[0, position];
            }
            else
            {
                this.grid.CurrentCell = null;
            }
        }
    }
}
