// Replacement for the outside library csrErrorMessage (the studio's crash-report dialog, not
// served by any registry here): only the members the launcher calls, compiled into the launcher.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace csrErrorMessage
{
    /// <summary>
    /// The crash report: the program's name and version, the message, the stack trace and
    /// where to report it. Windows Forms is not part of .NET off Windows, so the dialog is SDL2's
    /// message box (SDL2 comes with MonoGame); the report also goes to the error output.
    /// </summary>
    public class ErrorMessage
    {
        string title;
        string report;

        public ErrorMessage(string message, string stackTrace, string version, string programName, string supportUrl)
        {
            title = programName + " " + version;
            report = programName + " has stopped working.\n\nVersion: " + version + "\n\n" + message + "\n\n" + stackTrace + "\n\nPlease report this at " + supportUrl;
        }

        delegate int ShowSimpleMessageBox(uint flags, string title, string message, IntPtr window);

        /// <summary>
        /// Blocks until the dialog is closed.
        /// </summary>
        public void ShowDialog()
        {
            Console.Error.WriteLine(report);
            string library = "libSDL2-2.0.so.0";
            if (OperatingSystem.IsWindows())
            {
                library = "SDL2.dll";
            }
            else if (OperatingSystem.IsMacOS())
            {
                library = "libSDL2.dylib";
            }
            IntPtr sdl;
            if (NativeLibrary.TryLoad(library, Assembly.GetExecutingAssembly(), null, out sdl))
            {
                const uint SDL_MESSAGEBOX_ERROR = 0x10;
                Marshal.GetDelegateForFunctionPointer<ShowSimpleMessageBox>(NativeLibrary.GetExport(sdl, "SDL_ShowSimpleMessageBox"))(SDL_MESSAGEBOX_ERROR, title, report, IntPtr.Zero);
            }
        }
    }
}
