using System;
using System.IO;
using System.IO.Pipes;
using Xunit;

namespace Tray_Mac.Tests {
	public class TrayTests {
		[Fact]
		public void LinkGoesToAgentAndTaskEventIsAnswered () {
			using (var agent = new NamedPipeServerStream("CagAgent")) {
				// The first line is not a link; the test expects the following link still to reach
				// the agent.
				Console.SetIn(new StringReader("no url\ntray://rto?userName=alice&loginSession=S1&cagId=7&hostName=pc-01&commsType=tcp&deviceKey=K1\n"));
				MainClass.Main(new string[0]);
				agent.WaitForConnection();
				var reader = new StreamReader(agent);
				Assert.Equal("CsmRto alice S1 7 pc-01 tcp K1", reader.ReadLine());
				new StreamWriter(agent) { AutoFlush = true }.WriteLine("TaskEvent Backup finished");
				// The tray answers with the same prefix and the unchanged event text.
				Assert.Equal("TaskEvent Backup finished", reader.ReadLine());
			}
		}

		[Fact]
		public void ThumbnailIs200PixelsWide () {
			Assert.Equal(200, ScreenCapturer.GetScreenShot(true).Width);
		}
	}
}
