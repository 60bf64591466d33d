/*
 * Pairs a name with a version string, both stored as public fields.
 */
namespace 抖音弹幕姬.Comm
{
    public class TVer
    {
        public string name;
        public string ver;
    }
}
