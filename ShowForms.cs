using System.Windows.Forms;

namespace Gartavo
{
	internal class ShowForms
	{
		private FuncObject FormsList = new FuncObject();
		private Base Pub = new Base();
		private const string formCode = "Main";

		private void SubAdd(string Name, byte IsLine, bool IsTool)
		{
			// The caption key is "mnu" plus the entry name, e.g. mnuMJLoongNetworkSetting.
			this.FormsList.SubAdd(Name, SystemInfo.res.GetResText("Main", "mnu" + Name, ""), IsLine, IsTool);
		}

		private void SubAdd(string Name, byte IsLine)
		{
			this.SubAdd(Name, IsLine, false);
		}

		public FuncObject GetFormsList()
		{
			this.FormsList.Name = "Loong";
			this.FormsList.Text = SystemInfo.res.GetResText("Main", "mnu" + this.FormsList.Name, "");
			// These names must match the strings GetForm compares, and each call appends them
			// again to the same list.
			this.SubAdd("MJLoongNetworkSetting", 1);
			this.SubAdd("MJLoongAccessControlSetting", 1);
			return this.FormsList;
		}

		public System.Windows.Forms.Form GetForm(string frmName)
		{
			System.Windows.Forms.Form result = null;
			string text;
			// Both dialogs open modally here, so the result is always null; a null or unknown name
			// opens nothing.
			if ((text = frmName) != null)
			{
				if (text == "MJLoongNetworkSetting")
				{
					this.ShowNetworkSetting();
					return result;
				}
				if (text == "MJLoongAccessControlSetting")
				{
					this.ShowAccessControlSetting();
					return result;
				}
			}
			return result;
		}

		private void ShowAccessControlSetting()
		{
			using (frmMJLoongAccessControlSetting frmMJLoongAccessControlSetting = new frmMJLoongAccessControlSetting(this.Pub.GetResText("Main", "mnuLoong", ""), this.Pub.GetResText("Main", "mnuMJLoongAccessControlSetting", "")))
			{
				frmMJLoongAccessControlSetting.ShowDialog();
			}
		}

		private void ShowNetworkSetting()
		{
			using (frmMJLoongNetworkSetting frmMJLoongNetworkSetting = new frmMJLoongNetworkSetting(this.Pub.GetResText("Main", "mnuLoong", ""), this.Pub.GetResText("Main", "mnuMJLoongNetworkSetting", "")))
			{
				frmMJLoongNetworkSetting.ShowDialog();
			}
		}
	}
}
