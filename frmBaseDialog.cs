using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Gartavo
{
    /// <summary>
    /// 对话框基类：蓝色标题栏、确定/取消按钮，窗体加载时按 formCode 读取语言文本
    /// </summary>
    public class frmBaseDialog : Form
    {
        protected Label lbTitlte;
        protected PanelEx panelEx1;
        protected ButtonX btnClosess;
        protected ButtonX btnOk;
        protected ButtonX btnCancel;
        protected ImageList ilTreeState;
        protected string formCode = "";
        protected Base Pub = new Base();
        private IContainer baseComponents = new Container();

        public frmBaseDialog()
        {
            this.panelEx1 = new PanelEx();
            this.lbTitlte = new Label();
            this.btnClosess = new ButtonX();
            this.btnOk = new ButtonX();
            this.btnCancel = new ButtonX();
            this.ilTreeState = new ImageList(this.baseComponents);
            this.lbTitlte.AutoSize = true;
            this.lbTitlte.Location = new Point(8, 9);
            this.btnClosess.Size = new Size(30, 28);
            this.btnClosess.Text = "X";
            this.btnClosess.Click += delegate { this.Close(); };
            this.panelEx1.Controls.Add(this.lbTitlte);
            this.panelEx1.Controls.Add(this.btnClosess);
            this.btnOk.Size = new Size(75, 24);
            this.btnOk.Tag = "OK";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.Tag = "Cancel";
            this.btnCancel.Click += delegate
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            };
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Load += delegate { this.InitForm(); };
        }

        /// <summary>
        /// Title and every control's text from the language file: the key is the control's Tag,
        /// looked up under formCode, then under [Public].
        /// </summary>
        protected virtual void InitForm()
        {
            this.lbTitlte.Text = this.Text = Pub.GetResText(this.formCode, "Title", this.Text);
            SetTexts(this.Controls);
        }

        private void SetTexts(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                string key = control.Tag as string;
                if (!string.IsNullOrEmpty(key))
                {
                    control.Text = Pub.GetResText(this.formCode, key, Pub.GetResText("Public", key, control.Text));
                }
                SetTexts(control.Controls);
            }
        }

        /// <summary>
        /// type 3 is a check-box column with a check box in its header, any other type a text
        /// column; width 0 sizes the column to its cells.
        /// </summary>
        protected void AddColumn(DataGridView grid, int type, string name, bool hidden, bool readOnly, int align, int width)
        {
            DataGridViewColumn column;
            if (type == 3)
            {
                DatagridViewCheckBoxHeaderCell header = new DatagridViewCheckBoxHeaderCell();
                header.OnCheckBoxClicked += new datagridviewcheckboxHeaderEventHander(this.ch_OnCheckBoxClicked);
                column = new DataGridViewCheckBoxColumn();
                column.HeaderCell = header;
                grid.ColumnHeaderMouseClick += delegate (object sender, DataGridViewCellMouseEventArgs e)
                {
                    if (grid.Columns[e.ColumnIndex].HeaderCell == header) header.Toggle();
                };
            }
            else
            {
                column = new DataGridViewTextBoxColumn();
            }
            column.HeaderText = Pub.GetResText(this.formCode, name, name);
            column.Name = name;
            column.Visible = !hidden;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.DefaultCellStyle.Alignment = align == 0 ? DataGridViewContentAlignment.MiddleLeft : (align == 1 ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleRight);
            if (width > 0)
            {
                column.Width = width;
            }
            else
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
            grid.Columns.Add(column);
        }

        protected void SetTextboxNumber(TextBox box)
        {
            box.KeyPress += delegate (object sender, KeyPressEventArgs e)
            {
                e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            };
        }

        public virtual void ch_OnCheckBoxClicked(object sender, datagridviewCheckboxHeaderEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.baseComponents.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class datagridviewCheckboxHeaderEventArgs : EventArgs
    {
        public bool CheckedState;
    }

    public delegate void datagridviewcheckboxHeaderEventHander(object sender, datagridviewCheckboxHeaderEventArgs e);

    /// <summary>
    /// A column header holding a check box; a click on the header (Toggle) turns it over.
    /// </summary>
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        private bool isChecked;
        public event datagridviewcheckboxHeaderEventHander OnCheckBoxClicked;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Rectangle box = new Rectangle(cellBounds.X + (cellBounds.Width - 13) / 2, cellBounds.Y + (cellBounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(graphics, box, this.isChecked ? ButtonState.Checked : ButtonState.Normal);
        }

        public void Toggle()
        {
            this.isChecked = !this.isChecked;
            if (this.OnCheckBoxClicked != null)
            {
                datagridviewCheckboxHeaderEventArgs args = new datagridviewCheckboxHeaderEventArgs();
                args.CheckedState = this.isChecked;
                this.OnCheckBoxClicked(this, args);
            }
            this.DataGridView.InvalidateCell(this);
        }
    }
}
