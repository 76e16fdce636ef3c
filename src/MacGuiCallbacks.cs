using AlveNix.Cag.Core.Agent;
using AlveNix.Cag.Core.Agent.Ipc.Contracts;
using AlveNix.Cag.Core.Agent.Security;
using AlveNix.Cag.Core.Agent.Splashtop;

namespace Tray_Mac
{
	internal sealed class MacGuiCallbacks : IGuiCallbacks
	{
		readonly MainWindowController _controller;

		public MacGuiCallbacks(MainWindowController controller)
		{
			_controller = controller;
		}

		public TaskEventArgs FireTaskEvent(TaskEventArgs args)
		{
			return _controller != null ? _controller.HandlePipeCallback(args) : args;
		}

		public void StartBonjourScan()
		{
			if (_controller != null)
				_controller.InvokeOnMainThread(_controller.StartBonjourScan);
		}

		public void StopBonjourScan()
		{
			if (_controller != null)
				_controller.InvokeOnMainThread(_controller.StopBonjourScan);
		}

		public byte[] SendScreenShot(string size) => null;

		public bool RequestRelayPermission(string message) => false;

		public void ShowUserMessage(string message)
		{
		}

		public void ShowChatMessage(string fromUser, string text)
		{
		}

		public UserIdentity GetUserIdentity() => null;

		public string GetUserSid() => null;

		public bool RequestRebootPermission() => false;

		public bool CanUpdate() => false;

		public void SplashtopProgress(SplashtopProgressUpdate update)
		{
		}

		public void SplashtopFinished(string deviceSessionData)
		{
		}

		public void RelayRemoved(string relaySessionId) { }

		public void NetworkScanDeviceFound(ProbedDevice device, string deviceSessionId) { }

		public void NetworkScanComplete(string deviceSessionId) { }
	}
}
