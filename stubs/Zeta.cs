// Stand-in for the Zeta.EnterpriseLibrary types that MelraLix calls, which no registry serves:
// only the called members, written from their callers.
using System.IO;
using System.Xml.Linq;

namespace Zeta.EnterpriseLibrary.Common.IO
{
    /// <summary>
    /// Joins paths.
    /// </summary>
    public static class PathHelper
    {
        public static string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }
}

namespace Zeta.EnterpriseLibrary.Tools.Storage
{
    /// <summary>
    /// Keeps named string values as attributes of one element in the XML file at FilePath.
    /// </summary>
    public class PersistentXmlFilePairStorage
    {
        public FileInfo FilePath { get; set; }

        public string RetrieveValue(string name, string fallBack)
        {
            return (string)load().Attribute(name) ?? fallBack;
        }

        public void PersistValue(string name, string value)
        {
            XElement settings = load();
            settings.SetAttributeValue(name, value);
            settings.Save(FilePath.FullName);
        }

        private XElement load()
        {
            return File.Exists(FilePath.FullName) ? XElement.Load(FilePath.FullName) : new XElement("settings");
        }
    }
}

namespace Zeta.EnterpriseLibrary.Windows.Common
{
    /// <summary>
    /// Hands the settings storage to the forms.
    /// </summary>
    public static class FormHelper
    {
        public static Tools.Storage.PersistentXmlFilePairStorage Storage { get; set; }
    }
}

namespace Zeta.EnterpriseLibrary.Windows.Configuration
{
    /// <summary>
    /// Holds the design-mode flag.
    /// </summary>
    public class LibraryConfiguration
    {
        public static LibraryConfiguration Current { get; } = new LibraryConfiguration();

        public bool IsDesignMode { get; set; }

        public void Initialize()
        {
        }
    }
}
