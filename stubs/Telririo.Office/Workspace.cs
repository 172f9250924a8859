// Stand-in for the office application's workspace and session (Telririo.Office.Workspace.*, Telririo.Office.Services,
// Telririo.Office.Data.Persistence): a workspace over a file persistence.
using System;
using Telririo.Office.Base.Profile;
using Telririo.Office.Data.BasePersistence;
using Telririo.Office.Data.BasePersistence.Contracts;
using Telririo.Office.Data.FilePersistence;
using Telririo.Office.Workspace.Intf;

namespace Telririo.Office.Base.Profile
{
    public enum OfficeWebProfile
    {
        AllLocal
    }
}

namespace Telririo.Office.Data.Persistence
{
    public static class Factory
    {
        public static IScalaPersistence CreateFilePersistenceLayer(string path)
        {
            return new FileScalaPersistence(path);
        }
    }
}

namespace Telririo.Office.Workspace.Intf
{
    public interface IScalaWorkspace : IDisposable
    {
        IScalaPersistence Persistence { get; }
        void disposeAllElements();
    }

    public interface IWorkspaceAdministration
    {
        IUserInfo AdminUser { get; set; }
    }
}

namespace Telririo.Office.Workspace.Logic
{
    public static class ScalaFactory
    {
        public static IScalaWorkspace CreateWorkspace(IScalaPersistence persistence)
        {
            return new ScalaWorkspace(persistence);
        }

        private class ScalaWorkspace : IScalaWorkspace, IWorkspaceAdministration
        {
            public ScalaWorkspace(IScalaPersistence persistence)
            {
                Persistence = persistence;
            }

            public IScalaPersistence Persistence { get; }
            public IUserInfo AdminUser { get; set; }

            public void disposeAllElements()
            {
            }

            public void Dispose()
            {
                Persistence.Dispose();
            }
        }
    }
}

namespace Telririo.Office.Services
{
    public class Configuration
    {
        private static Configuration _instance;

        private Configuration(OfficeWebProfile profile)
        {
            Profile = profile;
        }

        public static Configuration Instance(OfficeWebProfile profile) => _instance = new Configuration(profile);

        public static Configuration Instance() => _instance;

        public OfficeWebProfile Profile { get; }

        /// <summary>
        /// The folder of a file persistence made without a path.
        /// </summary>
        public string FilePersistenceDataPath
        {
            get => Data.CustomPersistence.CustomPersistence.DefaultBasepath;
            set => Data.CustomPersistence.CustomPersistence.DefaultBasepath = value;
        }
    }

    public static class Session
    {
        public static IScalaWorkspace Workspace { get; set; }

        public static void TeardownWorkspace()
        {
            Workspace = null;
        }
    }
}
