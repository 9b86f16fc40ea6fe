/*
 * Dialog for adding or editing a time group: an ID, a name and one pass-time choice for each
 * weekday. On load it fills all seven combo boxes from the same pass-time query and, when an id
 * was given, reads the group and selects each day's stored pass time. On OK it builds one
 * parameter array for Pub.GetSQL with DBCode.Time and executes it, and sets the OK result only if
 * that succeeds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Gartavo
{
    /// <summary>
    /// 内容摘要：添加/修改时间组（编号、名称、每天的通行时间）
    /// </summary>
    public class frmMJStarTimeGroupAdd : frmBaseDialog
    {
        /// <summary>
        /// The day abbreviations serve as label tags and as column names in the group row, and
        /// their order fixes the order of the day values in the saved parameters.
        /// </summary>
        private static readonly string[] Days = new string[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

        private string id;                                          //时间组编号，空为新增
        private Label lblID;
        private TextBox txtID;
        private Label lblName;
        private TextBox txtName;
        /// <summary>
        /// Both arrays are sized from Days, so index i always pairs a label, a combo box and
        /// Days[i].
        /// </summary>
        private Label[] lblDays = new Label[Days.Length];
        private ComboBox[] cbDays = new ComboBox[Days.Length];                 //每天的通行时间，项为 TimeGroup

        public frmMJStarTimeGroupAdd(string id)
        {
            this.id = id;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblID = new Label();
            this.txtID = new TextBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.Location = new Point(0, 0);
            this.panelEx1.Size = new Size(300, 31);
            this.panelEx1.Style.Alignment = StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = Color.FromArgb(1, 115, 199);
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.panelEx1.Style.BorderWidth = 0;
            this.panelEx1.Style.Font = new Font("宋体", 13F, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.panelEx1.Style.ForeColor.Color = Color.White;
            this.panelEx1.Style.GradientAngle = 90;
            this.lbTitlte.BackColor = Color.Transparent;
            this.btnClosess.BackColor = Color.Transparent;
            this.btnClosess.Location = new Point(270, 0);
            // 
            // lblID / txtID
            // 
            this.lblID.Location = new Point(15, 48);
            this.lblID.Size = new Size(80, 12);
            this.lblID.Tag = "TimeGroupID";
            this.txtID.Location = new Point(100, 45);
            this.txtID.Size = new Size(180, 21);
            this.txtID.ReadOnly = true;
            this.txtID.TabStop = false;
            // 
            // lblName / txtName
            // 
            this.lblName.Location = new Point(15, 76);
            this.lblName.Size = new Size(80, 12);
            this.lblName.Tag = "TimeGroupName";
            this.txtName.Location = new Point(100, 73);
            this.txtName.Size = new Size(180, 21);
            this.txtName.MaxLength = 50;
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            // 
            // 每天的通行时间
            // 
            for (int i = 0; i < Days.Length; i++)
            {
                this.lblDays[i] = new Label();
                this.lblDays[i].Location = new Point(15, 104 + i * 28);
                this.lblDays[i].Size = new Size(80, 12);
                this.lblDays[i].Tag = Days[i];
                this.cbDays[i] = new ComboBox();
                this.cbDays[i].DropDownStyle = ComboBoxStyle.DropDownList;
                this.cbDays[i].Location = new Point(100, 101 + i * 28);
                this.cbDays[i].Size = new Size(180, 20);
                this.Controls.Add(this.lblDays[i]);
                this.Controls.Add(this.cbDays[i]);
            }
            // 
            // btnOk / btnCancel
            // 
            this.btnOk.Location = new Point(120, 300);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(205, 300);
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 335);
            this.Name = "frmMJStarTimeGroupAdd";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //初始化窗体：通行时间列表，修改时读出时间组
        protected override void InitForm()
        {
            this.formCode = "MJStarTimeGroupAdd";
            base.InitForm();
            DataTableReader reader = null;
            try
            {
                reader = SystemInfo.db.GetDataReader(Pub.GetSQL(DBCode.Time, new string[] { "88" }));
                while (reader.Read())
                {
                    for (int i = 0; i < Days.Length; i++)
                    {
                        // Each box gets its own TimeGroup object for each row, and SelectPassTime
                        // matches on its id.
                        this.cbDays[i].Items.Add(new TimeGroup(reader["PassTimeID"].ToString(), reader["PassTimeName"].ToString()));
                    }
                }
                // Closed here so the variable can be reused for the second query; finally closes
                // whichever reader is current at that point.
                reader.Close();
                // An empty id means add, and the read-only ID box then stays empty.
                if (this.id == "")
                {
                    //新增：每天先选第一个通行时间
                    for (int i = 0; i < Days.Length; i++)
                    {
                        if (this.cbDays[i].Items.Count > 0) this.cbDays[i].SelectedIndex = 0;
                    }
                }
                else
                {
                    reader = SystemInfo.db.GetDataReader(Pub.GetSQL(DBCode.Time, new string[] { "89", this.id }));
                    if (reader.Read())
                    {
                        this.txtID.Text = reader["TimeGroupID"].ToString();
                        this.txtName.Text = reader["TimeGroupName"].ToString();
                        for (int i = 0; i < Days.Length; i++)
                        {
                            // Each day column holds a pass-time id, and an id that is not in the
                            // list leaves that day unselected.
                            SelectPassTime(this.cbDays[i], reader[Days[i]].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Pub.ShowErrorMsg(ex);
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        //选中编号为 passTimeID 的通行时间，没有则不选
        private void SelectPassTime(ComboBox cb, string passTimeID)
        {
            // Cleared first so that an earlier selection does not remain when no item matches.
            cb.SelectedIndex = -1;
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (((TimeGroup)cb.Items[i]).id == passTimeID)
                {
                    cb.SelectedIndex = i;
                    break;
                }
            }
        }

        //[确定]：名称不能为空，保存（新增或修改）
        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            if (name == "")
            {
                Pub.MessageBoxShow(Pub.GetResText(this.formCode, "msg001", ""));
                this.txtName.Focus();
                return;
            }
            // Adding needs a code, the name and seven day ids, which is 9 entries; editing puts
            // the id after the code, which is 10. For example, editing id "3" gives {"91", "3",
            // name, Mon through Sun}.
            string[] param = new string[this.id == "" ? 9 : 10];
            int n = 0;
            if (this.id == "")
            {
                param[n++] = "90";
            }
            else
            {
                param[n++] = "91";
                param[n++] = this.id;
            }
            param[n++] = name;
            for (int i = 0; i < Days.Length; i++)
            {
                TimeGroup item = (TimeGroup)this.cbDays[i].SelectedItem;
                // A day with nothing selected is saved as an empty id.
                param[n++] = item == null ? "" : item.id;
            }
            try
            {
                SystemInfo.db.ExecSQL(Pub.GetSQL(DBCode.Time, param));
                // Set only after the statement runs; on an error the message is shown and the
                // dialog stays open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Pub.ShowErrorMsg(ex);
            }
        }
    }
}
