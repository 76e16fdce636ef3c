using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using AlveNix.Cag.Core.Agent;

namespace Tray_Mac
{
	public class ScreenCapturer
    {
		public static Image GetScreenShot(bool isthumbnail)
		{
			return GetScreenShot_Command(isthumbnail);
		}

		public static Image GetScreenShot_Command(bool isthumbnail)
		{
            var fileName = AlveNix.Cag.Core.Agent.Environment.GetTempDirFileName(true) + ".png";
		    using (var process = Process.Start("/usr/sbin/screencapture", string.Format("-x -t jpg {0}", fileName)))
            process.WaitForExit();

		    var img = Image.FromFile(fileName);
            File.Delete(fileName);

		    if (isthumbnail) {
		       var full = img;
               var aspectratio = (float) img.Height / img.Width;
		       if (aspectratio > 1)
		           img = img.GetThumbnailImage(img.Width * 200 / img.Height, 200, () => false, IntPtr.Zero);
		       else
                   img = img.GetThumbnailImage(200, img.Height * 200 / img.Width, () => false, IntPtr.Zero);
		       full.Dispose();
            }

            return img;          
		}

	}
}
