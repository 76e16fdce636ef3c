using AppKit;
using Foundation;
using NLog;

using AlveNix.Cag.Core.Agent.Ipc;
using AlveNix.Cag.Core.Agent.Ipc.Contracts;
using AlveNix.Cag.Core.Tray;

namespace Tray_Mac {
	public class MainWindowController : NSWindowController {
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		private readonly AgentPipe agentPipe;
		private readonly NSNetServiceBrowser serviceBrowser = new NSNetServiceBrowser ();

		public MainWindowController () {
			// Building the pipe starts its connect thread at once, before any request is sent.
			agentPipe = new AgentPipe(new MacGuiCallbacks(this));
		}

		public void View_CsmRtoRequest (object sender, CsmRtoArgs args) {
			Logger.Info("[Mac Tray Splashtop] Sending CsmRto request to agent");
			// Blocks the caller until the agent pipe has connected.
			agentPipe.Send(args.Request);
		}

		/// <summary>
		/// AgentPipe sends the returned Message back to the agent, so returning args unchanged
		/// echoes the same text.
		/// </summary>
		public TaskEventArgs HandlePipeCallback (TaskEventArgs args) {
			Logger.Info("[Mac Tray Splashtop] Task event: " + args.Message);
			return args;
		}

		public void StartBonjourScan () {
			Logger.Info("[Mac Tray Splashtop] Starting Bonjour scan");
			// This DNS-SD meta-query type lists the service types on the local domain, not
			// instances of one service.
			serviceBrowser.SearchForServices("_services._dns-sd._udp.", "local.");
		}

		public void StopBonjourScan () {
			Logger.Info("[Mac Tray Splashtop] Stopping Bonjour scan");
			serviceBrowser.Stop();
		}
	}
}
