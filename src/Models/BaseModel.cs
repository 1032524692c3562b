/*
 * Audit fields that other models inherit: the ids of the creating and modifying users and two
 * timestamps.
 */
using System;

namespace Logic.Models
{
    public class BaseModel
    {
        public int IdUserCreated { get; set; }
        public Nullable<int> IdUserModified { get; set; }
        public DateTime TimeSpan { get; set; }
        public Nullable<System.DateTime> UpdateTime { get; set; }
    }
}
