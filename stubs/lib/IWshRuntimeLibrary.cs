// Stand-in for the COM interop library IWshRuntimeLibrary ("Windows Script Host Object Model"), which
// does not exist on Linux. Only the members used by Form1.myCreateShortcut are here: WshShell /
// WshShellClass.CreateShortcut and IWshShortcut's TargetPath, WorkingDirectory, WindowStyle,
// Description and Save(). Save() writes the shortcut's target path into the named file instead of
// creating a Windows .lnk file.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        void Save();
    }

    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string fullName;

        public WshShortcut(string pathLink)
        {
            fullName = pathLink;
            TargetPath = "";
            WorkingDirectory = "";
            WindowStyle = 1;
            Description = "";
        }

        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public int WindowStyle { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            File.WriteAllText(fullName, TargetPath);
        }
    }
}
