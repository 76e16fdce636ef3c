using AppKit;
using NLog;

namespace Tray_Mac {
	public static class MainClass {
		public static void Main (string[] args) {
			// NLog is configured first so anything the delegate logs reaches the console.
			LogManager.Setup().LoadConfiguration(builder => builder.ForLogger().WriteToConsole());
			NSApplication.SharedApplication.Delegate = new AppDelegate ();
			NSApplication.Main (args);
		}
	}
}
