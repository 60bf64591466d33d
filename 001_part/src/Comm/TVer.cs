/*
 * Holds two public strings, name and ver, with no behaviour.
 */
namespace 抖音倒计时.Comm
{
    public class TVer
    {
        public string name;
        public string ver;
    }
}
