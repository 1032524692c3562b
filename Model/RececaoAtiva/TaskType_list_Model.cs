/*
 * Reads a nested JSON answer into a list of task type strings through two wrapper classes.
 */
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    /// <summary>
    /// The Cowo taskTypes answer: _embedded.taskTypes[].taskType.
    /// </summary>
    public class TaskType_list_Model
    {
        /// <summary>
        /// The leading underscore is kept so the property name matches the JSON key.
        /// </summary>
        public TaskType_Embedded_Model _embedded { get; set; }
    }

    public class TaskType_Embedded_Model
    {
        public List<TaskType_Model> taskTypes { get; set; }
    }

    public class TaskType_Model
    {
        public string taskType { get; set; }
    }
}
