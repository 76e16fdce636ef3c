using System;
using System.IO;
using System.Web;

using AlveNix.Cag.Core.Agent.Ipc.Contracts;
using AlveNix.Cag.Core.Agent.Security;
using AlveNix.Cag.Core.Agent.Splashtop;

namespace AlveNix.Cag.Core.Agent {
	/// <summary>
	/// A query parameter that is missing gives a null property, and a payload that is not an
	/// absolute URI makes new Uri throw UriFormatException.
	/// </summary>
	public class TunnelAgentArgs {
		public TunnelAgentArgs (string payload) {
			// Percent escapes are decoded, so "?userName=alice&cagId=7" gives UserName "alice" and
			// CagId "7".
			var query = HttpUtility.ParseQueryString(new Uri(payload).Query);
			UserName = query["userName"];
			LoginSession = query["loginSession"];
			CagId = query["cagId"];
			HostName = query["hostName"];
			CommsType = query["commsType"];
			DeviceKey = query["deviceKey"];
		}

		public string UserName { get; }
		public string LoginSession { get; }
		public string CagId { get; }
		public string HostName { get; }
		public string CommsType { get; }
		public string DeviceKey { get; }
	}

	/// <summary>
	/// AgentPipe calls FireTaskEvent and the Bonjour members on its reader thread, not the thread
	/// that built it.
	/// </summary>
	public interface IGuiCallbacks {
		TaskEventArgs FireTaskEvent (TaskEventArgs args);
		void StartBonjourScan ();
		void StopBonjourScan ();
		byte[] SendScreenShot (string size);
		bool RequestRelayPermission (string message);
		void ShowUserMessage (string message);
		void ShowChatMessage (string fromUser, string text);
		UserIdentity GetUserIdentity ();
		string GetUserSid ();
		bool RequestRebootPermission ();
		bool CanUpdate ();
		void SplashtopProgress (SplashtopProgressUpdate update);
		void SplashtopFinished (string deviceSessionData);
		void RelayRemoved (string relaySessionId);
		void NetworkScanDeviceFound (ProbedDevice device, string deviceSessionId);
		void NetworkScanComplete (string deviceSessionId);
	}

	public static class Environment {
		public static string GetTempDirFileName (bool create) {
			// With create false, the folder is not made, so the returned path may lie in a folder
			// that does not exist yet.
			var dir = Path.Combine(Path.GetTempPath(), "Tray_Mac");
			if (create)
				Directory.CreateDirectory(dir);
			// The "N" format gives 32 hex digits without hyphens, so each call returns a new name.
			return Path.Combine(dir, Guid.NewGuid().ToString("N"));
		}
	}
}

namespace AlveNix.Cag.Core.Agent.Ipc.Contracts {
	public class TaskEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class ProbedDevice {}
}

namespace AlveNix.Cag.Core.Agent.Security {
	public class UserIdentity {}
}

namespace AlveNix.Cag.Core.Agent.Splashtop {
	public class SplashtopProgressUpdate {}
}

namespace AlveNix.Cag.Core.Tray {
	public class CsmRtoArgs : EventArgs {
		public CsmRtoArgs (string userName, string loginSession, string cagId, string hostName, string commsType, string deviceKey) {
			// Null values join as empty strings, leaving two spaces in a row; alice, S1, 7, pc-01,
			// tcp, K1 give "CsmRto alice S1 7 pc-01 tcp K1".
			Request = string.Join(" ", "CsmRto", userName, loginSession, cagId, hostName, commsType, deviceKey);
		}

		public string Request { get; }
	}
}
