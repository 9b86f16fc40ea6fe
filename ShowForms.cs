/*
 * Builds a menu group holding two settings entries whose captions are looked up from resources,
 * and opens the matching settings dialog modally when an entry name is requested. GetFormsList
 * fills the shared FormsList, and GetForm shows the dialog itself and returns null on every path.
 */
using System.Windows.Forms;

namespace Gartavo
{
	internal class ShowForms
	{
		private FuncObject FormsList = new FuncObject();
		private Base Pub = new Base();
		private const string formCode = "Main";

		/// <summary>
		/// The caption key is "mnu" plus the entry name in the "Main" section, so
		/// "MJLoongNetworkSetting" reads "mnuMJLoongNetworkSetting".
		/// </summary>
		private void SubAdd(string Name, byte IsLine, bool IsTool)
		{
			this.FormsList.SubAdd(Name, SystemInfo.res.GetResText(formCode, "mnu" + Name, ""), IsLine, IsTool);
		}

		private void SubAdd(string Name, byte IsLine)
		{
			this.SubAdd(Name, IsLine, false);
		}

		public FuncObject GetFormsList()
		{
			this.FormsList.Name = "Loong";
			this.FormsList.Text = SystemInfo.res.GetResText(formCode, "mnu" + this.FormsList.Name, "");
			this.SubAdd("MJLoongNetworkSetting", 1);
			this.SubAdd("MJLoongAccessControlSetting", 1);
			return this.FormsList;
		}

		/// <summary>
		/// Unmatched names also return null, with no dialog shown.
		/// </summary>
		public Form GetForm(string frmName)
		{
			if (frmName == "MJLoongNetworkSetting")
			{
				this.ShowNetworkSetting();
				return null;
			}
			if (frmName == "MJLoongAccessControlSetting")
			{
				this.ShowAccessControlSetting();
				return null;
			}
			return null;
		}

		private void ShowAccessControlSetting()
		{
			// The using block disposes the dialog after ShowDialog returns, so each call builds a
			// fresh form.
			using (frmMJLoongAccessControlSetting form = new frmMJLoongAccessControlSetting(this.Pub.GetResText(formCode, "mnuLoong", ""), this.Pub.GetResText(formCode, "mnuMJLoongAccessControlSetting", "")))
			{
				form.ShowDialog();
			}
		}

		private void ShowNetworkSetting()
		{
			using (frmMJLoongNetworkSetting form = new frmMJLoongNetworkSetting(this.Pub.GetResText(formCode, "mnuLoong", ""), this.Pub.GetResText(formCode, "mnuMJLoongNetworkSetting", "")))
			{
				form.ShowDialog();
			}
		}
	}
}
