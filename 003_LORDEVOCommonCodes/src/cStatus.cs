/*
 * Holds one status record: its ID, name, sequence, colour code and a Kanban column count that
 * never reads below one.
 */
using System.Web.Script.Serialization;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Individual status object
    /// </summary>
    public class cStatus
    {       
        /// <summary>
        ///  Get and set status ID
        /// </summary>        
        public int ID { get; set; }
        /// <summary>
        /// Get and set status name
        /// </summary>
        public string Status { get; set; }

        public int Sequence { get; set; }

        public string ColorCode { get; set; }

        /// <summary>
        /// Backing field starts at zero, so a status whose count was never set still reports 1
        /// through the getter.
        /// </summary>
        private int _KanbanColumnCount = 0;
        public int KanbanColumnCount 
        { 
            get
            {
                // A stored value of zero or less is replaced by 1 on read and written back, e.g. a
                // fresh instance reads 1 and keeps 1.
                if (_KanbanColumnCount <= 0)
                {
                    _KanbanColumnCount = 1;
                }
                return _KanbanColumnCount;
            }

            set
                { 
                    // Zero or negative input is clamped, so setting -3 stores 1, while setting 4
                    // stores 4.
                    if (value <= 0)
                    {
                        _KanbanColumnCount = 1;
                    }
                    else
                    {
                        _KanbanColumnCount = value;
                        
                    }
                } 
        }


    }
}
