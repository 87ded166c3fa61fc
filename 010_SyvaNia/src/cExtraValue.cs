/*
 * Holds a named entry with an ID, a deleted flag and a modified date, and keeps Name trimmed. Name
 * starts as an empty string from the constructor and is never null afterwards.
 */
using System;

namespace SyvaNia
{
    public class cExtraValue
    {
        public int ID { get; set; }
        private string _Name;
        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(_Name))
                {
                    _Name = _Name.Trim();
                }
                return _Name;
            }
            set
            {
                // Examples: " Blue " is stored as "Blue", whitespace-only "  " becomes "", and
                // null or empty input stores "".
                if (!string.IsNullOrEmpty(value))
                {
                    _Name = value.Trim();
                }
                else
                {
                   _Name = "";
                }
               
            }
        }
        public bool IsDeleted { get; set; }
        public DateTime ModifiedDate { get; set; }

        public cExtraValue()
        {
            ID = 0;
            Name = "";
        }
    }
}
