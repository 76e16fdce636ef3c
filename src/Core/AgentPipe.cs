using System.IO;
using System.IO.Pipes;
using System.Threading;

using AlveNix.Cag.Core.Agent.Ipc.Contracts;

namespace AlveNix.Cag.Core.Agent.Ipc {
	public class AgentPipe {
		private readonly IGuiCallbacks callbacks;
		private readonly NamedPipeClientStream pipe = new NamedPipeClientStream("CagAgent");
		private readonly ManualResetEvent connected = new ManualResetEvent(false);
		private StreamWriter writer;

		public AgentPipe (IGuiCallbacks callbacks) {
			this.callbacks = callbacks;
			// The reader runs on a background thread so it never keeps the process alive, and
			// Connect blocks until an agent serves the CagAgent pipe.
			new Thread(Run) { IsBackground = true }.Start();
		}

		public void Send (string line) {
			// Blocks until Run has connected and created the writer; before that, writer is null
			// and the lock would throw.
			connected.WaitOne();
			lock (writer)
				writer.WriteLine(line);
		}

		private void Run () {
			pipe.Connect();
			writer = new StreamWriter(pipe) { AutoFlush = true };
			connected.Set();
			var reader = new StreamReader(pipe);
			string line;
			while ((line = reader.ReadLine()) != null) {
				// The prefix "TaskEvent " is 10 characters, so Substring(10) is the event text;
				// the callback's reply goes back with the same prefix.
				if (line.StartsWith("TaskEvent "))
					Send("TaskEvent " + callbacks.FireTaskEvent(new TaskEventArgs { Message = line.Substring(10) }).Message);
				else if (line == "StartBonjourScan")
					callbacks.StartBonjourScan();
				else if (line == "StopBonjourScan")
					callbacks.StopBonjourScan();
			}
		}
	}
}
