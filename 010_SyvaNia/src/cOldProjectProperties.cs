/*
 * Four data holders for the project, phase, responsible and lane records that cOldSettings carries
 * as arrays. Each has its own ID and name or caption fields, plus IsDeleted and ModifiedDate.
 * Project, phase and responsible also carry a Hide flag, while lane does not. Constructors set
 * defaults so a new object is usable without every property filled: Hide is false, a phase starts
 * with no pending deletion, and a responsible starts with an empty email rather than null.
 */
using System;

namespace SyvaNia
{
    public class cOldProjectProperties
    {
        public int ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectDescription { get; set; }
        public DateTime ProjectStartDate { get; set; }
        public DateTime ProjectCompletedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool IsDeleted { get; set; }
        public string ColorCode { get; set; }
        public bool Hide { get; set; }
        public cOldProjectProperties()
        {
            Hide = false;
        }
    }

    public class cOldPhaseProperties
    {
        public int PhaseID { get; set; }
        public string PhaseCaption { get; set; }
        public string PhaseDesc { get; set; }
        public int PhaseOrder { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool Hide { get; set; }
        public bool PhasetoDelete { get; set; }
        public string PhaseColor { get; set; }
        public int kanbanColumnCount { get; set; }
        public cOldPhaseProperties()
        {
            Hide = false;
            PhasetoDelete = false;
            // Starts at 1 rather than the int default of 0, so a phase created without a stored
            // count still reports one column.
            kanbanColumnCount = 1;
        }

        public int WIP { get; set;  }

    }

    public class cOldResponsibleProperties
    {
        public int ResponsibleId { get; set; }
        public string ResponsibleName { get; set; }

        public string ResponsibleEmail { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string ColorCode { get; set; }
        public bool Hide { get; set; }
        public cOldResponsibleProperties()
        {
            Hide = false;
            ResponsibleEmail = "";
        }
    }

    public class cOldLaneProperties
    {
        public int LaneId { get; set; }
        public string LaneCaption { get; set; }
        public string LaneDescription { get; set; }
        public int Sequence { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool IsDeleted { get; set; }

        public int WIP { get; set;  }
    }
}
