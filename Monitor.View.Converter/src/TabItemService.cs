/*
 * Keeps the home page's tabs and their screen cards in one process-wide instance. The instance is
 * loaded from the key-value store on the first GetInstance call, and the whole list is written
 * back after every change. Every mutator and ScreenExist take the same lock as GetInstance, so
 * changes to the list and the saves that follow them are serialized.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.View.Core;
using Monitor.View.Models;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.View.Converter
{
    /// <summary>
    /// 首页的页签及其卡片，每次修改后存入键值配置，下次启动时恢复
    /// </summary>
    public class TabItemService
    {
        /// <summary>
        /// The whole tab list is stored as one JSON value under this key.
        /// </summary>
        private static readonly string TabItemsKey = "TabItemDTOs";
        private static TabItemService instance;
        /// <summary>
        /// Shared by instance creation and by every read or change of the list.
        /// </summary>
        private static readonly object lockObj = new object();

        private KeyValueDBService keyValueDBService = new KeyValueDBService();
        private ISystenUIConfigGet uiConfigGet = ViewContext.IocContext.GetService<ISystenUIConfigGet>();

        /// <summary>
        /// 所有页签，按添加顺序
        /// </summary>
        public List<TabItemDTO> TabItemDTOs { get; private set; }

        private TabItemService()
        {
            // A key that was never saved yields null, so the service starts with no tabs.
            TabItemDTOs = keyValueDBService.Get<List<TabItemDTO>>(TabItemsKey) ?? new List<TabItemDTO>();
        }

        public static TabItemService GetInstance()
        {
            lock (lockObj)
            {
                if (instance == null)
                {
                    instance = new TabItemService();
                }
                return instance;
            }
        }

        public void Add(string guid, string titleName)
        {
            lock (lockObj)
            {
                // The guid is not checked for duplicates, so a second Add creates another tab, and
                // a later Remove deletes every tab with that guid.
                TabItemDTOs.Add(new TabItemDTO { Guid = guid, TitleName = titleName });
                Save();
            }
        }

        /// <summary>
        /// 按标识移除页签（名称可能正在编辑中）
        /// </summary>
        public void Remove(string guid, string titleName)
        {
            lock (lockObj)
            {
                // Saves even when no tab matched.
                TabItemDTOs.RemoveAll(t => t.Guid == guid);
                Save();
            }
        }

        public void UpdateName(string guid, string titleName)
        {
            lock (lockObj)
            {
                TabItemDTO tab = TabItemDTOs.Find(t => t.Guid == guid);
                // An unknown guid changes nothing and saves nothing.
                if (tab != null)
                {
                    tab.TitleName = titleName;
                    Save();
                }
            }
        }

        public void AddScreenCard(string guid, ScreenCardInfo info)
        {
            lock (lockObj)
            {
                TabItemDTO tab = TabItemDTOs.Find(t => t.Guid == guid);
                if (tab != null)
                {
                    // Cards are not checked for duplicates; RemoveScreenCard later removes every
                    // card of the same type and screen at once.
                    tab.ScreenCardList.Add(info);
                    Save();
                }
            }
        }

        /// <summary>
        /// 移除页签中同类型、同屏的卡片
        /// </summary>
        public void RemoveScreenCard(string guid, ScreenCardInfo info)
        {
            lock (lockObj)
            {
                TabItemDTO tab = TabItemDTOs.Find(t => t.Guid == guid);
                if (tab != null)
                {
                    // Only CardType and Screen are compared; the other fields of info are ignored.
                    tab.ScreenCardList.RemoveAll(c => c.CardType == info.CardType && c.Screen == info.Screen);
                    Save();
                }
            }
        }

        /// <summary>
        /// 该屏是否已在某个页签中有卡片
        /// </summary>
        public bool ScreenExist(ScreenAddress address)
        {
            lock (lockObj)
            {
                return TabItemDTOs.Any(t => t.ScreenCardList.Any(c => c.Screen == address));
            }
        }

        /// <summary>
        /// 是否已有卡片使用该标题
        /// </summary>
        public bool ScreenNameExist(string name)
        {
            List<ScreenAddress> screens;
            lock (lockObj)
            {
                // Screens are collected under the lock, so the config lookups below run without
                // holding it.
                screens = TabItemDTOs.SelectMany(t => t.ScreenCardList).Select(c => c.Screen).Where(s => s != null).ToList();
            }
            // Compares the name with each screen's saved title. A screen without a realtime config
            // has a null title here.
            return screens.Any(s => uiConfigGet.GetSystemUIRealTimeConfig(s)?.ScreenTitle == name);
        }

        private bool Save()
        {
            // Always writes the full list.
            return keyValueDBService.Save(TabItemsKey, TabItemDTOs);
        }
    }
}
