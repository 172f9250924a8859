// Stand-in for the office application's user management (Telririo.Office.Base.UserManagement, Telririo.Common.User):
// the users and the one logged in.
using Telririo.Common.User;
using Telririo.Office.Base.UserManagement.Contracts;
using Telririo.Office.Data.BasePersistence.Contracts;

namespace Telririo.Common.User
{
    public class UserData
    {
        public string Name { get; set; }
        public string UserName { get; set; }
    }

    public static class CurrentUser
    {
        public static IOfficeUser Properties { get; set; }
    }
}

namespace Telririo.Office.Base.UserManagement.Contracts
{
    public interface IOfficeUser : IUserLoginInfo, IUserInfo
    {
    }
}

namespace Telririo.Office.Base.UserManagement
{
    public class OfficeUser : IOfficeUser
    {
        public OfficeUser(UserData userData)
        {
            Name = userData.Name;
            UserName = userData.UserName;
        }

        public string Name { get; }
        public string UserName { get; }
    }

    public class UserManagement
    {
        private static readonly UserManagement Instance = new UserManagement();

        public static UserManagement GetUserManagement() => Instance;

        public IOfficeUser LoggedInUser { get; private set; }

        public void Login(IOfficeUser user)
        {
            LoggedInUser = user;
        }
    }
}

namespace Telririo.Office.Base.Options
{
    public class OfficeOptions
    {
        public static OfficeOptions Instance { get; } = new OfficeOptions();
    }
}
