/*
 * Singleton name lookup over the service's level-4 dictionary, with level set by InitParam while
 * SimpleDic is being constructed.
 */
namespace FenmeNo.BBT.Bll
{
    public class UnitDic : SimpleDic
    {
        protected override void InitParam()
        {
            level = 4;
        }

        public static UnitDic Instance
        {
            get { return instance; }
        }

        private static readonly UnitDic instance = new UnitDic();
    }
}
