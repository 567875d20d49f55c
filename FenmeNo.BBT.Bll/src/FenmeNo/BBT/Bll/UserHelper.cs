/*
 * Passes the credentials straight to the service's Login; InitializingProcess treats a null result
 * as a failed login.
 */
using FenmeNo.BBT.API.Contract;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Bll
{
    public static class UserHelper
    {
        /// <summary>用户登陆，失败时返回 null</summary>
        public static User Login(string userName, string password)
        {
            return WCFHelper.Instance.APIService.Login(userName, password);
        }
    }
}
