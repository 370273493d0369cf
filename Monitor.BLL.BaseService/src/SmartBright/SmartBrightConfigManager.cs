/*
 * Holds a brightness schedule as a list of nodes and answers which node covers the current time. A
 * node covers a time from its StartTime (inclusive) to its EndTime (exclusive), compared against
 * SmartBrightUtility.GetCurrTime. Each node carries a pending flag. IsNeedUpdatelightSensor
 * re-arms every node when the covering one isn't pending; IsNeedAdjust and GetOneSmartBrightConfig
 * look for a pending covering node; AdjustInfo clears that node after a successful send. Init must
 * succeed with a non-empty list before GetOneSmartBrightConfig is called.
 */
namespace Monitor.BLL.BaseService.SmartBright
{
    using System.Collections.Generic;

    using Monitor.BLL.Common;
    using Monitor.HWAccesser.Common.SmartBright;

    /// <summary>
    /// 智能亮度配置 管理器
    /// </summary>
    public class SmartBrightConfigManager
    {
        /// <summary>
        /// Wraps one schedule entry; both flags start false, so a new node is not pending until
        /// IsNeedUpdatelightSensor re-arms it.
        /// </summary>
        public class ConfigNode
        {
            public OneSmartBrightConfig SmartBrightConfig { get; set; }

			public bool IsNeedReSend { get; set; }

            public bool IsAdjusted { get; set; }

            /// <summary>
            /// Marks the node as sent; it stays out of the pending search until the next re-arm.
            /// </summary>
            public void  AdjustInfo()
            {
                this.IsNeedReSend = false;
                IsAdjusted = true;
            }
        }

        private List<ConfigNode> _smartList;

        /// <summary>
        /// 初始化 方法
        /// </summary>
        /// <param name="oneSmartBrightConfigs">列表</param>
        public void Init(List<OneSmartBrightConfig> oneSmartBrightConfigs, SmartBrightFeatures smartBrightFeatures)
        {
            // On null features or an empty list, the previous node list is left as it was, which
            // is null before the first successful call.
            if (smartBrightFeatures == null || oneSmartBrightConfigs == null || oneSmartBrightConfigs.Count == 0)
            {
                return;
            }

            int len = oneSmartBrightConfigs.Count;

            this._smartList = new List<ConfigNode>();

            for (int i = 0; i < len; i++)
            {
                this._smartList.Add(new ConfigNode { SmartBrightConfig = oneSmartBrightConfigs[i] });
            }
        }

        /// <summary>
        /// 获取即将调节的状态
        /// </summary>
        public ConfigNode GetOneSmartBrightConfig()
        {

            for (int i = 0; i < this._smartList.Count; i++)
            {
                var node = this._smartList[i];
                // Returns the first pending node whose window contains the current time, using the
                // same test as IsNeedAdjust.
                if (node.SmartBrightConfig.StartTime <= SmartBrightUtility.GetCurrTime() && SmartBrightUtility.GetCurrTime() < node.SmartBrightConfig.EndTime && node.IsNeedReSend == true)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取当前状态
        /// </summary>
        public OneSmartBrightConfig GetCurrSmartBrightConfig()
        {
            if (this._smartList == null)
            {
                return null;
            }

            for (int i = 0; i < this._smartList.Count; i++)
            {
                var node = this._smartList[i];
                if (node.SmartBrightConfig.StartTime <= SmartBrightUtility.GetCurrTime()
                    && SmartBrightUtility.GetCurrTime() < node.SmartBrightConfig.EndTime)
                {
                    return node.SmartBrightConfig;
                }
            }

            // When no window covers the current time, the first node's config is returned as a
            // fallback.
            return this._smartList[0].SmartBrightConfig;
        }


        /// <summary>
        /// 获取智能亮度调节配置节点
        /// </summary>
        public List<ConfigNode> SmartConfigNodeList
        {
            get
            {
                return this._smartList;
            }
        }

        /// <summary>
        /// 是否需要调节
        /// </summary>
        public bool IsNeedAdjust()
        {
            if (this._smartList == null)
            {
                return false;
            }

            for (int i = 0; i < this._smartList.Count; i++)
            {
                var node = this._smartList[i];
                if (node.SmartBrightConfig.StartTime <= SmartBrightUtility.GetCurrTime()
                    && SmartBrightUtility.GetCurrTime() < node.SmartBrightConfig.EndTime
                    && node.IsNeedReSend == true)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Looks only at the first node covering now. If that node is pending, it returns true and
        /// changes nothing. If it isn't, every node is re-armed and false is returned. If no node
        /// covers now, nothing changes. So after a successful send, the next call re-arms the nodes
        /// and the following adjust sends again, while a node left pending by a failed send makes
        /// this return true.
        /// </summary>
        public bool IsNeedUpdatelightSensor()
        {
            bool re = false;
            if (this._smartList == null)
            {
                return false;
            }

            for (int i = 0; i < this._smartList.Count; i++)
            {
                var node = this._smartList[i];
                if (node.SmartBrightConfig.StartTime <= SmartBrightUtility.GetCurrTime() && SmartBrightUtility.GetCurrTime() < node.SmartBrightConfig.EndTime)
                {
                    re = true;
                    if (node.IsNeedReSend == true)
                    {
                        return true;
                    }
                    break;
                }
            }
            if(re)
            {
                for (int i = 0; i < this._smartList.Count; i++)
                {
                    var node = this._smartList[i];
                    node.IsNeedReSend = true;
                    node.IsAdjusted = false;
                }
            }
            return false;
        }
    }
}
