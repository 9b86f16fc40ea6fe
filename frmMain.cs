/*
 * Builds the main MDI window entirely in code. It adds a menu of forms listed by ShowForms, a
 * Devices menu, and the face-device menu from the other part of this partial class, then shows the
 * window maximised.
 */
using System;
using System.Windows.Forms;

namespace Gartavo
{
    /// <summary>
    /// 主窗体：MDI 容器和菜单
    /// </summary>
    public partial class frmMain : Form
    {
        private Base Pub = new Base();
        private ShowForms showForms = new ShowForms();

        public frmMain()
        {
            MenuStrip menu = new MenuStrip();
            FuncObject forms = this.showForms.GetFormsList();
            ToolStripMenuItem formsMenu = new ToolStripMenuItem(forms.Text);
            formsMenu.Name = "mnu" + forms.Name;
            foreach (FuncObject item in forms.SubList)
            {
                // Copied to a local so each item's delegate opens its own form.
                string name = item.Name;
                formsMenu.DropDownItems.Add(item.Text, null, delegate { this.showForms.GetForm(name); }).Name = "mnu" + name;
            }
            ToolStripMenuItem devices = new ToolStripMenuItem(Pub.GetResText("Main", "mnuDevices", ""));
            devices.Name = "mnuDevices";
            devices.DropDownItems.Add(Pub.GetResText("Main", "mnuSearchMac", ""), null, delegate
            {
                // The device search runs as a modal dialog and is disposed when closed. The
                // time-group form below stays open as a non-modal MDI child.
                using (frmSearchMac form = new frmSearchMac())
                {
                    form.ShowDialog(this);
                }
            }).Name = "mnuSearchMac";
            devices.DropDownItems.Add(Pub.GetResText("Main", "mnuMJStarTimeGroup", ""), null, delegate
            {
                frmMJStarTimeGroup form = new frmMJStarTimeGroup();
                form.MdiParent = this;
                form.Show();
            }).Name = "mnuMJStarTimeGroup";
            menu.Items.Add(formsMenu);
            menu.Items.Add(devices);
            this.AddFaceMenu(menu);
            // Marks this strip as the form's main menu, which is the strip that MDI child menus
            // merge into.
            this.MainMenuStrip = menu;
            this.Controls.Add(menu);
            this.IsMdiContainer = true;
            this.Text = Pub.GetResText("Main", "Title", "");
            this.Size = new System.Drawing.Size(1024, 720);
            this.WindowState = FormWindowState.Maximized;
        }
    }
}
