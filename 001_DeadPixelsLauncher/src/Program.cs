using System;
using System.IO;
#if WINDOWS
using System.Windows.Forms;
#endif
using System.Threading;
using csrErrorMessage;
 
namespace Dead_Pixels_Launcher
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        private static string versionNumber = "1.1.2";
        /// <summary>
        /// File.Exists uses a relative path, so the Steam prefix depends on the working directory
        /// holding steam_api.dll.
        /// </summary>
        private static string version { get { if (File.Exists("steam_api.dll")) { return "Steam " + versionNumber; } else {return versionNumber;}  } }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                using (Game1 game = new Game1())
                {
                    game.Run();
                }
            }
            catch (Exception exception)
            {
                // Only the message and stack trace are passed on; the exception object itself is
                // not.
                ErrorMessage error = new ErrorMessage(exception.Message,exception.StackTrace,version,"Dead Pixels Launcher","http://game.example/support/");
                Thread formthread = new Thread((param) => { error.ShowDialog(); });
                // ShowDialog on a Windows Forms dialog needs a single-threaded apartment, and a
                // new thread defaults to multithreaded, so this must be set before Start.
                formthread.TrySetApartmentState(ApartmentState.STA);
                formthread.Start();
            }
            
        }
    }
}
