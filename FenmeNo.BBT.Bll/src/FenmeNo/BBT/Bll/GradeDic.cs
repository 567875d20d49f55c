/*
 * Singleton name lookup over the service's level-2 dictionary, with level set by InitParam while
 * SimpleDic is being constructed.
 */
namespace FenmeNo.BBT.Bll
{
    public class GradeDic : SimpleDic
    {
        protected override void InitParam()
        {
            level = 2;
        }

        public static GradeDic Instance
        {
            get { return instance; }
        }

        private static readonly GradeDic instance = new GradeDic();
    }
}
