/*
 * Plain data holder for a project's ID, Name, Color and Hide flag.
 */
namespace SyvaNia
{
    public class cProjectProps
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public bool Hide { get; set; }


    }
}
