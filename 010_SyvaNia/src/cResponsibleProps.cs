/*
 * Plain data holder with ID, Name, Color, PicPath and Initials, plus the Hide and NonKTMSPUser
 * flags.
 */
namespace SyvaNia
{
    public class cResponsibleProps
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public string PicPath { get; set; }
        public string Initials { get; set; }
        public bool Hide { get; set; }
        public bool NonKTMSPUser { get; set; }
    }
}
