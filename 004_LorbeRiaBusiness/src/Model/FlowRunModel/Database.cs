/*
 * Names a table and its primary-key column used by a flow, with Link holding a connection Guid.
 */
using System;

namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 流程数据表（Link为数据库连接ID）
        /// </summary>
        public class Database
        {
            public Guid Link { get; set; }

            public string Table { get; set; }

            public string PrimaryKey { get; set; }
        }
    }
}
