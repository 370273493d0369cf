/*
 * Keeps an in-memory list of super-display (combined display) entries in sync with the
 * super-display config file. A FileChangedWatcher on that file calls back on each change. The
 * handler reloads the whole list and then raises CombineDisplayChanged with the new list. The
 * constructor starts watching and then does the first load, so SuperInfoList is filled before any
 * event arrives. Dispose unsubscribes and stops the watcher.
 */
using Nova.IO;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService.Screen
{
    /// <summary>
    /// 超级显示文件监视器-监视之后，通过事件通知超级显示信息列表变更
    /// </summary>
    public class CombineDisplayWatcher : IDisposable
    {
        private FileChangedWatcher _fileChangedWatch;
        private readonly string PATH_SUPPERDISPLAY = ConfigFile.SUPPERDISPLAY_CONFIGSNFILE;


        /// <summary>
        /// Returns whatever list is current. A reload swaps in a new list instead of editing the
        /// old one, so a reference taken earlier keeps the old contents.
        /// </summary>
        public List<SupperDisplayInfo> SuperInfoList
        {
            get { return _superInfoList; }
        }

        // 超级显示信息
        private List<SupperDisplayInfo> _superInfoList = new List<SupperDisplayInfo>();

        public CombineDisplayWatcher()
        {
            // The watcher is subscribed and started before the first load, so a change that
            // happens during construction still triggers a reload.
            _fileChangedWatch = new FileChangedWatcher(PATH_SUPPERDISPLAY);

            _fileChangedWatch.FileIsChangedEvent += new System.IO.FileSystemEventHandler(_fileChangedWatch_FileIsChangedEvent);
            _fileChangedWatch.StartWatcher();

            UpdateSuperInfoList();
        }

        /// <summary>
        /// 文件发生变化触发该事件
        /// 1、重新加载超级显示配置文件
        /// 2、forward数据到上层
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _fileChangedWatch_FileIsChangedEvent(object sender, System.IO.FileSystemEventArgs e)
        {
            // The list is reloaded before the notification, so subscribers get the fresh list,
            // which is also what SuperInfoList returns from then on.
            UpdateSuperInfoList();
            // forward数据到上层
            NotifyCombineDisplayChanged(_superInfoList);
        }

        private void UpdateSuperInfoList()
        {
            List<SupperDisplayInfo> list = new List<SupperDisplayInfo>();
            // Reads from the same path the watcher observes. The list produced through the out
            // parameter replaces the current one wholesale.
            SupperDisplayConfigFile.LoadAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out list);
            _superInfoList = list;
        }

        // fire CombineDisplayChanged 事件
        private void NotifyCombineDisplayChanged(List<SupperDisplayInfo> superInfoList)
        {
            // If no one is subscribed, the reload still happens but no event is raised.
            if (CombineDisplayChanged != null)
            {
                CombineDisplayEventArgs eventArgs = new CombineDisplayEventArgs();
                eventArgs.SuperInfoList = superInfoList;
                CombineDisplayChanged(this, eventArgs);
            }
        }

        public void Dispose()
        {
            if (_fileChangedWatch != null)
            {
                // The unsubscribe works with a newly built delegate because delegates to the same
                // method on the same instance compare as equal. Once the watcher is stopped, no
                // further reloads or events happen.
                _fileChangedWatch.FileIsChangedEvent -= new System.IO.FileSystemEventHandler(_fileChangedWatch_FileIsChangedEvent);
                _fileChangedWatch.StopWatcher();
            }
        }

        // 事件声明
        #region event CombineDisplayChanged

        public event EventHandler<CombineDisplayEventArgs> CombineDisplayChanged;

        #endregion
    }

    public class CombineDisplayEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the same list instance that the watcher has just stored in SuperInfoList.
        /// </summary>
        public List<SupperDisplayInfo> SuperInfoList { get; set; }
    }
}
