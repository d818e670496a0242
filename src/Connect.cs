using System;
using Extensibility;
using System.Runtime.InteropServices;
using Outlook;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;

namespace DuplicateEmailFinder
{
	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
	[GuidAttribute("9FC22692-0A95-4e7b-B1D5-2D5D122D350A"), ProgId("DuplicateEmailFinder.Connect")]
	public partial class Connect : Extensibility.IDTExtensibility2
	{
		/// <summary>Implements the constructor for the Add-in object.Place your initialization code within this method.</summary>
		public Connect()
		{
		}

		/// <summary>Outlook application.  Needed for event handling.</summary>
		private Outlook.Application applicationObject;
		/// <summary>Add-in instance.  Needed for event handling.</summary>
		private object addInInstance;
		/// <summary>**Get Email Stats** button.</summary>
		private CommandBarButton btnGetEMailStats;
		/// <summary>**Email Stats** menu item.</summary>
		private CommandBarButton menuButton;
		/// <summary>Menu command bar control.</summary>
		private CommandBarControl cmdBarControl;

		/// <summary>Interfaces Outlook and the Add-in, and fires appropriate behaviour depending on connection mode.</summary>
		/// <param name="application">Host application of the Add-in.</param>
		/// <param name="connectMode">Describes how the Add-in is being loaded.</param>
		/// <param name="addInInst">The object representation of this Add-in.Use this to raise the OnAddInsUpdate event if necessary.Must be converted from <see cref='System.Object' /> using the CommandBars.ArrayToAddInInfo
		///  method.</param>
		/// <param name="custom">Custom add-in data.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
		{
			applicationObject = (Outlook.Application)application;
			addInInstance = addInInst;
			// When Outlook loads the add-in at startup, it calls OnStartupComplete itself. For any
			// other load, such as from the COM add-ins dialog, that call never comes, so it is
			// made here.
			if(connectMode != ext_ConnectMode.ext_cm_Startup)
			{
				OnStartupComplete(ref custom);
			}
		}

		/// <summary>Responds to disconnection as per the connection mode.</summary>
		/// <param name="disconnectMode">Describes how the Add-in is being unloaded.</param>
		/// <param name="custom">Custom add-in data.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
		{
			// On host shutdown Outlook calls OnBeginShutdown itself. For any other unload, such as
			// the user disabling the add-in, it is called here so the toolbar control still gets
			// removed.
			if(disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
			{
				OnBeginShutdown(ref custom);
			}
			// Releases the reference to the Outlook application once the add-in is unloaded.
			applicationObject = null;
		}
		
		/// <summary>Not used by this Add-in.</summary>
		/// <param name="custom">Custom add-in data.</param>
		/// <seealso class='IDTExtensibility2' />	
		public void OnAddInsUpdate(ref System.Array custom)
		{
		}

		/// <summary>Adds the **Duplicates** button to the Standard toolbar and the **Email Stats** item to the Tools menu.</summary>
		/// <param name="custom">Custom add-in data.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete(ref System.Array custom)
		{
			CommandBars commandBars = applicationObject.ActiveExplorer().CommandBars;
			object missing = System.Reflection.Missing.Value;
			btnGetEMailStats = (CommandBarButton)commandBars["Standard"].Controls.Add(MsoControlType.msoControlButton, missing, missing, missing, true);
			btnGetEMailStats.Caption = "Duplicates";
			btnGetEMailStats.Click += new _CommandBarButtonEvents_ClickEventHandler(btnGetEMailStats_Click);
			cmdBarControl = commandBars.ActiveMenuBar.Controls["Tools"];
			menuButton = (CommandBarButton)((CommandBarPopup)cmdBarControl).Controls.Add(MsoControlType.msoControlButton, missing, missing, missing, true);
			menuButton.Caption = "Email Stats";
			menuButton.Click += new _CommandBarButtonEvents_ClickEventHandler(MenuStats_Click);
		}

		/// <summary>Responds to shutdown of Outlook as per the connection mode.</summary>
		/// <param name="custom">Custom add-in data.</param>
		/// <seealso class='IDTExtensibility2' />	
		public void OnBeginShutdown(ref System.Array custom)
		{
			CommandBars commandBars = applicationObject.ActiveExplorer().CommandBars;
			try
			{
				// Missing.Value fills the optional COM parameter of Delete. If the control is
				// absent, the lookup throws and the error is shown below.
				commandBars["Standard"].Controls["Duplicates"].Delete(System.Reflection.Missing.Value);
			}
			catch(System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}

		}

		/// <summary>Responds to a click on the toolbar button.  Launches <see cref='Form1' />.</summary>
		private void btnGetEMailStats_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
		{
			// Each click opens a new modeless window, so several can be open at once.
			Form1 myForm = new Form1(this.applicationObject);
			myForm.MaximizeBox = false;
			myForm.MinimizeBox = false;
			myForm.HelpButton = false;
			myForm.Icon = null;
			myForm.Show();
		}

		/// <summary>Responds to a click on the menu item.  Launches <see cref='Form1' />.</summary>
		private void MenuStats_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
		{
			// Same window setup as the toolbar button handler.
			Form1 myForm = new Form1(this.applicationObject);
			myForm.MaximizeBox = false;
			myForm.MinimizeBox = false;
			myForm.HelpButton = false;
			myForm.Icon = null;
			myForm.Show();
		}
	}
}
