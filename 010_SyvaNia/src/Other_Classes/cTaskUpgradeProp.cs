/*
 * Holds a task ID together with project and lane strings, and has no behaviour.
 */
namespace SyvaNia.Other_Classes
{
    public class cTaskUpgradeProp
    {
        public int TaskID { get; set; }

        public string Project { get; set; }

        public string Lane { get; set; }

        public cTaskUpgradeProp()
        {
        }
    }
}
