/*
 * Singleton name lookup over the service's level-3 dictionary. InitParam runs inside SimpleDic's
 * constructor, so level is set before any lookup.
 */
namespace FenmeNo.BBT.Bll
{
    public class EditionDic : SimpleDic
    {
        protected override void InitParam()
        {
            level = 3;
        }

        public static EditionDic Instance
        {
            get { return instance; }
        }

        private static readonly EditionDic instance = new EditionDic();
    }
}
