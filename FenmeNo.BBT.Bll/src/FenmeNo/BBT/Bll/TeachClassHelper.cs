/*
 * Copies the user's TeachClass collection into an array; a null user throws
 * NullReferenceException.
 */
using System.Linq;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Bll
{
    public static class TeachClassHelper
    {
        public static TeachClass[] Load(User user)
        {
            return user.TeachClass.ToArray();
        }
    }
}
