/*
 * Plain data holder pairing an integer ID with a Name string.
 */
namespace SyvaNia
{
    public class cPriorities
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
