// Stand-in for Outlook, the add-in's host, with Office's command bars and Extensibility.dll:
// what the add-in calls, over a folder of .eml files, and a start doing Outlook's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Extensibility;
using Microsoft.Office.Core;
using MimeKit;

namespace Extensibility
{
	public enum ext_ConnectMode { ext_cm_AfterStartup, ext_cm_Startup }
	public enum ext_DisconnectMode { ext_dm_HostShutdown, ext_dm_UserClosed }

	public interface IDTExtensibility2
	{
		void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom);
		void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom);
		void OnAddInsUpdate(ref Array custom);
		void OnStartupComplete(ref Array custom);
		void OnBeginShutdown(ref Array custom);
	}
}

namespace Microsoft.Office.Core
{
	public enum MsoControlType { msoControlButton }

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBars
	{
		/// <summary>
		/// Only these two bars exist, and the menu bar holds just a Tools popup; Outlook has many
		/// more.
		/// </summary>
		private Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar> { { "Standard", new CommandBar() }, { "Menu Bar", new CommandBar { Controls = { list = { new CommandBarPopup { Caption = "Tools" } } } } } };

		public CommandBar this[string name] => bars[name];
		public CommandBar ActiveMenuBar => bars["Menu Bar"];
	}

	public class CommandBar
	{
		public CommandBarControls Controls = new CommandBarControls();
	}

	public class CommandBarControls
	{
		internal List<CommandBarControl> list = new List<CommandBarControl>();

		public CommandBarControl this[string caption] => list.First(control => control.Caption == caption);

		/// <summary>
		/// Every argument is ignored here: a button is always appended at the end, whereas Office
		/// creates the Type given at the Before position.
		/// </summary>
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			list.Add(new CommandBarButton { owner = this });
			return list.Last();
		}
	}

	public class CommandBarControl
	{
		internal CommandBarControls owner;
		public string Caption;
		public void Delete(object Temporary) => owner.list.Remove(this);
	}

	public class CommandBarPopup : CommandBarControl
	{
		public CommandBarControls Controls = new CommandBarControls();
	}

	public class CommandBarButton : CommandBarControl
	{
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		public void Execute()
		{
			bool cancelDefault = false;
			Click?.Invoke(this, ref cancelDefault);
		}
	}
}

namespace Outlook
{
	public class Application
	{
		private Explorer explorer = new Explorer();

		public Application(string folder)
		{
			explorer.CurrentFolder.Name = new DirectoryInfo(folder).Name;
			foreach(string file in Directory.GetFiles(folder, "*.eml").OrderBy(file => file))
			{
				MimeMessage message = MimeMessage.Load(file);
				MailboxAddress from = message.From.Mailboxes.FirstOrDefault();
				explorer.CurrentFolder.Items.Add(new MailItem
				{
					Subject = message.Subject,
					SenderName = string.IsNullOrEmpty(from?.Name) ? from?.Address : from.Name,
					ReceivedTime = message.Date.LocalDateTime,
					Body = message.TextBody
				});
			}
		}

		public Explorer ActiveExplorer() => explorer;
	}

	public class Explorer
	{
		public CommandBars CommandBars = new CommandBars();
		public MAPIFolder CurrentFolder = new MAPIFolder();
	}

	public class MAPIFolder
	{
		public string Name;
		public List<object> Items = new List<object>();
	}

	public class MailItem
	{
		public string Subject, SenderName, Body;
		public DateTime ReceivedTime;
	}

	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application application = new Application(args[0]);
			IDTExtensibility2 addIn = (IDTExtensibility2)Activator.CreateInstance(Type.GetType("DuplicateEmailFinder.Connect, DuplicateEmailFinder"));
			Array custom = new object[0];
			addIn.OnConnection(application, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
			addIn.OnStartupComplete(ref custom);
			((CommandBarButton)application.ActiveExplorer().CommandBars["Standard"].Controls["Duplicates"]).Execute();
			// Unlike Outlook, which waits for the user to click, this host has clicked Duplicates
			// itself, and it runs the first form opened.
			System.Windows.Forms.Application.Run(System.Windows.Forms.Application.OpenForms[0]);
			addIn.OnBeginShutdown(ref custom);
			addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
		}
	}
}
