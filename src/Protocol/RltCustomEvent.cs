/*
 * Forwards a server-sent analytics event to AnalyticsManager under the fixed names "log" and
 * "fromserver", with the message's key and value.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
    /// <summary>
    /// 自定义分析事件
    /// </summary>
    public class RltCustomEvent : RltProtocolBase
    {
        private string key;
        private float value;

        public RltCustomEvent() { }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public float Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public override void handler()
        {
            // The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
            AnalyticsManager.Instance.CustomEvent("log", "fromserver", key, (long)value);
        }
    }
}
