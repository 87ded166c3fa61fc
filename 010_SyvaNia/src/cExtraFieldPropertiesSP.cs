/*
 * Plain data holder pairing an integer ID with a name.
 */
namespace SyvaNia
{
    public class cExtraFieldPropertiesSP
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
