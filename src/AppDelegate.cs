using System;
using AppKit;
using Foundation;

using NLog;

using AlveNix.Cag.Core.Agent;
using AlveNix.Cag.Core.Tray;

namespace Tray_Mac {
    [Register ("AppDelegate")]
    public class AppDelegate : NSApplicationDelegate {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MainWindowController mainWindowController;

        [Outlet]
        public NSMenuItem pmOff30Min { get; set; }

        [Outlet]
        public NSMenuItem pmModeMenuItem { get; set; }

        [Outlet]
        public NSMenuItem pmOff1Hour { get; set; }

        [Outlet]
        public NSMenuItem pmOff2Hours { get; set; }

        [Outlet]
        public NSMenuItem pmOffToday { get; set; }

        public override void DidFinishLaunching (NSNotification notification) {
            Logger.Info("[Mac Tray Splashtop] Setting up post-launch actions");

            NSAppleEventManager.SharedAppleEventManager.SetEventHandler(this, 
                new ObjCRuntime.Selector("handleGetURLEvent:withReplyEvent:"),
                AEEventClass.Internet, AEEventID.GetUrl);

            mainWindowController = new MainWindowController ();
            mainWindowController.Window.MakeKeyWindow ();
        }
        
        public override void WillTerminate (NSNotification notification) {}

        [Export("handleGetURLEvent:withReplyEvent:")]
        private void HandleGetURLEvent (NSAppleEventDescriptor descriptor, NSAppleEventDescriptor replyEvent) {
            try {
                Logger.Info("[Mac Tray Splashtop] URL event received");
                var directObjectKeyword = "----";
                var directObject = 
                    ((uint) directObjectKeyword[0] << 24) | 
                    ((uint) directObjectKeyword[1] << 16) |
                    ((uint) directObjectKeyword[2] << 8) | 
                    (uint) directObjectKeyword[3];

                var payload = descriptor.ParamDescriptorForKeyword(directObject).StringValue;    
                Logger.Info("[Mac Tray Splashtop] URL event payload received");
                var tunnelAgentArgs = new TunnelAgentArgs(payload);
                var csmRtoArgs = new CsmRtoArgs(tunnelAgentArgs.UserName,
                    tunnelAgentArgs.LoginSession, tunnelAgentArgs.CagId, tunnelAgentArgs.HostName,
                    tunnelAgentArgs.CommsType, tunnelAgentArgs.DeviceKey);

                mainWindowController.View_CsmRtoRequest(this, csmRtoArgs);
            } catch (Exception ex) {
                Logger.Warn(ex, "Error handling URL event");
            }
        }        

        private void ReleaseDesignerOutlets () {
            if (pmOff30Min != null) {
                pmOff30Min.Dispose ();
                pmOff30Min = null;
            }

            if (pmModeMenuItem != null) {
                pmModeMenuItem.Dispose ();
                pmModeMenuItem = null;
            }

            if (pmOff1Hour != null) {
                pmOff1Hour.Dispose ();
                pmOff1Hour = null;
            }

            if (pmOff2Hours != null) {
                pmOff2Hours.Dispose ();
                pmOff2Hours = null;
            }

            if (pmOffToday != null) {
                pmOffToday.Dispose ();
                pmOffToday = null;
            }
        }
    }
}
