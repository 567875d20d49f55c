/*
 * Singleton name lookup over the service's level-1 dictionary, with level set by InitParam while
 * SimpleDic is being constructed.
 */
namespace FenmeNo.BBT.Bll
{
    public class SubjectDic : SimpleDic
    {
        protected override void InitParam()
        {
            level = 1;
        }

        public static SubjectDic Instance
        {
            get { return instance; }
        }

        private static readonly SubjectDic instance = new SubjectDic();
    }
}
