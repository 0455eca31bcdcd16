/*
 * Starts a Windows Forms desktop app. Main initializes the library configuration, points
 * FormHelper's storage at a per-user XML settings file, and then runs MainForm. The static folder
 * properties derive every storage location from a "MelraLix" folder under the user's Personal
 * folder. Each folder is created on demand, so resolving the settings path creates the base and
 * Settings folders before the form appears.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Zeta.EnterpriseLibrary.Common.IO;
using Zeta.EnterpriseLibrary.Tools.Storage;
using Zeta.EnterpriseLibrary.Windows.Common;
using Zeta.EnterpriseLibrary.Windows.Configuration;

namespace MelraLix
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            LibraryConfiguration.Current.Initialize();

            PersistentXmlFilePairStorage miscSettingsStorage = new PersistentXmlFilePairStorage { FilePath = new FileInfo(PathHelper.Combine(MiscSettingsFolderPath.FullName, string.Format("settings-{0}@{1}.xml", Environment.UserName.ToLowerInvariant(), Environment.UserDomainName.ToLowerInvariant()))) };
            // Assigned before Application.Run, so the storage is already set when MainForm is
            // constructed.
            FormHelper.Storage = miscSettingsStorage;

            LibraryConfiguration.Current.IsDesignMode = false;
            Application.EnableVisualStyles();
            // WinForms requires this call before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new MainForm());
        }

        public static DirectoryInfo CurrentUserStorageBaseFolderPath
        {
            get
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(PathHelper.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MelraLix"));

                return checkCreateFolder(directoryInfo);
            }
        }

        public static DirectoryInfo MiscSettingsFolderPath
        {
            get
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(PathHelper.Combine(CurrentUserStorageBaseFolderPath.FullName, "Settings"));

                return checkCreateFolder(directoryInfo);
            }
        }

        public static DirectoryInfo HistoryFolderPath
        {
            get
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(PathHelper.Combine(CurrentUserStorageBaseFolderPath.FullName, "History"));

                return checkCreateFolder(directoryInfo);
            }
        }

        public static DirectoryInfo AutoSaveHistoryFolderPath
        {
            get
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(PathHelper.Combine(CurrentUserStorageBaseFolderPath.FullName, "History (auto-save)"));

                return checkCreateFolder(directoryInfo);
            }
        }

        /// <summary>
        /// Each property access calls this again, because nothing is cached; Create also builds any
        /// missing parent folders.
        /// </summary>
        private static DirectoryInfo checkCreateFolder(DirectoryInfo directoryInfo)
        {
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            return directoryInfo;
        }
    }

    public class StopProcessingException : Exception
    {
        public StopProcessingException()
        {
        }
    }
}
