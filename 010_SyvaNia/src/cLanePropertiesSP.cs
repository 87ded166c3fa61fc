/*
 * Two plain data holders, one for lanes and one for phases, each with ID, Name, Sequence and WIP.
 * Lane Sequence is a double while phase Sequence is an int.
 */
namespace SyvaNia
{
    public class cLanePropertiesSP
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public double Sequence { get; set; }
        public int WIP { get; set; }
    }
    public class cPhaseProps
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Hide { get; set; }
        public int Sequence { get; set; }
        public bool PhaseDeletein { get; set; }
        public cPhaseProps()
        {
            Hide = false;
        }

        public int WIP { get; set; }

        public int NumberOfTaskColumns { get; set;  }
    }
}
