/*
 * Holds four text values as public fields, set together by the constructor, which stores each
 * argument unchanged in the field of the same name; nothing here checks or converts them.
 */
namespace Gartavo
{
    public class YiDuContents
    {
        public string name;
        public string transittime;
        public string temperature;
        public string type;

        /// <summary>
        /// 构造函数
        /// </summary>
        public YiDuContents(
                            string name,
                            string transittime,
                            string temperature,
                            string type)
        {
            this.name = name;
            this.transittime = transittime;
            this.temperature = temperature;
            this.type = type;
        }


    }
}
