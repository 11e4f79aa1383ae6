using System;
using System.Collections.Generic;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程运行时模型
    /// </summary>
    public class FlowRun
    {
        public Guid Id { get; set; }

        public List<FlowRunModel.Step> Steps { get; set; } = new List<FlowRunModel.Step>();

        public string Name { get; set; }

        /// <summary>
        /// 流程分类
        /// </summary>
        public Guid Type { get; set; }

        /// <summary>
        /// 流程管理者（成员字符串）
        /// </summary>
        public string Manager { get; set; }

        /// <summary>
        /// 实例管理者（成员字符串）
        /// </summary>
        public string InstanceManager { get; set; }

        public string Note { get; set; }

        public string Ico { get; set; }

        public string Color { get; set; }

        /// <summary>
        /// 状态 0设计中 1已发布 2已卸载 3已删除
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 调试模式 0关闭 1调试 2调试并显示信息
        /// </summary>
        public int Debug { get; set; }

        public string DebugUserIds { get; set; }

        public Guid? SystemId { get; set; }

        /// <summary>
        /// 第一步（没有连线进入的步骤）
        /// </summary>
        public Guid FirstStepId { get; set; }

        public List<FlowRunModel.Database> Databases { get; set; } = new List<FlowRunModel.Database>();

        public List<FlowRunModel.Line> Lines { get; set; } = new List<FlowRunModel.Line>();
    }
}
