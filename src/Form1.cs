using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Outlook;

namespace DuplicateEmailFinder
{
	/// <summary>Shows the email count of the folder open in Outlook and lists its duplicate emails.</summary>
	public class Form1 : Form
	{
		/// <summary>Builds the window from the folder open in Outlook.</summary>
		/// <param name="application">Outlook application whose current folder is searched.</param>
		public Form1(Outlook.Application application)
		{
			MAPIFolder folder = application.ActiveExplorer().CurrentFolder;
			ListBox lstDuplicates = new ListBox { Dock = DockStyle.Fill };
			Label lblStats = new Label { Dock = DockStyle.Top };
			HashSet<object> seen = new HashSet<object>();
			int emails = 0;
			// Other items, such as meeting requests, are passed over.
			foreach(MailItem mail in folder.Items.OfType<MailItem>())
			{
				emails++;
				if(!seen.Add((mail.SenderName, mail.Subject, mail.ReceivedTime, mail.Body)))
				{
					lstDuplicates.Items.Add(mail.ReceivedTime + "  " + mail.SenderName + "  " + mail.Subject);
				}
			}
			Text = "Duplicates in " + folder.Name;
			lblStats.Text = emails + " emails, " + lstDuplicates.Items.Count + " duplicates";
			Controls.Add(lstDuplicates);
			Controls.Add(lblStats);
		}
	}
}
