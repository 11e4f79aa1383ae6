/*
 * Holds one delegation record: who hands work to whom, for which flow, and over what time window.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程委托（FlowId为空表示所有流程）
    /// </summary>
    public class FlowEntrust
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }

        /// <summary>
        /// ToUserId is a string, while UserId is a Guid. Comparisons between the two need a
        /// conversion.
        /// </summary>
        public string ToUserId { get; set; }

        public Guid? FlowId { get; set; }

        /// <summary>
        /// StartTime and EndTime are non-nullable, so an open-ended window cannot be stored as null
        /// here.
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public DateTime WriteTime { get; set; }

        public string Note { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
