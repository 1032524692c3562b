using System.Collections.Generic;
using DLib.v2;

namespace Logic
{
    /// <summary>
    /// One chunk of work: the events of one monitored machine.
    /// </summary>
    internal class ProcessingInfo
    {
        public string MonitoredMachine { get; set; }
        public List<DRow> Events { get; set; } = new List<DRow>();
    }
}
