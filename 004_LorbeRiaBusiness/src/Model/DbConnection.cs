using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 数据库连接
    /// </summary>
    public class DbConnection
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string ConnType { get; set; }

        public string ConnString { get; set; }

        public string Note { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
