/*
 * Holds a step's basic handling settings: the default handler member string, the FlowType routing
 * code, the handler type, the select range and several integer options.
 */
namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 步骤基本设置
        /// </summary>
        public class StepBase
        {
            /// <summary>
            /// 默认处理人（成员字符串）
            /// </summary>
            public string DefaultHandler { get; set; }

            /// <summary>
            /// 流转类型 0系统判断 1单选 2多选 5系统判断（多个）
            /// </summary>
            public int FlowType { get; set; }

            /// <summary>
            /// These int options default to 0 when a value is absent.
            /// </summary>
            public int AutoConfirm { get; set; }

            /// <summary>
            /// 处理者类型
            /// </summary>
            public string HandlerType { get; set; }

            /// <summary>
            /// A string, unlike the numeric options around it.
            /// </summary>
            public string SelectRange { get; set; }

            public int SelectRangeForDefaultHandler { get; set; }

            public int RunSelect { get; set; }

            public int SelectQuantity { get; set; }

            public int ConcurrentModel { get; set; }

            /// <summary>
            /// HanlderModelGroup and LastHadler keep their names as they are, since JSON and column
            /// matching go by exact property name.
            /// </summary>
            public int HanlderModelGroup { get; set; }

            public int LastHadler { get; set; }
        }
    }
}
