// Stand-in for macOS's AppKit, Foundation and ObjCRuntime, which can't be had here: the members the tray calls.
// Handlers are found by [Export] selector as the Objective-C runtime does; each stdin line is opened as a link.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Foundation;
using ObjCRuntime;

namespace ObjCRuntime {
	public class Selector {
		public Selector (string name) { Name = name; }
		public string Name { get; }
	}
}

namespace Foundation {
	public class RegisterAttribute : Attribute {
		public RegisterAttribute (string name) {}
	}

	public class OutletAttribute : Attribute {}

	public class ExportAttribute : Attribute {
		public ExportAttribute (string selector) { Selector = selector; }
		public string Selector { get; }
	}

	public class NSObject : IDisposable {
		public void Dispose () {}
		/// <summary>
		/// Runs the action on the calling thread here; AppKit runs it on the main thread.
		/// </summary>
		public void InvokeOnMainThread (Action action) => action();
	}

	public class NSNotification : NSObject {}

	public enum AEEventClass { Internet }

	public enum AEEventID { GetUrl }

	public class NSAppleEventDescriptor : NSObject {
		public readonly Dictionary<uint, NSAppleEventDescriptor> Params = new Dictionary<uint, NSAppleEventDescriptor>();
		public string StringValue { get; set; }
		public NSAppleEventDescriptor ParamDescriptorForKeyword (uint keyword) => Params[keyword];
	}

	public class NSAppleEventManager : NSObject {
		public static NSAppleEventManager SharedAppleEventManager { get; } = new NSAppleEventManager();
		private NSObject handler;
		private MethodInfo method;

		public void SetEventHandler (NSObject handler, Selector selector, AEEventClass eventClass, AEEventID eventID) {
			this.handler = handler;
			method = handler.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.First(m => m.GetCustomAttribute<ExportAttribute>()?.Selector == selector.Name);
		}

		internal void OpenUrl (string url) {
			var descriptor = new NSAppleEventDescriptor();
			descriptor.Params[0x2D2D2D2D] = new NSAppleEventDescriptor { StringValue = url };
			method.Invoke(handler, new object[] { descriptor, null });
		}
	}

	public class NSNetServiceBrowser : NSObject {
		public void SearchForServices (string type, string domain) {} // no mDNS here
		public void Stop () {}
	}
}

namespace AppKit {
	public class NSMenuItem : NSObject {}

	public class NSWindow : NSObject {
		public void MakeKeyWindow () {}
	}

	public class NSWindowController : NSObject {
		public NSWindow Window { get; } = new NSWindow();
	}

	public class NSApplicationDelegate : NSObject {
		public virtual void DidFinishLaunching (NSNotification notification) {}
		public virtual void WillTerminate (NSNotification notification) {}
	}

	public class NSApplication : NSObject {
		public static NSApplication SharedApplication { get; } = new NSApplication();
		public NSApplicationDelegate Delegate { get; set; }

		/// <summary>
		/// Returns once stdin ends in this stub, unlike AppKit, whose Main does not return.
		/// </summary>
		public static void Main (string[] args) {
			var appDelegate = SharedApplication.Delegate;
			appDelegate.DidFinishLaunching(new NSNotification());
			string line;
			while ((line = Console.ReadLine()) != null)
				NSAppleEventManager.SharedAppleEventManager.OpenUrl(line);
			appDelegate.WillTerminate(new NSNotification());
		}
	}
}
