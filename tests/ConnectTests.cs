/*
 * Writes three .eml files that share sender, date and subject, two of them also sharing the body,
 * loads them into an Outlook Application, connects the add-in, and clicks both its toolbar button
 * and its Tools menu entry. Each click opens a form, and both forms must read 3 emails, 1
 * duplicates; disconnecting must then remove the toolbar button.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Xunit;

namespace DuplicateEmailFinder.Tests
{
	public class ConnectTests
	{
		[Fact]
		public void ClicksShowStatsAndUnloadingRemovesButton()
		{
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			string email = "From: Ann <ann@example.com>\nDate: Mon, 7 Dec 2026 10:00:00 +0000\nSubject: Hi\n\n";
			File.WriteAllText(Path.Combine(folder, "1.eml"), email + "Hello");
			File.WriteAllText(Path.Combine(folder, "2.eml"), email + "Hello");
			File.WriteAllText(Path.Combine(folder, "3.eml"), email + "Bye");
			Outlook.Application application = new Outlook.Application(folder);
			CommandBars bars = application.ActiveExplorer().CommandBars;
			Connect connect = new Connect();
			Array custom = new object[0];
			connect.OnConnection(application, ext_ConnectMode.ext_cm_AfterStartup, connect, ref custom);
			((CommandBarButton)bars["Standard"].Controls["Duplicates"]).Execute();
			((CommandBarButton)((CommandBarPopup)bars.ActiveMenuBar.Controls["Tools"]).Controls["Email Stats"]).Execute();
			Assert.Equal(Enumerable.Repeat("3 emails, 1 duplicates", 2), Application.OpenForms.Cast<Form>().Select(form => form.Controls.OfType<Label>().Single().Text));
			connect.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
			// The caption lookup uses First, which throws InvalidOperationException once no
			// control has that caption.
			Assert.Throws<InvalidOperationException>(() => bars["Standard"].Controls["Duplicates"]);
		}
	}
}
